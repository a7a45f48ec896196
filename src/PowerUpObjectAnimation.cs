using UnityEngine;

public class PowerUpObjectAnimation : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins 20 degrees per second about world up, whatever the object's tilt.
		transform.Rotate(Vector3.up * Time.deltaTime * 20, Space.World);
	}
}

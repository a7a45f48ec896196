using UnityEngine;

public class EndPointRendererAnimation : MonoBehaviour 
{

	private Vector3 m_vRotationVector = new Vector3(1,1,0);

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins about the diagonal (1,1,0) at 200 degrees per second.
		transform.Rotate(m_vRotationVector, Time.deltaTime * 200);
	}
}

using UnityEngine;

public class LightVibration : MonoBehaviour 
{
	private Vector3 m_vPosition;

	// Use this for initialization
	void Start () {
		m_vPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Jitters x by up to half a unit around the current position each frame, so the light can
		// drift over time.
		m_vPosition.x = Random.Range(transform.position.x - .5f, transform.position.x + .5f);
		transform.position = m_vPosition;
	}
}

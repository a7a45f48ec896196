using UnityEngine;

public class MainMenuPresentation : MonoBehaviour 
{

	private GameObject m_goSky;
	private GameObject m_goSmoke;

	// Use this for initialization
	void Start () {
		m_goSky = GameObject.Find("sky");
		m_goSmoke = GameObject.Find("smoke");
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Sky turns at 1 degree per second and smoke at 2 the other way.
		m_goSky.transform.Rotate(Vector3.up * Time.deltaTime * 1);
		m_goSmoke.transform.Rotate(-Vector3.up * Time.deltaTime * 2);
	}
}

using UnityEngine;

public class Debug_FPS : MonoBehaviour {
	
	/// <summary>
	/// Sized from the screen when the component is created, so later resolution changes are not
	/// followed.
	/// </summary>
	Rect m_rectGUI = new Rect(0,Screen.height-30, 100,100);
	Rect m_rectGUI2 = new Rect(Screen.width*0.5f, 0, 100,100);
	
	float				m_fTimeA 	= 0f;
	int					m_iFps 	  	= 0;
	int					m_iLastFPS  = 0;
	
	GUIStyle 			m_guiTextStyle;
	
	public 	GUISkin 	MainMenuSkin;

	static 	public string LevelId;
	// Use this for initialization
	void Start () {
		m_fTimeA = Time.timeSinceLevelLoad;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI ()
	{
	}
	
}

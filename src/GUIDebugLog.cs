using UnityEngine;

public class GUIDebugLog : MonoBehaviour {

	public GameObject m_goTextLabel;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	static public void AddText(string iText)
	{
		// Finds the object named "DebugLabel" on every call and appends with no separator.
		GameObject.Find("DebugLabel").GetComponent<UILabel>().text += iText;
	}
}

/*
 * Forwards a level button click to the WorldAndLevelSelectionGUIManager on the main camera,
 * passing the text of the button's "LevelNumberLabel" child as the level name.
 */
using UnityEngine;

public class LevelSelectedClick : MonoBehaviour {
	
	
	WorldAndLevelSelectionGUIManager m_uiWorldAndLevelSelectionGUIManager;
	
	// Use this for initialization
	void Start () {
		m_uiWorldAndLevelSelectionGUIManager = Camera.main.GetComponent<WorldAndLevelSelectionGUIManager>();
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void	OnLevelSelectedClick(){
		
		string iLevelname = this.transform.FindChild("LevelNumberLabel").GetComponent<UILabel>().text;
		
		m_uiWorldAndLevelSelectionGUIManager.OnLevelSelectedClick(iLevelname);
	}
}

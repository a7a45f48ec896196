using UnityEngine;

/// <summary>
/// Level selection screen: a click on an unlocked level loads it; a locked one stays.
/// </summary>
public class WorldAndLevelSelectionGUIManager : MonoBehaviour {
	
	public void OnLevelSelectedClick(string iLevelName) {
		if(WorldGameLevelManager.GetGameLevelInfo(iLevelName).Unlocked) {
			GUILoadingBehaviour.GoToScene(iLevelName, false);
		}
	}
}

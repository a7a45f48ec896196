using UnityEngine;

/// <summary>
/// The loading screen: every scene change goes through "loading_screen", which then loads
/// SceneToLoad, with a full-screen banner when asked.
/// </summary>
public class GUILoadingBehaviour : MonoBehaviour {
	
	static public string SceneToLoad;
	static public bool   ShowFullScreenBanner;
	
	static public void GoToScene(string iScene, bool iFullScreenBanner) {
		SceneToLoad = iScene;
		ShowFullScreenBanner = iFullScreenBanner;
		Application.LoadLevel("loading_screen");
	}
	
	// Use this for initialization
	void Start () {
		if(ShowFullScreenBanner) {
			BannerAdsManager.ShowBanner(true, true);
		}
		Application.LoadLevel(SceneToLoad);
	}
}

/*
 * At scene start, loads saved game data, initialises the user, level, shop and banner systems in
 * that order, then switches to the main menu scene.
 */
using UnityEngine;

public class GameDataSync : MonoBehaviour {
	
	public GameObject m_goDebugLabel;
	private float m_fNextTime=0.0f;
	private float m_fTimeOut=30f;
	
	// Use this for initialization
	void Start () 
	{
		// Shows LoadDataInformation's numeric return code on the debug label.
		m_goDebugLabel.GetComponent<UILabel>().text = ""+GameDataRepository.LoadDataInformation();
		
		UserPropertiesManager.InitUserPropertiesManager();
		WorldGameLevelManager.InitWorldGameLevel();
		BuyableObjectsFactory.InitBuyableObject();
		
		BannerAdsManager.InitBannerSystem();
		
		GUILoadingBehaviour.GoToScene("MainMenuScreen", false);
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnDestroy()
	{
		
	}
	
}

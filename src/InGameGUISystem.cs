/*
 * Drives the in-game HUD and its overlay panels: the timer, the tips sprite, the pause,
 * level-completed, game-over, chasing and warning panels, and three power-up slots. Start caches
 * widgets inside the level-completed panel by fixed child names, so that hierarchy must match.
 * PlayLevelCompletedAnimation fills in the results panel and sets a coin counter, which Update
 * then moves toward its target by one each frame. The remaining methods set sprites or labels, or
 * show and hide panels.
 */
using UnityEngine;

public class InGameGUISystem : MonoBehaviour {
	
	public GameObject m_guiTimerLabel;
	public GameObject m_guiTipsSprite;
	
	public GameObject m_guiPausePanel;
	public GameObject m_guiLevelCompletedPanel;
	public GameObject m_guiGameOverPanel;
	public GameObject m_guiChasingPanel;
	public GameObject m_guiWarningPanel;

	
	public GameObject m_goPowerUpSlot1;
	public GameObject m_goPowerUpSlot2;
	public GameObject m_goPowerUpSlot3;
	
	private GameObject  m_goCoinsGroup;
	
	private GameObject	m_goCoinTakenIcon1;
	private GameObject	m_goCoinTakenIcon2;
	private GameObject	m_goCoinTakenIcon3;
	
	private UILabel m_uiCoinsLabel;
	private UILabel m_uiTimeLabel;
	private GameObject  m_goNewRecord;
	
	private UILabel m_uiEnemiesKilled;
	
	private GameObject  m_goStealthTrophy;
		
	
	/// <summary>
	/// Coin particular animation system
	/// </summary>
	private float     m_fCoinNextTime = 0.0f;
    private float     m_fCoinAnDelay = 2.1f;
	/// <summary>
	/// This starts true with both values 0, so on the first frame Update sets the label to "0
	/// coins", finds the target reached, and switches the counter off.
	/// </summary>
	private bool      m_bIsCoinAnStarted = true;
	/// <summary>
	/// Set to true when the counter reaches its target.
	/// </summary>
	private bool      m_bIsCoinAnEnded;
	
	/// <summary>
	/// The value currently shown on the coins label, and the value the counter moves toward.
	/// </summary>
	private int   	m_iCoinsCurrentValue;
	private int		m_iCointsToReach;
	
	
	// Use this for initialization
	void Start () {
		
		// Every lookup follows fixed names under the panel's "Background" child; if a name is
		// changed, the chained call fails here.
		m_goCoinsGroup = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("MyCoinsTaken").gameObject;
		
		m_uiCoinsLabel = m_goCoinsGroup.transform.FindChild("CoinsTakenLabel").GetComponent<UILabel>();
		m_uiTimeLabel  = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("BestTimeIcon").transform.FindChild("TimeLabel").GetComponent<UILabel>();
		
		m_goNewRecord = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("NewRecordLabel").gameObject;
			
		m_goCoinTakenIcon1 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken1").gameObject;
		m_goCoinTakenIcon2 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken2").gameObject;
		m_goCoinTakenIcon3 = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("RupeeTaken3").gameObject;
		
		m_uiEnemiesKilled = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("KillsIcon").transform.FindChild("Label").GetComponent<UILabel>();
		
		m_goStealthTrophy = m_guiLevelCompletedPanel.transform.FindChild("Background").transform.FindChild("StealthThropyTakenIcon").gameObject;
		
		// The new-record label stays hidden unless PlayLevelCompletedAnimation is told a record
		// was set.
		NGUITools.SetActive(m_goNewRecord,false);
	}
	
	// Update is called once per frame
	void Update () {
		// m_fCoinNextTime is never changed from 0, so counting runs on every frame while the flag
		// is set.
		if(m_bIsCoinAnStarted && (Time.time > m_fCoinNextTime)){
		  
			// Counts one coin a frame from the current value toward the total.
			int lUpdateCoinsLabel = (int)Mathf.MoveTowards(m_iCoinsCurrentValue,m_iCointsToReach, 1.0f);
			m_uiCoinsLabel.text = lUpdateCoinsLabel.ToString() + " coins";
			// For example, a current value of 40 and a target of 43 show 41, 42 and 43 on three
			// frames, and then the counter stops. A target below the current value counts down in
			// the same way.
			m_iCoinsCurrentValue = lUpdateCoinsLabel;
			
			if(m_iCointsToReach == m_iCoinsCurrentValue){
				m_bIsCoinAnStarted = false;
				m_bIsCoinAnEnded = true;
			}
		}
	}
	
	
	public void UpdateTimerLabel(string iTime)
	{
		m_guiTimerLabel.GetComponent<UILabel>().text = iTime;
	}
	
	/// <summary>
	/// The ID is used directly as a sprite name in the sprite's atlas.
	/// </summary>
	public void SetTipsTexture(string iTextureID){
		m_guiTipsSprite.GetComponent<UISprite>().spriteName = iTextureID;
	}
	
	public void ShowTips(bool iValue) {
		NGUITools.SetActive(m_guiTipsSprite,iValue);
	}
	
	public void ShowPauseMenu(bool iValue) {
		NGUITools.SetActive(m_guiPausePanel,iValue);
	}
	
	public void ShowLevelCompletedMenu(bool iValue) {
		NGUITools.SetActive(m_guiLevelCompletedPanel,iValue);
	}
	
	public void ShowGameOverMenu(bool iValue) {
		NGUITools.SetActive(m_guiGameOverPanel,iValue);
	}
	
	public void ShowChasingGUI(bool iValue) {
		NGUITools.SetActive(m_guiChasingPanel,iValue);
	}
	
	public void ShowWarningGUI(bool iValue) {
		NGUITools.SetActive(m_guiWarningPanel,iValue);
	}
	
	/// <summary>
	/// Only slots 1 to 3 are handled; any other number changes nothing.
	/// </summary>
	public void SetSlotEmpty(int iSlot){
		if(iSlot == 1){
			m_goPowerUpSlot1.GetComponent<UISprite>().spriteName = "empty_slot";
		}else if(iSlot == 2){
			m_goPowerUpSlot2.GetComponent<UISprite>().spriteName = "empty_slot";
		}else if(iSlot == 3){
			m_goPowerUpSlot3.GetComponent<UISprite>().spriteName = "empty_slot";
		}
	}
	
	
	/// <summary>
	/// The widgets are looked up by name on every call. Rupee counts from 0 to 3 light that many
	/// coin icons; any other value leaves the icons as they were.
	/// </summary>
	public void SetPauseMenuParams(string iBestTime, int iRupeeTaken, string iEnemiesKilled, bool iStealthThropy) {
		UILabel  lPtrLabelBestTime = m_guiPausePanel.transform.FindChild("BestTimeLabel").GetComponent<UILabel>();
		UILabel  lPtrLabelEnemyKilled = m_guiPausePanel.transform.FindChild("EnemyKilledIcon").transform.FindChild("ResultDescription").GetComponent<UILabel>();
		UISprite lPtrSpriteRupee1 = m_guiPausePanel.transform.FindChild("RupeeTaken1").GetComponent<UISprite>();
		UISprite lPtrSpriteRupee2 = m_guiPausePanel.transform.FindChild("RupeeTaken2").GetComponent<UISprite>();
		UISprite lPtrSpriteRupee3 = m_guiPausePanel.transform.FindChild("RupeeTaken3").GetComponent<UISprite>();
		UISprite lPtrSpriteStealth = m_guiPausePanel.transform.FindChild("StealthThropyIcon").GetComponent<UISprite>();
		
		lPtrLabelBestTime.text     = iBestTime;
		lPtrLabelEnemyKilled.text  = iEnemiesKilled;
		
		switch(iRupeeTaken) {
			case 0:
				lPtrSpriteRupee1.spriteName = "coin_off";
				lPtrSpriteRupee2.spriteName = "coin_off";
				lPtrSpriteRupee3.spriteName = "coin_off";
			break;
			
			case 1:
				lPtrSpriteRupee1.spriteName = "coin";
				lPtrSpriteRupee2.spriteName = "coin_off";
				lPtrSpriteRupee3.spriteName = "coin_off";
			break;
			
			case 2:
				lPtrSpriteRupee1.spriteName = "coin";
				lPtrSpriteRupee2.spriteName = "coin";
				lPtrSpriteRupee3.spriteName = "coin_off";
				break;
				
			case 3:
				lPtrSpriteRupee1.spriteName = "coin";
				lPtrSpriteRupee2.spriteName = "coin";
				lPtrSpriteRupee3.spriteName = "coin";
			break;
			
		}
		
		if(iStealthThropy) {
			lPtrSpriteStealth.spriteName = "stealth_icon";
		}else {
			lPtrSpriteStealth.spriteName = "stealth_off";
		}
	}
	
	public void PlayMyCurrentTime(float iTime, bool iNewRecord) {
		
	}
	
	/// <summary>
	/// Sets the coin counter and turns it on, so Update begins counting on the next frame. For
	/// example, a current value of 120 and a total of 125 show 121 to 125 over five frames.
	/// </summary>
	public void PlayLevelCompletedAnimation(int iCurrentCoins, int iTotalCoins, string iCurrentTime, bool iNewRecord, int iRupeeTaken, int iEnKilled, int iEnPresent, bool iStealthThropy) {
		m_iCoinsCurrentValue = iCurrentCoins;
		m_iCointsToReach = iTotalCoins;
		
		
		
		m_bIsCoinAnStarted = true;
		m_uiTimeLabel.text = iCurrentTime;
		
		
		// For example, 3 kills out of 7 enemies shows "3/7".
		m_uiEnemiesKilled.text = iEnKilled.ToString()+"/"+iEnPresent.ToString();
		
		if(!iStealthThropy) { // Se non ha ottenuto il trofeo stealth disabilitalo
			m_goStealthTrophy.GetComponent<UISprite>().spriteName = "stealth_off";
		} else {
			m_goStealthTrophy.GetComponent<UISprite>().spriteName = "stealth_icon";
		}


		// All three icons are reset first, so a rupee count of 0 or a value outside 1 to 3 leaves
		// every icon off.
		m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin_off";
		m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin_off";
		m_goCoinTakenIcon3.GetComponent<UISprite>().spriteName = "coin_off";
		
		switch(iRupeeTaken) {
			
			case 1:
				m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
			break;
			
			case 2:
				m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
				m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin";
			break;
			
			case 3:
				m_goCoinTakenIcon1.GetComponent<UISprite>().spriteName = "coin";
				m_goCoinTakenIcon2.GetComponent<UISprite>().spriteName = "coin";
				m_goCoinTakenIcon3.GetComponent<UISprite>().spriteName = "coin";
			break;
			
		}
		
		// When iNewRecord is false, the label is left as it was; Start hid it.
		if (iNewRecord) {
			NGUITools.SetActive(m_goNewRecord,true);
			m_goNewRecord.GetComponent<TweenScale>().Play();
		}
	}
}

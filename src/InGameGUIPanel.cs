/*
 * Handles the in-game menu buttons: leaving the level, toggling audio, and sharing. Each scene
 * change resets Time.timeScale to 1, stores the target scene in static fields on
 * GUILoadingBehaviour, and then loads the intermediate "loading_screen" scene. The audio toggles
 * flip flags in StaticGameSettings, swap button sprites, set volumes on an "AudioSpeaker" object
 * when one exists, and save the choice to PlayerPrefs. Facebook sharing runs as a chain of
 * callbacks: FB.Init, a login if needed, then a feed post. Each share path grants a coin reward at
 * most once per panel instance.
 */
using UnityEngine;

public class InGameGUIPanel : MonoBehaviour {
	
	public GameObject m_guiFacebookButton;
	public GameObject m_guiTwitterButton;
	public GameObject m_guiDebugLabel;
	public GameObject m_guiMusicButton;
	public GameObject m_guiFxButton;
	
	/// <summary>
	/// These are instance fields that start false, so each share reward is granted at most once for
	/// the lifetime of this component.
	/// </summary>
	private bool		m_bFacebookAlreadyShared = false;
	private bool		m_bTwitterAlreadyShared = false;
	
	
	// Use this for initialization
	void Start () {
		// Both UIButton.normalSprite and UISprite.spriteName are set, so the button's resting
		// sprite matches the sprite currently shown.
		if(StaticGameSettings.MusicOn) { // Musica 'on'
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_on";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_on";
		}else {
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_off";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_off";
		}
		
		
		if(StaticGameSettings.FxOn){ // Fx 'on'
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
		}else {
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnReplayLevelClick () {
		// Time.timeScale is global and persists across scene loads, so it is restored to normal
		// speed before leaving.
		Time.timeScale = 1.0f;

		// Passing the current level's own name makes the loading screen reload the same level.
		GUILoadingBehaviour.SceneToLoad = Application.loadedLevelName;
		
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	}
	
	public void OnBackToMainMenuClick(){
		Time.timeScale = 1.0f;

		GUILoadingBehaviour.SceneToLoad = "LevelSelectionScreen";
		
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	}
	
	public void OnGoToShopClick(){
		Time.timeScale = 1.0f;

		GUILoadingBehaviour.SceneToLoad = "ShopGameScreen";
		
		GUILoadingBehaviour.ShowFullScreenBanner = false;
		Application.LoadLevel("loading_screen");
	}
	
	
	public void OnMusicButtonClick(){
		if(StaticGameSettings.MusicOn){ // Spengo la musica
			StaticGameSettings.MusicOn = false;
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_off";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_off";
			
			// The volume and the "Music" preference change only when an AudioSpeaker object
			// exists, but the flag and sprite flip either way, and Save runs either way.
			GameObject AudioSpeaker = GameObject.Find("AudioSpeaker");
			if(AudioSpeaker != null){
				AudioSpeaker.GetComponent<AudioSource>().volume = 0;
				PlayerPrefs.SetInt("Music",0);
			}
				
		}else { // Accendo la musica
			
			StaticGameSettings.MusicOn = true;
			m_guiMusicButton.GetComponent<UIButton>().normalSprite = "musica_on";
			m_guiMusicButton.GetComponent<UISprite>().spriteName = "musica_on";
			
			GameObject AudioSpeaker = GameObject.Find("AudioSpeaker");
			if(AudioSpeaker != null){
				// Turning music back on sets StaticGameSettings.MaxVolume rather than any earlier
				// volume.
				AudioSpeaker.GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
				PlayerPrefs.SetInt("Music",1);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	public void OnFxButtonClick() { 
		if(StaticGameSettings.FxOn){ // Spengo il sound effect
			StaticGameSettings.FxOn = false;
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_off";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_off";
			
			GameObject AudioSpeaker = GameObject.Find("AudioSpeaker");
			if(AudioSpeaker != null){
				// The effects volume is on the AudioSource of the "SoundEffect" child, which is
				// separate from the music source on the speaker itself.
				AudioSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>().volume = 0.0f;
				PlayerPrefs.SetInt("Fx",0);
			}
				
			
		}else { // Accendo il sound effect
			StaticGameSettings.FxOn = true;
			m_guiFxButton.GetComponent<UIButton>().normalSprite = "audio_fx_on";
			m_guiFxButton.GetComponent<UISprite>().spriteName = "audio_fx_on";
			
			GameObject AudioSpeaker = GameObject.Find("AudioSpeaker");
			if(AudioSpeaker != null){
				AudioSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
				PlayerPrefs.SetInt("Fx",1);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	public void OnShareWithTwitterClick() {
		Texture2D lTexture = Resources.Load("Visual Resources/GUI/Social/CK_TwitterLogo") as Texture2D;
		SPShareUtility.TwitterShare("I completed a Level in #CowardKnight on #android #androidgames download at http://bit.ly/14VzOxt",lTexture);
		
		// The reward is granted on the first click whether or not the tweet is posted. Its amount
		// is CoinsToAddWithFacebookShare, the same constant the Facebook path uses.
		if(!m_bTwitterAlreadyShared) {
			m_bTwitterAlreadyShared = true;
			UserPropertiesManager.AddCoins(StaticGameSettings.CoinsToAddWithFacebookShare);
		}
	}
	
	public void OnShareWithFacebookClick() {
		// FB.Init runs on every click. FacebookInitComplete continues the chain, and OnHideUnity
		// is passed as the hide callback.
		FB.Init(FacebookInitComplete, OnHideUnity, null); 
	}
	
	public void FacebookInitComplete()
	{
		// If the user is not logged in, this asks for the "email" permission and continues in
		// AuthCallback; otherwise it posts straight away.
		if(!FB.IsLoggedIn)
		{
			FB.Login("email", AuthCallback);		
		} else {
			PerformFeedbackFeed();
        }
	}
	
	void OnHideUnity (bool isGameShown) {
		m_guiDebugLabel.GetComponent<UILabel>().text += "\n OnHideUnity()";
    }
	
	void AuthCallback(FBResult result)
    {
        // Success is judged by FB.IsLoggedIn rather than by the result contents. A cancelled or
        // failed login only logs a message.
        if (FB.IsLoggedIn)
        {
			PerformFeedbackFeed();
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }
	
	void PerformFeedbackFeed()
	{
		// Stats come from GameplayStatus on the object named "Level"; if no such object exists,
		// GameObject.Find returns null and this line throws.
		GameplayStatus lRef = GameObject.Find("Level").GetComponent<GameplayStatus>();
    	string lCoin = lRef.RupeeTaken.ToString();
    	string lEnemiesKilled = lRef.EnemiesKilled.ToString();
    	string lTime = lRef.CurrentTimeInString;
    	
    	 // Posts to the current user's feed with a store link, a title, a caption, a message built
    	 // from the stats, and a picture. The remaining parameters are empty, and FeedCompleted is
    	 // the callback.
    	 FB.Feed(FB.UserId,
            "https://play.google.com/store/apps/details?id=com.ixnevo.ck&hl=en",
           "Coward Knight A Stealth Adventure",
            "game.example",
            "I Completed a Level in Coward Knight A Stealth Adventure! I get "+ lCoin +" Rupee, Killed " + lEnemiesKilled+ " Enemies in " + lTime +"!",
           "http://www.game.example/storage/uploads/2014/07/CK_Share_Image_2.png",
           string.Empty,
           string.Empty,
           string.Empty,
           string.Empty,
           null,

            FeedCompleted);	
	}
	
	void FeedCompleted(FBResult iResult)
	{
	    // The reward is granted whenever the callback fires, whatever iResult holds, and at most
	    // once.
	    if(!m_bFacebookAlreadyShared) {
			m_bFacebookAlreadyShared = true;
			UserPropertiesManager.AddCoins(StaticGameSettings.CoinsToAddWithFacebookShare);
		}
	}
}

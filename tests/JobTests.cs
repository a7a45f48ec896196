/*
 * Plays the game end to end: each test loads a scene through Host, drives it with frames, taps,
 * keys, sent messages and direct calls, then reads labels, transforms, statics and saved files.
 * Every test shares one engine, the game's statics and one data folder, so tests that touch coins
 * or settings measure from values read at their start or restore them. The boot values come from
 * Host's static constructor, and the path and helper tests use no scene.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, played through the host's scenes and commands.
/// </summary>
public class JobTests {
	
	[Fact]
	public void Boot_CreatesTheSaveFile_ReadsIt_AndGoesToTheMainMenu() {
		// Host read these after one frame of the first scene on a new data folder, so there are no
		// coins yet and the loading screen is still loaded, naming the main menu as next.
		Assert.Equal("0", Host.BootLabel);
		Assert.Equal(0, Host.BootCoins);
		Assert.Equal("loading_screen", Host.BootScene);
		Assert.Equal("MainMenuScreen", Host.BootSceneToLoad);
		XmlDocument xdSaveFile = new XmlDocument();
		xdSaveFile.Load(Path.Combine(Host.DataPath, "data.xml"));
		// The boot wrote a save file with 20 LEVEL elements, and level_w1_l1 among them is still
		// locked.
		Assert.Equal(20, xdSaveFile.GetElementsByTagName("LEVEL").Count);
		Assert.False(WorldGameLevelManager.GetGameLevelInfo("level_w1_l1").Unlocked);
	}
	
	[Fact]
	public void Menus_TheSkyTurns_AndAClickedLevelLoadsThroughTheLoadingScreen() {
		Host.Load("MainMenuScreen");
		// Start and Update both run in a scene's first frame, so these are 31 Updates.
		Host.Run("frames 31");
		Assert.InRange(Host.Find("sky").transform.eulerAngles.y, 0.9f, 1.1f);
		// The smoke turns the other way: about two degrees below zero reads as 358, since
		// eulerAngles stays in [0, 360).
		Assert.InRange(Host.Find("smoke").transform.eulerAngles.y, 357.9f, 358.1f);
		
		Host.Load("LevelSelectionScreen");
		// A scene change waits for the end of a frame, so the two frames after the click go first
		// to the loading screen and then to the chosen level.
		string sOutput = Host.Run("frames 1", "call level_w1_lt2 OnLevelSelectedClick", "frames 2");
		Assert.Contains("scene loading_screen", sOutput);
		Assert.Equal("level_w1_lt2", Application.loadedLevelName);
	}
	
	[Fact]
	public void LevelIntro_ATapEndsTheTips_TheCameraFliesOver_AndPlayStarts() {
		Host.Load("level_w1_lt1");
		Host.Run("frames 1");
		Assert.True(Host.Find("TipsSprite").activeSelf);
		Assert.True(BannerAdsManager.IsBannerShown);
		Assert.Contains("sound level_begin", Host.Run("tap", "frames 1"));
		Assert.False(Host.Find("TipsSprite").activeSelf);
		
		Transform tCamera = Host.Find("MainCamera").transform;
		float fNearestMiddlePoint = float.MaxValue;
		for(int i = 0; i < 240; i++) {
			Engine.RunFrame(Program.FRAME_TIME);
			Vector3 vToMiddlePoint = tCamera.position - Host.Find("MiddlePoint1").transform.position;
			// Only x and z count, so the camera may pass MiddlePoint1 at any height.
			fNearestMiddlePoint = System.Math.Min(fNearestMiddlePoint, (float)System.Math.Sqrt(vToMiddlePoint.x * vToMiddlePoint.x + vToMiddlePoint.z * vToMiddlePoint.z));
		}
		Assert.True(fNearestMiddlePoint < 2.0f);
		Assert.True(Vector3.Distance(tCamera.position, new Vector3(0, 10, -8)) < 0.05f);
		Assert.InRange(Host.Find("Protagonist").transform.position.z, -2.1f, -1.9f);
		Assert.True(Host.Get<StaticPatrollingAIBehaviour>("Guard1").enabled);
		// Minutes of 00 and one-digit seconds in the mm'ss"cc shape show that little time has
		// passed since play began.
		Assert.Matches("^00'0\\d\"\\d\\d$", Host.Get<UILabel>("TimerLabel").text);
	}
	
	[Fact]
	public void GuardPatrol_TurnsThroughItsDirectionsAndRoundAgain_ReportingEachPoint() {
		Host.PlayIntro("level_w1_lt1");
		Transform tGuard = Host.Find("Guard1").transform;
		Vector3[] aReached = new Vector3[3];
		for(int i = 0; i < aReached.Length; i++) {
			string sOutput = Host.RunUntil("GPM_PATROLINGPOINTREACHED -> GMS_SNEAKING (Guard1)", 90);
			// From the second point on, the output also reports leaving the point before.
			Assert.True(i == 0 || sOutput.Contains("GPM_PATROLINGPOINTREACHEDLEAVE -> GMS_SNEAKING (Guard1)"));
			aReached[i] = tGuard.forward;
		}
		Assert.True(Vector3.Angle(aReached[0], Vector3.left) < 5.0f || Vector3.Angle(aReached[0], Vector3.forward) < 5.0f);
		Assert.InRange(Vector3.Angle(aReached[0], aReached[1]), 80.0f, 100.0f);
		// A quarter turn at the second point and back again at the third means the patrol
		// alternates between two facings.
		Assert.True(Vector3.Angle(aReached[0], aReached[2]) < 5.0f);
	}
	
	[Fact]
	public void GuardSuspicion_TheGuardWalksRoundTheWallToTheNoise_AndBack() {
		Host.PlayIntro("level_w1_lt1");
		Vector3 vNoise = Host.Find("Protagonist").transform.position;
		Host.Run("send GPM_HEARSOMETHING Guard1");
		Assert.True(Host.Find("WarningPanel").activeSelf);
		Assert.Contains("GPM_WARNINGENDED -> GMS_SNEAKING (Guard1)", Host.Run("frames 37"));
		Assert.False(Host.Find("WarningPanel").activeSelf);
		
		Transform tGuard = Host.Find("Guard1").transform;
		float fNearestNoise = float.MaxValue;
		float fFurthestRound = float.MinValue;
		string sOutput = "";
		for(int i = 0; i < 450; i++) {
			sOutput += Host.Run("frames 1");
			fNearestNoise = System.Math.Min(fNearestNoise, Vector3.Distance(tGuard.position, vNoise));
			// In the band x 2.5 to 3.5 the guard must avoid z -5 to -1 yet get past z -1, so it
			// goes round that stretch's higher-z end.
			if(tGuard.position.x > 2.5f && tGuard.position.x < 3.5f) {
				fFurthestRound = System.Math.Max(fFurthestRound, tGuard.position.z);
				Assert.False(tGuard.position.z > -5.0f && tGuard.position.z < -1.0f);
			}
		}
		Assert.True(fNearestNoise < 0.75f);
		Assert.True(fFurthestRound > -1.0f);
		Assert.Contains("GPM_ENEMYREACHEDSUSPECTEDPOS_END", sOutput);
		Assert.Contains("GPM_SUSPECTENDED", sOutput);
		// After the suspicion ends, the guard walks back to within 0.75 of (6, 0, -3) and reports
		// a patrol point again.
		Assert.True(Vector3.Distance(tGuard.position, new Vector3(6, 0, -3)) < 0.75f);
		Assert.Contains("GPM_PATROLINGPOINTREACHED -> GMS_SNEAKING (Guard1)", sOutput.Substring(sOutput.IndexOf("GPM_SUSPECTENDED")));
	}
	
	[Fact]
	public void Rupee_ATakenRupeeSoundsCountsAndGoes() {
		Host.PlayIntro("level_w1_lt1");
		Assert.Contains("sound rupee_taken", Host.Run("call Rupee1 Taken", "frames 2"));
		Assert.Equal(1, Host.Get<GameplayStatus>("Level").RupeeTaken);
		Assert.False(Host.Find("Rupee1").activeSelf);
		Assert.False(Host.Get<TakeableObjectAnimation>("Rupee1").CanTake());
		// Rupee2 stays takeable, so taking one rupee touches only that rupee.
		Assert.True(Host.Get<TakeableObjectAnimation>("Rupee2").CanTake());
	}
	
	[Fact]
	public void Pause_EscapeFreezesTheLevelWithItsBests_AndPlaysOn() {
		Host.PlayIntro("level_w1_lt1");
		Host.Run("key Escape", "frames 1");
		string sTimer = Host.Get<UILabel>("TimerLabel").text;
		// With timeScale 0 the engine gives each frame a deltaTime of 0, so these 30 frames add no
		// game time.
		Host.Run("frames 30");
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(Host.Find("PausePanel").activeSelf);
		GameLevelInfo cLevel = Host.Get<GameplayStatus>("Level").CurrentGameLevelInfo;
		Assert.Equal(cLevel.MyBestTime, Host.Get<UILabel>("BestTimeLabel").text);
		Assert.Equal(cLevel.NumberOfEnemiesKilled + "/1", Host.Get<UILabel>("ResultDescription").text);
		
		Host.Run("key Escape", "frames 31");
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(Host.Find("PausePanel").activeSelf);
		// After resuming, 31 running frames move the timer past its value at pausing.
		Assert.NotEqual(sTimer, Host.Get<UILabel>("TimerLabel").text);
	}
	
	[Fact]
	public void Death_AnEnemyEndsTheRun_TheScreenFadesToTheGameOverMenu() {
		Host.PlayIntro("level_w1_lt1");
		Assert.Contains("GPM_ENEMYHITPLAYER -> GMS_PLAYERDEAD", Host.Run("send GPM_ENEMYHITPLAYER Guard1", "frames 8"));
		// The fade is about half done after 8 frames and complete after 16.
		Assert.InRange(GUI.color.a, 0.4f, 0.6f);
		Host.Run("frames 8");
		Assert.Equal(1.0f, GUI.color.a);
		Assert.True(Host.Find("GameOverPanel").activeSelf);
		Assert.True(BannerAdsManager.IsBannerShown);
	}
	
	[Fact]
	public void LevelCompleted_TheRunIsMergedIntoTheRecord_CoinsAdded_AndSaved() {
		// Coins are read first because other tests add coins to the same statics and save file.
		int iCoinsBefore = UserPropertiesManager.Coins;
		Host.PlayIntro("level_w1_lt3");
		// Taking the rupee before completion is what saves RupeeTaken as 1.
		string sOutput = Host.Run("call Rupee1 Taken", "frames 1", "send GPM_LEVELCOMPLETED Protagonist", "frames 400");
		Assert.Contains("GPM_OUTROLEVELENDED -> GMS_STATISTICOUTROLEVEL", sOutput);
		Assert.InRange(Host.Find("Protagonist").transform.position.z, 9.0f, 9.1f);
		Assert.Equal((iCoinsBefore + 40) + " coins", Host.Get<UILabel>("CoinsTakenLabel").text);
		Assert.Equal("0/3", Host.Get<UILabel>("Label").text);
		Assert.Equal("stealth_icon", Host.Get<UISprite>("StealthThropyTakenIcon").spriteName);
		Assert.True(Host.Find("NewRecordLabel").activeSelf);
		
		XmlDocument xdSaveFile = new XmlDocument();
		xdSaveFile.Load(Path.Combine(Host.DataPath, "data.xml"));
		Assert.Equal((iCoinsBefore + 40).ToString(), ((XmlElement)xdSaveFile.GetElementsByTagName("USERINFORMATION")[0]).GetAttribute("Coins"));
		XmlElement xeLevel = (XmlElement)xdSaveFile.SelectSingleNode("//LEVEL[@id='level_w1_lt3']");
		Assert.Equal("1", xeLevel.GetAttribute("RupeeTaken"));
		Assert.Equal("1", xeLevel.GetAttribute("StealthThropy"));
		Assert.True(float.Parse(xeLevel.GetAttribute("MyTime"), System.Globalization.CultureInfo.InvariantCulture) < 10.0f);
	}
	
	[Fact]
	public void InGameButtons_RestoreTheTimeScale_AndLoadTheirScene() {
		string[] aButtons = {"OnReplayLevelClick", "OnBackToMainMenuClick", "OnGoToShopClick"};
		string[] aScenes = {"level_w1_lt1", "LevelSelectionScreen", "ShopGameScreen"};
		for(int i = 0; i < aButtons.Length; i++) {
			Host.PlayIntro("level_w1_lt1");
			// Each button is clicked while paused, so it must set timeScale back to 1 itself:
			// Engine.LoadScene does not reset it, and a 0 would freeze the next scene.
			Host.Run("key Escape", "frames 1", "call GUI " + aButtons[i]);
			Assert.Equal(1.0f, Time.timeScale);
			Assert.Contains("scene loading_screen", Host.Run("frames 2"));
			Assert.Equal(aScenes[i], Application.loadedLevelName);
		}
	}
	
	[Fact]
	public void MusicAndEffectsButtons_FlipTheSetting_TheIconAndTheVolume() {
		Host.Load("level_w1_lt1");
		Host.Run("frames 1", "call GUI OnMusicButtonClick", "call GUI OnFxButtonClick");
		try {
			Assert.False(StaticGameSettings.MusicOn);
			Assert.Equal("musica_off", Host.Get<UISprite>("MusicButton").spriteName);
			Assert.Equal("audio_fx_off", Host.Get<UIButton>("FxButton").normalSprite);
			Assert.Equal(0.0f, Host.Get<AudioSource>("AudioSpeaker").volume);
			Assert.Equal(0.0f, Host.Get<AudioSource>("SoundEffect").volume);
			Assert.Contains("Music=0", File.ReadAllText(Path.Combine(Host.DataPath, "playerprefs.txt")));
		} finally {
			// The settings are flipped back because they last in statics and in the shared
			// playerprefs.txt for every later test.
			Host.Run("call GUI OnMusicButtonClick", "call GUI OnFxButtonClick");
		}
		Assert.Equal(StaticGameSettings.MaxVolume, Host.Get<AudioSource>("SoundEffect").volume);
	}
	
	[Fact]
	public void Sharing_TwitterAndFacebookSharesGoOut_RewardedOncePerPanel() {
		Host.Load("level_w1_lt1");
		Host.Run("frames 1");
		int iCoinsBefore = UserPropertiesManager.Coins;
		// Each panel gets two clicks yet one reward, and Twitter also pays the Facebook share
		// amount.
		Host.Run("call GUI OnShareWithTwitterClick", "call GUI OnShareWithTwitterClick");
		Assert.Contains("#android", SPShareUtility.LastSharedText);
		Assert.NotNull(SPShareUtility.LastSharedTexture);
		Assert.Equal(iCoinsBefore + StaticGameSettings.CoinsToAddWithFacebookShare, UserPropertiesManager.Coins);
		Host.Run("call GUI OnShareWithFacebookClick", "call GUI OnShareWithFacebookClick");
		Assert.Contains("I Completed a Level", FB.LastFeed);
		Assert.Equal(iCoinsBefore + 2 * StaticGameSettings.CoinsToAddWithFacebookShare, UserPropertiesManager.Coins);
	}
	
	[Fact]
	public void GridPath_GoesRoundAnOccupiedTile_FromTheStartToTheEnd() {
		// A 3 by 3 grid with the centre taken, so the path must go round it from (0,0) to (2,2).
		Tile[,] aGrid = new Tile[3, 3];
		for(int x = 0; x < 3; x++) {
			for(int y = 0; y < 3; y++) {
				aGrid[x, y] = new Tile(x, y);
			}
		}
		aGrid[1, 1].IsOccupied = true;
		AStar cAStar = new AStar();
		Tile[] aPath = cAStar.ComputePath(aGrid, aGrid[0, 0], aGrid[2, 2]);
		
		Assert.Same(aGrid[0, 0], aPath[0]);
		// The array holds m_CloseListSize tiles and then a null; steps may be diagonal, moving at
		// most one on each axis.
		Assert.Equal(cAStar.m_CloseListSize, System.Array.IndexOf(aPath, null));
		for(int k = 1; k < cAStar.m_CloseListSize; k++) {
			Assert.False(aPath[k].IsOccupied);
			Assert.True(System.Math.Abs(aPath[k].x - aPath[k - 1].x) <= 1 && System.Math.Abs(aPath[k].y - aPath[k - 1].y) <= 1);
		}
		Assert.Same(aGrid[2, 2], aPath[cAStar.m_CloseListSize - 1]);
		
		// An enclosed start ends the search there, with no tile left from the search before.
		aGrid[0, 1].IsOccupied = true;
		// Together with (1,1), these leave the start no free neighbour, even diagonally.
		aGrid[1, 0].IsOccupied = true;
		aPath = cAStar.ComputePath(aGrid, aGrid[0, 0], aGrid[2, 2]);
		Assert.Equal(1, cAStar.m_CloseListSize);
		Assert.Same(aGrid[0, 0], aPath[0]);
		Assert.Null(aPath[1]);
	}
	
	[Fact]
	public void Helpers_TimeAndMatrixCoordinates() {
		// 75.256 s is 1 min, 15 s and 25.6 hundredths, and the hundredths are cut to 25 rather
		// than rounded.
		Assert.Equal("01'15\"25", Utils.transformTime(75.256f));
		Assert.Equal("00'05\"00", Utils.transformTime(5.0f));
		// A z of -0.5 gives y 0 and an x of 2.7 gives 2, so both are cut toward zero, neither
		// floored (-1) nor rounded (3).
		Vector2 vCell = Utils.GetMatrixCoordinates(new Vector3(2.7f, 0, -0.5f));
		Assert.Equal(2.0f, vCell.x);
		Assert.Equal(0.0f, vCell.y);
	}
	
	[Fact]
	public void Scenery_SpinsScrollsVibratesAndSteps() {
		Host.Load("level_w1_lt1");
		float fLightX = Host.Find("Light").transform.position.x;
		Host.Run("frames 31");
		// About 21 degrees against about 1 in 31 frames means the power-up spins about 21 times as
		// fast as the rupee.
		Assert.InRange(Host.Find("PowerUp1").transform.eulerAngles.y, 20.0f, 22.0f);
		Assert.InRange(Host.Find("Rupee1").transform.eulerAngles.y, 0.9f, 1.1f);
		Assert.NotEqual(Vector3.forward, Host.Find("EndPoint").transform.forward);
		// The fog scrolls slowly, about 0.001 in 31 frames, while the torch's offset reaches at
		// least 3.
		Assert.InRange(Host.Get<Renderer>("Fog").material.mainTextureOffset.x, 0.0009f, 0.0011f);
		Assert.NotEqual(fLightX, Host.Find("Light").transform.position.x);
		Assert.True(Host.Get<Renderer>("Torch").materials[0].mainTextureOffset.x >= 3.0f);
	}
	
	[Fact]
	public void DebugLabelAndTips_TextIsAppended_AndTheTipsTextureLoads() {
		Host.Load("level_w1_lt1");
		GUIDebugLog.AddText("a");
		// AddText appends with no separator, even before any frame runs.
		GUIDebugLog.AddText("b");
		Assert.Equal("ab", Host.Get<UILabel>("DebugLabel").text);
		Assert.Equal("tips", GUITipsDealer.getTips("level_w1_lt1").name);
	}
}

/*
 * Runs the game through the Host helper: it loads scenes, runs frames, sends gameplay messages by
 * name and calls methods on named objects, then checks the text output or reads components. Some
 * tests start separate processes on a fresh data path to see what data.xml keeps between runs.
 * Coin totals and level results live in static managers that outlast a single test, so those tests
 * read a baseline first and compare against it. CompleteLevel plays one scripted run of
 * level_w1_lt4 and returns its stored results.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game's play rests on.
/// </summary>
public class RuleTests {
	
	[Fact]
	public void LoadDataInformation_CreatesLoadsOnceAndRebuildsACorruptFile() {
		// A fresh data path starts with no save file, so the first process must create data.xml.
		string sDataPath = Host.NewDataPath();
		string sSaveFile = Path.Combine(sDataPath, "data.xml");
		Assert.Contains("debug label \"0\"", Host.RunProcess(sDataPath, "frames 1"));
		Assert.True(File.Exists(sSaveFile));
		// Both labels come from one process, the first before "load start" and the second after
		// it.
		string sOutput = Host.RunProcess(sDataPath, "frames 2", "load start", "frames 2");
		Assert.Contains("debug label \"0\"", sOutput);
		Assert.Contains("debug label \"5\"", sOutput);
		// Truncated XML that cannot parse; the next run must still start, show label "1" and write
		// a new file with zero coins.
		File.WriteAllText(sSaveFile, "<SAVE><LEVEL");
		Assert.Contains("debug label \"1\"", Host.RunProcess(sDataPath, "frames 1"));
		Assert.Contains("<USERINFORMATION Coins=\"0\" />", File.ReadAllText(sSaveFile));
	}
	
	[Fact]
	public void GameplayStatus_MovesOnlyOnItsTableAndCountsTheFigures() {
		Host.Load("level_w1_lt5");
		// Messages arrive while the status is in different states. The first HEARSOMETHING comes
		// during the statistic intro and leaves it there, because it is not on that state's table.
		// GPM_OUTROLEVELENDED while sneaking likewise keeps sneaking. The rupee, hit and alarm
		// messages only change the counters.
		string sOutput = Host.Run("frames 1", "send GPM_HEARSOMETHING Skeleton1", "send GPM_ENDSTATISTICINTROLEVEL",
			"send GPM_ENDLEVELPRESENTATION", "send GPM_HEARSOMETHING Skeleton1", "send GPM_WARNINGENDED Skeleton1",
			"send GPM_OUTROLEVELENDED", "send GPM_RUPIETAKEN Rupee1", "send GPM_RUPIETAKEN Rupee2",
			"send GPM_PLAYERHITENEMY Skeleton1", "send GPM_ALLARM Skeleton1", "send GPM_SPIKEHITPLAYER");
		Assert.Contains("GPM_HEARSOMETHING -> GMS_STATISTICINTROLEVEL", sOutput);
		Assert.Contains("GPM_ENDSTATISTICINTROLEVEL -> GMS_PRESENTATIONLEVEL", sOutput);
		Assert.Contains("GPM_ENDLEVELPRESENTATION -> GMS_SNEAKING", sOutput);
		Assert.Contains("GPM_HEARSOMETHING -> GMS_WARNING", sOutput);
		Assert.Contains("GPM_WARNINGENDED -> GMS_SNEAKING", sOutput);
		Assert.Contains("GPM_OUTROLEVELENDED -> GMS_SNEAKING", sOutput);
		Assert.Contains("GPM_SPIKEHITPLAYER -> GMS_PLAYERDEAD", sOutput);
		// The counters are read after the whole run: two rupees, one kill, and stealth lost to the
		// alarm.
		GameplayStatus cGameplayStatus = Host.Get<GameplayStatus>("Level");
		Assert.Equal(2, cGameplayStatus.RupeeTaken);
		Assert.Equal(1, cGameplayStatus.EnemiesKilled);
		Assert.False(cGameplayStatus.StillStealth);
		// Once dead, a completion message leaves the status in GMS_PLAYERDEAD.
		Assert.Contains("GPM_LEVELCOMPLETED -> GMS_PLAYERDEAD", Host.Run("send GPM_LEVELCOMPLETED"));
		
		// Reloading resets the status, so each branch below starts from the intro.
		Host.Load("level_w1_lt5");
		sOutput = Host.Run("frames 1", "send GPM_ENDSTATISTICINTROLEVEL", "send GPM_ENDLEVELPRESENTATION", "send GPM_PLAYER_FALL");
		Assert.Contains("GPM_PLAYER_FALL -> GMS_PLAYERDEAD", sOutput);
		Host.Load("level_w1_lt5");
		// The completion path goes through the outro, then to the statistic outro, which shows the
		// completed panel.
		sOutput = Host.Run("frames 1", "send GPM_ENDSTATISTICINTROLEVEL", "send GPM_ENDLEVELPRESENTATION", "send GPM_LEVELCOMPLETED", "send GPM_OUTROLEVELENDED");
		Assert.Contains("GPM_LEVELCOMPLETED -> GMS_OUTROLEVEL", sOutput);
		Assert.Contains("GPM_OUTROLEVELENDED -> GMS_STATISTICOUTROLEVEL", sOutput);
		Assert.True(Host.Find("LevelCompletedPanel").activeSelf);
	}
	
	/// <summary>
	/// A run of the level: its rupees taken, enemies killed, the alarm if raised, then the end
	/// reached after the given frames.
	/// </summary>
	static private GameLevelInfo CompleteLevel(int iRupees, int iKills, bool iAlarm, int iFrames) {
		Host.PlayIntro("level_w1_lt4");
		// Rupees are named from Rupee1 up to Rupee{iRupees}; each one's Taken method is called.
		for(int i = 1; i <= iRupees; i++) {
			Host.Run("call Rupee" + i + " Taken");
		}
		for(int i = 0; i < iKills; i++) {
			Host.Run("send GPM_PLAYERHITENEMY Skeleton1");
		}
		if(iAlarm) {
			Host.Run("send GPM_ALLARM Guard1");
		}
		// More frames before GPM_LEVELCOMPLETED give a longer run time, so 60 frames is slower
		// than 30.
		Host.Run("frames " + iFrames, "send GPM_LEVELCOMPLETED");
		// Waits up to 600 frames for the statistic outro, where the run's results are stored.
		Host.RunUntil("GMS_STATISTICOUTROLEVEL", 600);
		// Returns the shared info for level_w1_lt4, which keeps the best values over every run in
		// this test.
		return WorldGameLevelManager.GetGameLevelInfo("level_w1_lt4");
	}
	
	[Fact]
	public void StatisticOutro_KeepsTheBestOfEachRun_AndAddsItsCoins() {
		// Baseline, since coins persist across tests and processes.
		int iCoins = UserPropertiesManager.Coins;
		GameLevelInfo cLevel = CompleteLevel(2, 1, false, 30);
		float fBestTime = cLevel.MyBestTimeInMilliseconds;
		Assert.Equal(2, cLevel.NumberOfRupeeTaken);
		Assert.Equal(1, cLevel.NumberOfEnemiesKilled);
		Assert.True(cLevel.StealthThropy);
		// Coins added equal the calculator's result for this run's arguments.
		Assert.Equal(iCoins + CoinsCalculatorManager.GetCoinsTaken(true, 2, true, 1, true), UserPropertiesManager.Coins);
		
		// Cleared so the next run must set the flag again for the assertion to pass.
		cLevel.IsNewRecord = false;
		cLevel = CompleteLevel(2, 1, false, 30);
		Assert.True(cLevel.IsNewRecord);
		Assert.Equal(fBestTime, cLevel.MyBestTimeInMilliseconds);
		
		iCoins = UserPropertiesManager.Coins;
		cLevel.IsNewRecord = false;
		// A worse run: one rupee, no kills, the alarm raised and 60 frames. The stored bests stay
		// at two rupees, one kill and stealth, and no record is flagged.
		cLevel = CompleteLevel(1, 0, true, 60);
		Assert.False(cLevel.IsNewRecord);
		Assert.Equal(fBestTime, cLevel.MyBestTimeInMilliseconds);
		Assert.Equal(2, cLevel.NumberOfRupeeTaken);
		Assert.Equal(1, cLevel.NumberOfEnemiesKilled);
		Assert.True(cLevel.StealthThropy);
		// Coins are still added for this run's own results.
		Assert.Equal(iCoins + CoinsCalculatorManager.GetCoinsTaken(true, 1, false, 0, true), UserPropertiesManager.Coins);
		Assert.False(Host.Find("NewRecordLabel").activeSelf);
		// The saved file holds the new coin total.
		Assert.Contains("Coins=\"" + UserPropertiesManager.Coins + "\"", File.ReadAllText(Path.Combine(Host.DataPath, "data.xml")));
	}
	
	[Fact]
	public void CoinsCalculator_EachResultAddsItsCoins() {
		// No result gives zero coins. Rupees and kills scale linearly, for example three rupees
		// give three times the coins of one.
		int iNothing = CoinsCalculatorManager.GetCoinsTaken(false, 0, false, 0, false);
		Assert.Equal(0, iNothing);
		Assert.True(CoinsCalculatorManager.GetCoinsTaken(true, 0, false, 0, false) > 0);
		int iOneRupee = CoinsCalculatorManager.GetCoinsTaken(false, 1, false, 0, false);
		Assert.True(iOneRupee > 0);
		Assert.Equal(3 * iOneRupee, CoinsCalculatorManager.GetCoinsTaken(false, 3, false, 0, false));
		Assert.True(CoinsCalculatorManager.GetCoinsTaken(false, 0, true, 0, false) > 0);
		int iOneKill = CoinsCalculatorManager.GetCoinsTaken(false, 0, false, 1, false);
		Assert.Equal(2 * iOneKill, CoinsCalculatorManager.GetCoinsTaken(false, 0, false, 2, false));
		Assert.True(CoinsCalculatorManager.GetCoinsTaken(false, 0, false, 0, true) > 0);
	}
	
	[Fact]
	public void StaticPatrolling_ASleepingGuardStays_ASingleDirectionIsHeldUntilTheSuspectEnds() {
		Host.Load("level_w1_lt1");
		// A sleeping guard reaches no patrol point over 60 more frames and keeps facing
		// Vector3.forward.
		Host.Get<EnemyAIBehaviour>("Guard1").m_bIsSleeping = true;
		Host.Run("frames 1", "tap", "frames 240");
		Assert.DoesNotContain("GPM_PATROLINGPOINTREACHED", Host.Run("frames 60"));
		Assert.True(Host.Find("Guard1").transform.forward == Vector3.forward);
		
		Host.Load("level_w1_lt1");
		StaticPatrollingAIBehaviour cPatrolling = Host.Get<StaticPatrollingAIBehaviour>("Guard1");
		cPatrolling.m_aDirectionsToLook = new StaticPatrollingAIBehaviour.DIRECTION[] {StaticPatrollingAIBehaviour.DIRECTION.D_RIGHT};
		Host.Run("frames 1", "tap", "frames 240");
		// The trailing space matches the plain "reached" message and not
		// GPM_PATROLINGPOINTREACHEDLEAVE.
		Host.RunUntil("GPM_PATROLINGPOINTREACHED ", 60);
		// With a single direction the guard holds it for at least 90 frames until GPM_SUSPECTENDED
		// arrives.
		Assert.DoesNotContain("GPM_PATROLINGPOINTREACHEDLEAVE", Host.Run("frames 90"));
		Host.Run("send GPM_SUSPECTENDED Guard1");
		Host.RunUntil("GPM_PATROLINGPOINTREACHEDLEAVE", 60);
	}
	
	[Fact]
	public void StaticPatrolling_TheContinuousModeTurnsTheShortWay() {
		StaticPatrollingAIBehaviour.DIRECTION[] aNextDirection = {StaticPatrollingAIBehaviour.DIRECTION.D_RIGHT, StaticPatrollingAIBehaviour.DIRECTION.D_LEFT};
		foreach(StaticPatrollingAIBehaviour.DIRECTION enNext in aNextDirection) {
			Host.Load("level_w1_lt1");
			StaticPatrollingAIBehaviour cPatrolling = Host.Get<StaticPatrollingAIBehaviour>("Guard1");
			cPatrolling.m_bIsContinuous = true;
			cPatrolling.m_fSpeed = 90.0f;
			// Turning from up to right or to left must take the short way. Fifteen frames after
			// leaving, forward.x is above 0.5 for right and below -0.5 for left.
			cPatrolling.m_aDirectionsToLook = new StaticPatrollingAIBehaviour.DIRECTION[] {StaticPatrollingAIBehaviour.DIRECTION.D_UP, enNext};
			Host.Run("frames 1", "tap", "frames 240");
			Host.RunUntil("GPM_PATROLINGPOINTREACHEDLEAVE", 60);
			Host.Run("frames 15");
			float fSide = Host.Find("Guard1").transform.forward.x;
			Assert.True(enNext == StaticPatrollingAIBehaviour.DIRECTION.D_RIGHT ? fSide > 0.5f : fSide < -0.5f);
			// The guard then reaches the next point within 30 frames.
			Host.RunUntil("GPM_PATROLINGPOINTREACHED ", 30);
		}
	}
	
	[Fact]
	public void InGameGUISystem_RupeeIconsAndKillsFollowTheCounts() {
		Host.Load("level_w1_lt1");
		Host.Run("frames 1");
		InGameGUISystem cGUISystem = Host.Get<InGameGUISystem>("GUI");
		Host.Find("PausePanel").SetActive(true);
		// Two rupees light the second icon and leave the third off.
		cGUISystem.SetPauseMenuParams("00'10\"00", 2, "3/8", true);
		Assert.Equal("coin", Host.Get<UISprite>("RupeeTaken2").spriteName);
		Assert.Equal("coin_off", Host.Get<UISprite>("RupeeTaken3").spriteName);
		Assert.Equal("3/8", Host.Get<UILabel>("ResultDescription").text);
		Assert.Equal("stealth_icon", Host.Get<UISprite>("StealthThropyIcon").spriteName);
		Host.Find("PausePanel").SetActive(false);
		
		Host.Find("LevelCompletedPanel").SetActive(true);
		// Three rupees light the third icon. A second call with zero turns the first icon off,
		// shows "1/2" from the next two arguments, shows stealth off and hides the record label.
		cGUISystem.PlayLevelCompletedAnimation(0, 10, "00'10\"00", false, 3, 1, 2, false);
		Assert.Equal("coin", Host.Get<UISprite>("RupeeTaken3").spriteName);
		cGUISystem.PlayLevelCompletedAnimation(0, 10, "00'10\"00", false, 0, 1, 2, false);
		Assert.Equal("coin_off", Host.Get<UISprite>("RupeeTaken1").spriteName);
		Assert.Equal("1/2", Host.Get<UILabel>("Label").text);
		Assert.Equal("stealth_off", Host.Get<UISprite>("StealthThropyTakenIcon").spriteName);
		Assert.False(Host.Find("NewRecordLabel").activeSelf);
	}
	
	[Fact]
	public void InGameGUIPanel_TheMusicAndEffectsChoicesSurviveARestart() {
		string sDataPath = Host.NewDataPath();
		// Both processes share one data path. The first toggles music and effects off, and the
		// second must show both off after loading.
		Host.RunProcess(sDataPath, "frames 2", "load level_w1_lt1", "frames 2", "call GUI OnMusicButtonClick", "call GUI OnFxButtonClick");
		string sOutput = Host.RunProcess(sDataPath, "frames 2", "load level_w1_lt1", "frames 2", "show MusicButton", "show FxButton");
		Assert.Contains("MusicButton active position (0.00, 0.00, 0.00) forward (0.00, 0.00, 1.00) sprite musica_off button musica_off", sOutput);
		Assert.Contains("sprite audio_fx_off button audio_fx_off", sOutput);
	}
	
	[Fact]
	public void LevelSelection_ALockedLevelStays() {
		Host.Load("LevelSelectionScreen");
		// Clicking the locked level_w1_l1 leaves the selection scene loaded after two frames.
		Host.Run("frames 1", "call level_w1_l1 OnLevelSelectedClick", "frames 2");
		Assert.Equal("LevelSelectionScreen", Application.loadedLevelName);
	}
	
	[Fact]
	public void TimeCountManager_APausedSpanIsNotCounted_AndStopFreezesTheTime() {
		// Resets engine time so that frame lengths are exact. The timer counts 1 s running, skips
		// 2 s paused and adds 1 s more, for 2.0 s in all. After Stop, a further second leaves it
		// at 2.0.
		Engine.Reset();
		TimeCountManager cTimer = new TimeCountManager();
		cTimer.Start();
		Engine.RunFrame(1.0f);
		cTimer.Pause();
		Engine.RunFrame(2.0f);
		cTimer.UnPause();
		Engine.RunFrame(1.0f);
		Assert.Equal(2.0f, cTimer.TimePassed);
		cTimer.Stop();
		Engine.RunFrame(1.0f);
		Assert.Equal(2.0f, cTimer.TimePassed);
	}
}

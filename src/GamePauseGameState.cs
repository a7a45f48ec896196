/*
 * Pause state: on entry it freezes game time, shows a banner and fills the pause menu with the
 * current level info's record fields. On exit it hides both and restores normal time. The
 * GameplayStatus on the "Level" object is looked up once, in the constructor, so that object must
 * exist when the state is built.
 */
using UnityEngine;

public class GamePauseGameState : IGameState {
    /***PRIVATE***/
    private GameplayStatus m_cGameplayStatus;

    /***PUBLIC***/
    public GamePauseGameState(InGameGUISystem iGameGUISystem) {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_GAMEPAUSE;
        m_cInGameGUISystem = iGameGUISystem;
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
    }
    //IGameState
    public override void         InitState(StateArgment iArgment) {
        BannerAdsManager.ShowBanner(true, false);
        Utils.Log("GamePauseGameState::Init()");
        // A time scale of zero stops Time.deltaTime-driven motion while paused. DeInitState sets
        // it back to 1, so these two calls must stay paired.
        Time.timeScale = 0.0f;
        int iNumberOfRupeeTaken = m_cGameplayStatus.CurrentGameLevelInfo.NumberOfRupeeTaken;
        // Shown as "killed/total": for example, 3 of 7 enemies gives "3/7".
        string strNumberOfEnemiesKilledAndTotal = m_cGameplayStatus.CurrentGameLevelInfo.NumberOfEnemiesKilled + "/" + m_cGameplayStatus.CurrentGameLevelInfo.NumberOfEnemiesIntoLevel;
        bool bStealthTrophyObtained = m_cGameplayStatus.CurrentGameLevelInfo.StealthThropy;
        string strNewRecordTime = m_cGameplayStatus.CurrentGameLevelInfo.MyBestTime;
        m_cInGameGUISystem.SetPauseMenuParams(strNewRecordTime, iNumberOfRupeeTaken, strNumberOfEnemiesKilledAndTotal, bStealthTrophyObtained);
        m_cInGameGUISystem.ShowPauseMenu(true);
    }
    public override void         UpdateState() {
    }
    public override void         UpdateGUIState() {
    }
    public override void         DeInitState() {
        BannerAdsManager.ShowBanner(false, false);
        m_cInGameGUISystem.ShowPauseMenu(false);
        Time.timeScale = 1.0f;
        Utils.Log("GamePauseGameState::DeInit()");
    }
}

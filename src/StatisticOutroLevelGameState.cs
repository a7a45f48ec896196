/*
 * Level-completed screen, with all its work done once in InitState. It merges this run's results
 * into the level's stored info: the higher rupee and kill counts, the lower time, and a stealth
 * trophy that is kept once earned. It then works out the coins earned, starts the completion
 * animation, and saves user properties, level info and power-up slots. DeInitState hides the menu
 * and the banner.
 */
using UnityEngine;

public class StatisticOutroLevelGameState : IGameState {
    /***PRIVATE***/
    private GameplayStatus  m_cGameplayStatus;

    /***PUBLIC***/
    public StatisticOutroLevelGameState(InGameGUISystem iGameGUISystem) {
        m_cInGameGUISystem = iGameGUISystem;
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_STATISTICOUTROLEVEL;
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
    }
    //IGameState
    public override void    InitState(StateArgment iArgment) {
        BannerAdsManager.ShowBanner(true, false);
        m_cInGameGUISystem.ShowLevelCompletedMenu(true);
        GameLevelInfo GameLevelAttr = m_cGameplayStatus.CurrentGameLevelInfo;
        // The trophy is only ever set here, never cleared, so a run that loses stealth keeps an
        // earlier trophy.
        if (!GameLevelAttr.StealthThropy && m_cGameplayStatus.StillStealth) {
            GameLevelAttr.StealthThropy = true;
        }

        int iMaxRupeeObtained = GameLevelAttr.NumberOfRupeeTaken;
        int iCurrentRupeesTaken = m_cGameplayStatus.RupeeTaken;
        // Ties overwrite as well: a stored 5 and a current 5 store 5 again.
        if (iCurrentRupeesTaken >= iMaxRupeeObtained) {
            GameLevelAttr.NumberOfRupeeTaken = iCurrentRupeesTaken;
        }

        int iMaxEnemiesKilled = GameLevelAttr.NumberOfEnemiesKilled;
        int iCurrentEnemiesKilled = m_cGameplayStatus.EnemiesKilled;
        if (iCurrentEnemiesKilled >= iMaxEnemiesKilled) {
            GameLevelAttr.NumberOfEnemiesKilled = iCurrentEnemiesKilled;
        }

        float fCurrentBestTimeInMilliseconds = GameLevelAttr.MyBestTimeInMilliseconds;
        float fCurrentTimeInMilliseconds = m_cGameplayStatus.TimePassed;
        bool bNewTimeRecord = false;
        string strCurrentTimeInString = m_cGameplayStatus.CurrentTimeInString;
        // A tie with the stored best counts as a new record, both for coins and for IsNewRecord.
        // For example, a stored 62000 and a run of 62000 set bNewTimeRecord.
        if (fCurrentTimeInMilliseconds <= fCurrentBestTimeInMilliseconds) {
            bNewTimeRecord = true;
            GameLevelAttr.MyBestTimeInMilliseconds = fCurrentTimeInMilliseconds;
            GameLevelAttr.IsNewRecord = true;
        }

        //Calculate our coins taken
        int iTotalCoinsAtStart = UserPropertiesManager.Coins;
        // The reward uses this run's rupees and kills but the stored trophy, so an earlier trophy
        // counts toward coins even if this run lost stealth.
        int iCoinsTaken = CoinsCalculatorManager.GetCoinsTaken(true, iCurrentRupeesTaken, bNewTimeRecord, iCurrentEnemiesKilled, GameLevelAttr.StealthThropy);

        // Receives the coin totals before and after the reward, both computed before AddCoins. The
        // rupee and kill figures passed are the merged stored values.
        m_cInGameGUISystem.PlayLevelCompletedAnimation(iTotalCoinsAtStart,
                                                       UserPropertiesManager.Coins + iCoinsTaken,
                                                       strCurrentTimeInString,
                                                       bNewTimeRecord,
                                                       GameLevelAttr.NumberOfRupeeTaken,
                                                       GameLevelAttr.NumberOfEnemiesKilled,
                                                       GameLevelAttr.NumberOfEnemiesIntoLevel,
                                                       GameLevelAttr.StealthThropy);
        // Coins are added and the files written only after the animation call.
        UserPropertiesManager.AddCoins(iCoinsTaken);
        UserPropertiesManager.SaveUserPropertiesOnFile();
        WorldGameLevelManager.SaveLevelInformation(GameLevelAttr);
        BuyableObjectsFactory.SavePowerUpSlotOnFile();
    }
    public override void    UpdateState() {
    }
    public override void    UpdateGUIState() {}
    public override void    DeInitState() {
        Utils.Log("StatisticOutroLevelGameState::DeInit()");
        m_cInGameGUISystem.ShowLevelCompletedMenu(false);
        BannerAdsManager.ShowBanner(false, false);
    }
}

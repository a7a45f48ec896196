/*
 * Pre-level tips screen. Entry shows a banner and the tips. Holding the left mouse button ends it
 * by sending GPM_ENDSTATISTICINTROLEVEL and playing the level-begin sound. Exit hides the banner
 * and the tips.
 */
using UnityEngine;

public class StatisticIntroLevelGameState : IGameState {
    /***PRIVATE***/
    private GameplayStatus m_cGameplayStatus;

    /***PUBLIC***/
    public StatisticIntroLevelGameState(InGameGUISystem iGameGUISystem) {
        m_cInGameGUISystem = iGameGUISystem;
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_STATISTICINTROLEVEL;
    }
    //IGameState
    public override void        InitState(StateArgment iArgment) {
        BannerAdsManager.ShowBanner(true, false);
        Utils.Log("StatisticIntroLevelGameState::Init()");
        //Fill all GUI statistics
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
        m_cInGameGUISystem.ShowTips(true);
    }
    public override void        UpdateState() {
    }
    public override void        UpdateGUIState() {
        // GetMouseButton is true on every frame the button is held, so the message and sound
        // repeat until the caller leaves this state.
        if (Input.GetMouseButton(0)) {
            m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDSTATISTICINTROLEVEL, null);
            MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.LEVELBEGIN);
        }
    }
    public override void        DeInitState() {
        BannerAdsManager.ShowBanner(false, false);
        m_cInGameGUISystem.ShowTips(false);
        Utils.Log("StatisticIntroLevelGameState::DeInit()");
    }
}

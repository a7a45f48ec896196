/*
 * Game-over state. On entry it shows a banner, starts a 0.5-second camera fade through CameraFade
 * and shows the game-over menu; on exit it hides the banner and the menu. Its update methods do
 * nothing.
 */
using UnityEngine;

public class ProtagonistDieGameState : IGameState {
    public ProtagonistDieGameState(InGameGUISystem iGameGUISystem) {
        m_cInGameGUISystem = iGameGUISystem;
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_PLAYERDEAD;
    }
	//IGameState
    public override void         InitState(StateArgment iArgment) {
        BannerAdsManager.ShowBanner(true, false);
        Utils.Log("ProtagonistDieGameState::Init()");
        Camera.main.GetComponent<CameraFade>().FadeIn(0.5f);
        m_cInGameGUISystem.ShowGameOverMenu(true);
    }
    public override void         UpdateState() {
    }
    public override void         UpdateGUIState() {}
    public override void         DeInitState() {
        BannerAdsManager.ShowBanner(false, false);
        Utils.Log("ProtagonistDieGameState::DeInit()");
        m_cInGameGUISystem.ShowGameOverMenu(false);
    }
}

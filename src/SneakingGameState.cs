/*
 * State for GMS_SNEAKING that only logs on entry and exit; its update methods do nothing.
 */
using UnityEngine;

public class SneakingGameState : IGameState {
    /// <summary>
    /// No GUI system is passed in, so m_cInGameGUISystem stays null for this state.
    /// </summary>
    public SneakingGameState() {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_SNEAKING;
    }
    //IGameState
    public override void InitState(StateArgment iArgment) {
        Utils.Log("SneakingGameState::Init()");
    }
    public override void UpdateState() {
    }
    public override void UpdateGUIState() {}
    public override void DeInitState() {
        Utils.Log("SneakingGameState::DeInit()");
    }
}

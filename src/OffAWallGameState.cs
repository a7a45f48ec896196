/*
 * State for GMS_OFFAWALL that only logs on entry and exit; its update methods do nothing.
 */
using UnityEngine;

public class OffAWallGameState : IGameState {
    /// <summary>
    /// No GUI system is passed in, so m_cInGameGUISystem stays null for this state.
    /// </summary>
    public OffAWallGameState() {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_OFFAWALL;
    }
    //IGameState
    public override void InitState(StateArgment iArgment) {
        Utils.Log("OffAWallGameState::Init()");
    }
    public override void UpdateState() {
    }
    public override void UpdateGUIState() {}
    public override void DeInitState() {
        Utils.Log("OffAWallGameState::DeInit()");
    }
}

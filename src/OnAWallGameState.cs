/*
 * State for GMS_ONAWALL that only logs on entry and exit; its update methods do nothing.
 */
using UnityEngine;

public class OnAWallGameState : IGameState {
    /// <summary>
    /// No GUI system is passed in, so m_cInGameGUISystem stays null for this state.
    /// </summary>
    public OnAWallGameState() {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_ONAWALL;
    }
    //IGameState
    public override void InitState(StateArgment iArgment) {
        Utils.Log("OnAWallGameState::Init()");
    }
    public override void UpdateState() {
        
    }
    public override void UpdateGUIState() {}
    public override void DeInitState() {
        Utils.Log("OnAWallGameState::DeInit()");
    }
}

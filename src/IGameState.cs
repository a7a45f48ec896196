/*
 * Abstract base for gameplay states. Each subclass sets m_enStatusID in its constructor, and the
 * caller drives the four abstract methods: InitState on entry, UpdateState and UpdateGUIState in
 * between, and DeInitState on exit.
 */
using UnityEngine;

public abstract class IGameState {
    /***PROTECTED***/
    protected GameplayStatus.GAMEPLAYSTATUS m_enStatusID;
    protected InGameGUISystem               m_cInGameGUISystem;
    /// <summary>
    /// Only subclasses read and set this flag; in the shown states it marks that a scripted
    /// sequence has finished.
    /// </summary>
    protected bool                          m_bIsStatusEnded;
    /***PUBLIC***/
    protected IGameState() {}
    //ABSTR - to implement on each game status
    public abstract void                    InitState(StateArgment iArgment);
    public abstract void                    UpdateState();
    public abstract void                    DeInitState();
    public abstract void                    UpdateGUIState();
    //STANDARD
    public GameplayStatus.GAMEPLAYSTATUS    StatusID {
        get {return m_enStatusID;}
    }
}

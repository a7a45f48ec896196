/*
 * Base MonoBehaviour for objects that receive gameplay state messages. Register and UnRegister add
 * or remove this component on the GameplayStatus of the "Level" object, which is looked up again
 * on each call.
 */
using UnityEngine;

public abstract class ISubjectObserver : MonoBehaviour {    
    public ISubjectObserver() {}

    //ABSTRACT - To implement on subclasses
    public abstract void            SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments);
    //STANDARD
    public void                     Register() {GameObject.Find("Level").GetComponent<GameplayStatus>().Register(this);}
    public void                     UnRegister() {GameObject.Find("Level").GetComponent<GameplayStatus>().UnRegister(this);}
}

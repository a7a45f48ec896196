using UnityEngine;

/// <summary>
/// Base of the player's controllers; the settings name its controller type.
/// </summary>
public abstract class IGameController {
    public enum CONTROLLERTYPE {
        CT_TOUCH
    }
}

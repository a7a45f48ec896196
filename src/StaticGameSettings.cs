/*
 * Global settings kept in static fields. MusicOn and FxOn are read from the PlayerPrefs keys
 * "Music" and "Fx" when the class is first initialized, and default to on when a key is missing.
 */
using UnityEngine;

public static class StaticGameSettings {
    /***STATIC***/
    public static IGameController.CONTROLLERTYPE    ControllerType;
    
    public static bool                              HardMode                = false;
    public static int                               CoinsToAddWithFacebookShare = 10;
    
    /// <summary>
    /// Any stored value other than 1 reads as off.
    /// </summary>
    public static bool                              MusicOn                 = PlayerPrefs.GetInt("Music", 1) == 1;
    public static bool                              FxOn                    = PlayerPrefs.GetInt("Fx", 1) == 1;
    public static float                             MaxVolume               = 0.50f;
    public static bool                              BannerActive            = true;
    public static bool                              InternetActive          = true;
}

/*
 * Parses one level's saved progress from its element's attributes once, at construction. The
 * setters change only these fields. The file changes only when
 * WorldGameLevelManager.SaveLevelInformation copies the fields back.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;

/// <summary>
/// One LEVEL element of the save file, read into fields; WorldGameLevelManager writes it back.
/// </summary>
public class GameLevelInfo {
    /***PRIVATE***/
    private string  m_sLevelID;
    private bool    m_bUnlocked;
    private bool    m_bStealthThropy;
    private int     m_iNumberOfRupeeTaken;
    private int     m_iNumberOfEnemiesKilled;
    private int     m_iNumberOfEnemiesIntoLevel;
    private float   m_fMyBestTimeInMilliseconds;
    /// <summary>
    /// Neither read from nor written to the file, so it starts false every time the table is built.
    /// </summary>
    private bool    m_bIsNewRecord = false;
    /***PUBLIC***/
    public GameLevelInfo(XmlElement iLevelElement) {
        m_sLevelID = iLevelElement.GetAttribute("id");
        // A flag is true only when the attribute is exactly "1"; any other value reads as false.
        m_bUnlocked = iLevelElement.GetAttribute("Unlocked") == "1";
        m_bStealthThropy = iLevelElement.GetAttribute("StealthThropy") == "1";
        // Each count attribute must hold an integer; a missing or non-numeric value makes
        // int.Parse throw.
        m_iNumberOfRupeeTaken = int.Parse(iLevelElement.GetAttribute("RupeeTaken"));
        m_iNumberOfEnemiesKilled = int.Parse(iLevelElement.GetAttribute("EnemiesKilled"));
        m_iNumberOfEnemiesIntoLevel = int.Parse(iLevelElement.GetAttribute("TotEnemies"));
        // Parsed with the invariant culture, matching how SaveLevelInformation writes it, so a
        // decimal point round-trips on any locale.
        m_fMyBestTimeInMilliseconds = float.Parse(iLevelElement.GetAttribute("MyTime"), CultureInfo.InvariantCulture);
    }
    //STANDARD
    public string   LevelID {
        get {return m_sLevelID;}
    }
    public bool     Unlocked {
        get {return m_bUnlocked;}
        set {m_bUnlocked = value;}
    }
    public bool     StealthThropy {
        get {return m_bStealthThropy;}
        set {m_bStealthThropy = value;}
    }
    public int      NumberOfRupeeTaken {
        get {return m_iNumberOfRupeeTaken;}
        set {m_iNumberOfRupeeTaken = value;}
    }
    public int      NumberOfEnemiesKilled {
        get {return m_iNumberOfEnemiesKilled;}
        set {m_iNumberOfEnemiesKilled = value;}
    }
    public int      NumberOfEnemiesIntoLevel {
        // Read-only, and not written back by SaveLevelInformation.
        get {return m_iNumberOfEnemiesIntoLevel;}
    }
    public float    MyBestTimeInMilliseconds {
        get {return m_fMyBestTimeInMilliseconds;}
        set {m_fMyBestTimeInMilliseconds = value;}
    }
    public string   MyBestTime {
        get {return Utils.transformTime(m_fMyBestTimeInMilliseconds);}
    }
    public bool     IsNewRecord {
        get {return m_bIsNewRecord;}
        set {m_bIsNewRecord = value;}
    }
}

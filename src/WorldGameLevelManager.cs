/*
 * Indexes the save file's LEVEL elements by their id, keeping both the element and a GameLevelInfo
 * parsed from it, so a level edited in memory can be written back into its own element.
 * InitWorldGameLevel must run before any lookup; each call clears and refills both tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// The levels of the save file by id; SaveLevelInformation writes one back and saves the file.
/// </summary>
public class WorldGameLevelManager {
	
	static private Dictionary<string, XmlElement>    m_dLevelElements = new Dictionary<string, XmlElement>();
	static private Dictionary<string, GameLevelInfo> m_dLevels = new Dictionary<string, GameLevelInfo>();
	
	static public void InitWorldGameLevel() {
		m_dLevelElements.Clear();
		m_dLevels.Clear();
		foreach(XmlElement lLevelElement in GameDataRepository.GetXMLLevelList("LEVEL")) {
			// If two elements share an id, the later one replaces the earlier one in both tables.
			m_dLevelElements[lLevelElement.GetAttribute("id")] = lLevelElement;
			m_dLevels[lLevelElement.GetAttribute("id")] = new GameLevelInfo(lLevelElement);
		}
	}
	
	static public GameLevelInfo GetGameLevelInfo(string iLevelID) {
		GameLevelInfo lLevel;
		// An unknown id leaves lLevel at its default, so the result is null.
		m_dLevels.TryGetValue(iLevelID, out lLevel);
		return lLevel;
	}
	
	static public void SaveLevelInformation(GameLevelInfo iLevel) {
		// Throws for a level whose id isn't in the table. TotEnemies and IsNewRecord are not
		// written back.
		XmlElement lLevelElement = m_dLevelElements[iLevel.LevelID];
		lLevelElement.SetAttribute("Unlocked", iLevel.Unlocked ? "1" : "0");
		lLevelElement.SetAttribute("StealthThropy", iLevel.StealthThropy ? "1" : "0");
		lLevelElement.SetAttribute("RupeeTaken", iLevel.NumberOfRupeeTaken.ToString());
		lLevelElement.SetAttribute("EnemiesKilled", iLevel.NumberOfEnemiesKilled.ToString());
		lLevelElement.SetAttribute("MyTime", iLevel.MyBestTimeInMilliseconds.ToString(CultureInfo.InvariantCulture));
		GameDataRepository.SaveDataFile();
	}
}

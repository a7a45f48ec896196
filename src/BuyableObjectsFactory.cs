/*
 * Loads the shop's power-ups and the three equipped slot names from the save data, and writes the
 * slots back before saving the file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The shop's power-ups and the three equipped power-up slots of the save file.
/// </summary>
public class BuyableObjectsFactory {
	
	static private List<BuyableObject> m_lBuyableObjects = new List<BuyableObject>();
	/// <summary>
	/// Slot i holds attribute "Slot" + (i + 1). If there are several slot elements, the last one
	/// read wins, and saving writes the same three values into each of them.
	/// </summary>
	static private string[] m_aPowerUpSlots = new string[3];
	
	static public void InitBuyableObject() {
		// Clearing first means that calling init again rebuilds the list instead of adding
		// duplicates.
		m_lBuyableObjects.Clear();
		foreach(XmlElement lPowerUpElement in GameDataRepository.GetXMLPowerUpList()) {
			m_lBuyableObjects.Add(new PowerUpBuyableObject(lPowerUpElement));
		}
		foreach(XmlElement lSlotsElement in GameDataRepository.GetXMLPowerUpEquiped()) {
			for(int i = 0; i < m_aPowerUpSlots.Length; i++) {
				m_aPowerUpSlots[i] = lSlotsElement.GetAttribute("Slot" + (i + 1));
			}
		}
	}
	
	static public void SavePowerUpSlotOnFile() {
		foreach(XmlElement lSlotsElement in GameDataRepository.GetXMLPowerUpEquiped()) {
			for(int i = 0; i < m_aPowerUpSlots.Length; i++) {
				lSlotsElement.SetAttribute("Slot" + (i + 1), m_aPowerUpSlots[i]);
			}
		}
		GameDataRepository.SaveDataFile();
	}
}

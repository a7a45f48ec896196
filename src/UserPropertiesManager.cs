using UnityEngine;
using System.Xml;

/// <summary>
/// The player's coins, read from and written to the USERINFORMATION element of the save file.
/// </summary>
public class UserPropertiesManager {
	
	static private int m_iCoins = 0;
	
	static public void InitUserPropertiesManager() {
		foreach(XmlElement lUserInfo in GameDataRepository.GetXMLNodeList("USERINFORMATION")) {
			m_iCoins = int.Parse(lUserInfo.GetAttribute("Coins"));
		}
	}
	
	static public int Coins {
		get {return m_iCoins;}
	}
	
	static public void AddCoins(int iCoins) {
		m_iCoins += iCoins;
	}
	
	static public void SaveUserPropertiesOnFile() {
		foreach(XmlElement lUserInfo in GameDataRepository.GetXMLNodeList("USERINFORMATION")) {
			lUserInfo.SetAttribute("Coins", m_iCoins.ToString());
		}
		GameDataRepository.SaveDataFile();
	}
}

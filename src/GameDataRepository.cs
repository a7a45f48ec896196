using System;
using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Static holder of the one save document. Every getter reads m_xmlDoc, so LoadDataInformation must
/// run first or the lists come back empty.
/// </summary>
public class GameDataRepository {
	
	private static TextAsset m_XMLFile;
	private static string m_sPathForSave;
	
	
	private static XmlDocument m_xmlDoc=new XmlDocument();
	
	private static bool m_bAlreadyLoaded=false;
	
	private static string m_sFileName=Application.persistentDataPath+ "/data.xml";

	
	/**
	 * This method loads data from the XML file.
	 */
	public static int LoadDataInformation()
	{
		// Return codes: 0 loaded, 1 file was corrupt, deleted and rebuilt, 2 file could not be
		// created, 5 already called.
		if(!m_bAlreadyLoaded)
		{
				// The flag is set before any file work, so any later call returns 5 whatever this
				// one returned.
				m_bAlreadyLoaded=true;
				if(File.Exists(m_sFileName))
				{
					try
					{
						m_xmlDoc.Load (m_sFileName);
						return 0;	//File exist, and load correctly.
					}
					catch(XmlException)
					{ // the xml file is not valid!
						// The file is removed, what Load read before the fault is dropped, and the
						// default tree is built and saved again, as on a first run.
						System.IO.File.Delete(m_sFileName);
						m_xmlDoc.RemoveAll();
						CreateFirstXMLIstance();
						return 1; // The .xml file is corrupted, it has been deleted and rebuilt
					}
				}
				else
				{
					// Builds the default tree in m_xmlDoc and saves it; the reload below then
					// reads that same tree back from disk.
					CreateFirstXMLIstance();
					if(File.Exists(m_sFileName))
					{
						try
						{
							m_xmlDoc.Load (m_sFileName);
							return 0;	//File exist, and load correctly.
						}
						catch(XmlException)
						{ // the xml file is not valid!
							System.IO.File.Delete(m_sFileName);
							return 1; // The .xml file is corrupted, it has been deleted
						}
					}
					return 2;	//The file could not be created.
				}

		}
		else
		{
			return 5;	//File LOADED before!
		}
	}
	
	
	
	/**
	 * This method returns the list of the specified object.
	 */
	public static XmlNodeList GetXMLLevelList(string iWorld)
	{
		// Searches the whole document at any depth, with case-sensitive tag names. A name that
		// matches nothing gives an empty list, not null.
		return m_xmlDoc.GetElementsByTagName(iWorld);
	}
	
	
	
	public static XmlNodeList GetXMLPowerUpList()
	{
		return m_xmlDoc.GetElementsByTagName("POWERUP");
	}
	
	public static XmlNodeList GetXMLPowerUpEquiped()
	{
		return m_xmlDoc.GetElementsByTagName("POWERUP_EQUIPED");
	}
	
	public static XmlNodeList GetXMLNodeList(string iNodeID)
	{
		return m_xmlDoc.GetElementsByTagName(iNodeID);
	}
	
	/**
	 * This method saves the player's data information in a
	 * a file that is located on the device 
	 **/
	public static void SaveDataFile()
	{
		// Writes the whole document over the file. Changes made to nodes from the lists above only
		// reach disk through this call.
		m_xmlDoc.Save(m_sFileName);
	}
	
	private static void CreateFirstXMLIstance()
	{
		// 1. We create the empty file!
		if (File.Exists(m_sFileName)) 
		{
			System.IO.File.Delete(m_sFileName);
		}
		// Creates a zero-length file. Close releases the handle so the Save calls below can open
		// the same path.
		System.IO.File.CreateText(m_sFileName).Close();
		
		// 2. We create the first XML instance of the Levels!
		// An XmlDocument takes only one root element, so a second call on the same document would
		// throw here.
		XmlElement iRootTag=(XmlElement)m_xmlDoc.AppendChild(m_xmlDoc.CreateElement("COWARDKNIGHT"));
		
	
		// Now we create the UserInformation tag!
		XmlElement iUserInfoTag=(XmlElement)iRootTag.AppendChild(m_xmlDoc.CreateElement("USERINFORMATION"));
		iUserInfoTag.SetAttribute("Coins","0");
		
		// Now we create the Level tags!
		XmlElement iLevelInfoElements=(XmlElement)iRootTag.AppendChild(m_xmlDoc.CreateElement("LEVELINFORMATION"));
		// Arguments are id, world, total enemies, cost and unlocked. The five "_lt" levels start
		// unlocked at cost 0; the rest start locked at costs 30 to 125.
		AddLevelNewXML(iLevelInfoElements, "level_w1_lt1", "CK_WORLD_SECRETS", "1", "0","1");
		AddLevelNewXML(iLevelInfoElements, "level_w1_lt2", "CK_WORLD_SECRETS", "1", "0", "1");
		AddLevelNewXML(iLevelInfoElements, "level_w1_lt3", "CK_WORLD_SECRETS", "3", "0", "1");
		AddLevelNewXML(iLevelInfoElements, "level_w1_lt4", "CK_WORLD_SECRETS", "2", "0","1");
		AddLevelNewXML(iLevelInfoElements, "level_w1_lt5", "CK_WORLD_SECRETS", "1", "0", "1");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l1", "CK_WORLD_SECRETS", "1", "30", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l1-2", "CK_WORLD_SECRETS", "1", "30", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l2", "CK_WORLD_SECRETS", "3", "30", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l3", "CK_WORLD_SECRETS", "2", "50", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l4", "CK_WORLD_SECRETS", "1", "50", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l5", "CK_WORLD_SECRETS", "2", "50", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l6", "CK_WORLD_SECRETS", "2", "50", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l7", "CK_WORLD_SECRETS", "1", "50", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l8", "CK_WORLD_SECRETS", "3", "100", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l10", "CK_WORLD_SECRETS", "4", "100", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l11", "CK_WORLD_SECRETS", "3", "100", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l12", "CK_WORLD_SECRETS", "2", "100", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l13", "CK_WORLD_SECRETS", "2", "125", "0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l14", "CK_WORLD_SECRETS", "1", "125","0");
		AddLevelNewXML(iLevelInfoElements, "level_w1_l15", "CK_WORLD_SECRETS", "2", "125","0");

		// Now we create the POWERUP tags!
		XmlElement iPowerUpEquipedElements=(XmlElement)iRootTag.AppendChild(m_xmlDoc.CreateElement("POWERUP_EQUIPED"));
		// All three slots start at "0", which matches none of the shop ids (1 to 4) below.
		iPowerUpEquipedElements.SetAttribute("Slot1","0");
		iPowerUpEquipedElements.SetAttribute("Slot2","0");
		iPowerUpEquipedElements.SetAttribute("Slot3","0");
		
		XmlElement iPowerupElements=(XmlElement)iRootTag.AppendChild(m_xmlDoc.CreateElement("POWERUP_SHOP"));
		XmlElement iPowerUpEle=(XmlElement)iPowerupElements.AppendChild(m_xmlDoc.CreateElement("POWERUP"));
		iPowerUpEle.SetAttribute("id", "1");
		iPowerUpEle.SetAttribute("Type", "OT_POWERUP_USABLE");
		iPowerUpEle.SetAttribute("TypeID", "PPU_SPEEDUP");
		iPowerUpEle.SetAttribute("Name", "Speed +1");
		iPowerUpEle.SetAttribute("Description", "Increase your speed by 10% for 5 seconds!");
		iPowerUpEle.SetAttribute("Cost", "10");
		iPowerUpEle.SetAttribute("Unlocked", "0");
		iPowerUpEle.SetAttribute("SpriteName", "powerup_speed_1");
		iPowerUpEle.SetAttribute("Duration", "5"); 
		iPowerUpEle.SetAttribute("Power", "10");
		
		XmlElement iPowerUpEle2=(XmlElement)iPowerupElements.AppendChild(m_xmlDoc.CreateElement("POWERUP"));
		iPowerUpEle2.SetAttribute("id", "2");
		iPowerUpEle2.SetAttribute("Type", "OT_POWERUP_USABLE");
		iPowerUpEle2.SetAttribute("TypeID", "PPU_SPEEDUP");
		iPowerUpEle2.SetAttribute("Name", "Speed +2");
		iPowerUpEle2.SetAttribute("Description", "Increase your speed by 20% for 5 seconds!");
		iPowerUpEle2.SetAttribute("Cost", "20");
		iPowerUpEle2.SetAttribute("Unlocked", "0");
		iPowerUpEle2.SetAttribute("SpriteName", "powerup_speed_2");
		iPowerUpEle2.SetAttribute("Duration", "5"); 
		iPowerUpEle2.SetAttribute("Power", "20");
		
		XmlElement iPowerUpEle3=(XmlElement)iPowerupElements.AppendChild(m_xmlDoc.CreateElement("POWERUP"));
		iPowerUpEle3.SetAttribute("id", "3");
		iPowerUpEle3.SetAttribute("Type", "OT_POWERUP_USABLE");
		iPowerUpEle3.SetAttribute("TypeID", "PPU_SILENCE");
		iPowerUpEle3.SetAttribute("Name", "Silence +1");
		iPowerUpEle3.SetAttribute("Description", "Decrease your noise by 10% for 5 seconds!");
		iPowerUpEle3.SetAttribute("Cost", "10");
		iPowerUpEle3.SetAttribute("Unlocked", "0");
		iPowerUpEle3.SetAttribute("SpriteName", "powerup_silence_1");
		// Entries 3 and 4 carry no Power attribute, so readers must cope with it being absent.
		iPowerUpEle3.SetAttribute("Duration", "5");
		
		XmlElement iPowerUpEle4=(XmlElement)iPowerupElements.AppendChild(m_xmlDoc.CreateElement("POWERUP"));
		iPowerUpEle4.SetAttribute("id", "4");
		iPowerUpEle4.SetAttribute("Type", "OT_POWERUP_USABLE");
		iPowerUpEle4.SetAttribute("TypeID", "PPU_INVISIBILITY");
		iPowerUpEle4.SetAttribute("Name", "Invisibility");
		iPowerUpEle4.SetAttribute("Description", "Invisibility for 5 seconds!");
		iPowerUpEle4.SetAttribute("Cost", "100");
		iPowerUpEle4.SetAttribute("Unlocked", "0");
		iPowerUpEle4.SetAttribute("SpriteName", "powerup_invisibility_1");
		iPowerUpEle4.SetAttribute("Duration", "5");
		
		// This Save writes the finished tree over the empty file.
		m_xmlDoc.Save(m_sFileName);

	}

	/// <summary>
	/// Every value is stored as a string. Counters start at "0", TotRupee is always "3", and MyTime
	/// starts at 999999.0.
	/// </summary>
	private static void AddLevelNewXML(XmlElement iLevelElemTag, string iID, string iWorldID, string iTotEnemies, string iCost, string iUnlocked)
	{
		// Add the XML Level tags!
		XmlElement iLevel_ElemTmp=(XmlElement)iLevelElemTag.AppendChild(m_xmlDoc.CreateElement("LEVEL"));
		iLevel_ElemTmp.SetAttribute("id",iID);
		iLevel_ElemTmp.SetAttribute("World",iWorldID);
		iLevel_ElemTmp.SetAttribute("EnemiesKilled","0");
		iLevel_ElemTmp.SetAttribute("TotEnemies",iTotEnemies);
		iLevel_ElemTmp.SetAttribute("RupeeTaken","0");
		iLevel_ElemTmp.SetAttribute("TotRupee","3");
		iLevel_ElemTmp.SetAttribute("StealthThropy","0");
		iLevel_ElemTmp.SetAttribute("MyTime","999999.0");
		iLevel_ElemTmp.SetAttribute("Cost",iCost);
		iLevel_ElemTmp.SetAttribute("Unlocked",iUnlocked);
	}
}

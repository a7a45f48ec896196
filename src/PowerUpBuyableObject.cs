using UnityEngine;
using System;
using System.Xml;

/// <summary>
/// A power-up of the shop, filled from its POWERUP element of the save file.
/// </summary>
public class PowerUpBuyableObject : BuyableObject
{
	public PowerUpBuyableObject(XmlElement iPowerUpElement)
	{
		m_iObjectID = int.Parse(iPowerUpElement.GetAttribute("id"));
		m_enObjectType = (OBJECTTYPE)Enum.Parse(typeof(OBJECTTYPE), iPowerUpElement.GetAttribute("Type"));
		m_sName = iPowerUpElement.GetAttribute("Name");
		m_sDescription = iPowerUpElement.GetAttribute("Description");
		m_iCost = int.Parse(iPowerUpElement.GetAttribute("Cost"));
		m_sSpriteNameIcon = iPowerUpElement.GetAttribute("SpriteName");
		m_bUnLocked = iPowerUpElement.GetAttribute("Unlocked") == "1";
	}
}

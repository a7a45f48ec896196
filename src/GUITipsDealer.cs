/*
 * Returns one fixed tips texture from Resources for any level, keeping it in a static field, and
 * reports that every level has tips.
 */
using UnityEngine;

public class GUITipsDealer
{
    public static Texture2D m_tTips;
	
	public GUITipsDealer()
	{
	}
	
	static public Texture2D	getTips(string iLevel)
	{
		m_tTips = (Texture2D)Resources.Load("Visual Resources/GUI/Tips/tips");
		return m_tTips;
	}
	
	static public bool hasTips(string iLevel)
	{
		return true;
	}
}

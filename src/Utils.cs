/*
 * Static helpers: grid indices from a world position, a logging hook and a time formatter.
 */
using UnityEngine;
using System;

public class Utils {
	
	static public Vector2 GetMatrixCoordinates(Vector3 iPos)
	{
		// Casting truncates toward zero, so (2.7, 0, -0.5) maps to (2, 0).
		int x = (int)iPos.x;
		int y = (int)iPos.z;
		return new Vector2(x,y);
	}
	
	/// <summary>
	/// The body is empty, so every Utils.Log call, AStar's included, outputs nothing.
	/// </summary>
	static public void Log(string iMessage)
	{
	}
	
	static public string transformTime(float time){
			int min = (int)time / 60;
			int second = (int)time % 60;
			string mili;
			string[] split;
				
			// 75.5 gives "01'15\"50"; decimals are cut to two digits, not rounded, and ToString
			// follows the current culture, so a comma decimal mark yields "00".
			if(time.ToString().Contains(".")){
				split = time.ToString().Split('.');
				mili = split[1].Length >= 2 ? split[1].Substring(0,2) : split[1].PadRight(2,'0');
			}
			else
				mili = "00";
			
			string minS, secS;
			if(min < 10)
				minS = "0"+min.ToString();
			else
				minS = min.ToString();
			if(second < 10)
				secS = "0"+second.ToString();
			else
				secS = second.ToString();
		
			return minS+"'"+secS+"\""+mili;
		}
	
}

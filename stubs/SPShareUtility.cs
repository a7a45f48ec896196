// Stand-in for the Android share plug-in: a plain local version that keeps what was last shared.
using UnityEngine;

static public class SPShareUtility
{
	static public string LastSharedText;
	static public Texture2D LastSharedTexture;

	static public void TwitterShare(string iText, Texture2D iTexture)
	{
		LastSharedText = iText;
		LastSharedTexture = iTexture;
	}
}

using UnityEngine;

/// <summary>
/// this is used getting the profile image
/// </summary>
public enum FacebookProfileImageSize
{
	/// <summary>
	/// Names are lower case, so ToString yields exactly these lower-case words.
	/// </summary>
	large,normal,small,square
}

using UnityEngine;

public enum GPGameRequestType
{
	/// <summary>
	/// Starts at 1, so the default value 0 matches no request type.
	/// </summary>
	TYPE_GIFT = 1,	/** Request for gifts */
	TYPE_WISH = 2	/** Request for wishs */
}

using UnityEngine;

/// <summary>
/// Android months are zero indexed
/// </summary>
public enum AndroidMonth
{
	/// <summary>
	/// Zero-based: JANUARY is 0 and DECEMBER is 11. Add 1 for a calendar month number.
	/// </summary>
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}

/*
 * Leaderboard time spans with explicit values 0, 1 and 2.
 */
using UnityEngine;


public enum GPBoardTimeSpan
{
    TODAY = 0,
    WEEK = 1,
	ALL_TIME = 2
}

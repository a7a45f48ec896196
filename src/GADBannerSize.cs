/*
 * Banner size choices, numbered from 1 rather than from 0.
 */
using UnityEngine;

	public enum GADBannerSize {
		BANNER=1,
		SMART_BANNER,
		FULL_BANNER,
		LEADERBOARD,
		MEDIUM_RECTANGLE,
	};

using UnityEngine;

/// <summary>
/// The coins a run earns: each result of the run adds its own amount.
/// </summary>
public class CoinsCalculatorManager {
	
	private const int COINS_LEVELCOMPLETED  = 10;
	private const int COINS_FORRUPEE        = 5;
	private const int COINS_NEWRECORD       = 10;
	private const int COINS_FORENEMYKILLED  = 3;
	private const int COINS_STEALTHTHROPY   = 15;
	
	static public int GetCoinsTaken(bool iLevelCompleted, int iRupeesTaken, bool iNewRecord, int iEnemiesKilled, bool iStealthThropy) {
		int iCoins = iRupeesTaken * COINS_FORRUPEE + iEnemiesKilled * COINS_FORENEMYKILLED;
		if(iLevelCompleted) {
			iCoins += COINS_LEVELCOMPLETED;
		}
		if(iNewRecord) {
			iCoins += COINS_NEWRECORD;
		}
		if(iStealthThropy) {
			iCoins += COINS_STEALTHTHROPY;
		}
		return iCoins;
	}
}

/*
 * Holds the game's constant strings: the store page opened by the rate button, the preference keys
 * for saved records and tutorial state, and the ad, Chartboost, leaderboard and achievement
 * identifiers.
 */
using UnityEngine;

public class GameSettings : ScriptableObject
{
	public const string StoreURL = "market://details?id=com.velsanor.darumadash";

	// PlayerPrefs keys
	public const string BestScoreKey = "BestScore";
	/// <summary>
	/// These keys and BestScoreKey above are read and written through ObscuredPrefs by the game
	/// scene and the tutorial, so changing a value leaves data saved under the old one unread.
	/// </summary>
	public const string BestNoMissScoreKey = "BestNoMissScore";
	public const string TutorialCompletedKey = "TutorialCompleted";
	public const string GameCenterLogInKey = "GameCenterLogIn";
	public const string GameCenterAuthenticatedKey = "GameCenterAuthenticated";

    // Admob AdUnitId
	public const string AdmobBannerID = "YOUR_ADMOB_BANNER_ID";
	public const string AdmobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

	// ChartBoost location and signature
    public const string ChartBoostDefaultLocation = "Default";
    public const string ChartBoostAppID = "YOUR_CHARTBOOST_APP_ID";
	public const string ChartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

	// Achievements Id
	public const string Leaderboard1ID = "YOUR_LEADERBOARD_1_ID";
	public const string Achievement1ID = "YOUR_ACHIEVEMENT_1_ID";
	public const string Achievement2ID = "YOUR_ACHIEVEMENT_2_ID";
	public const string Achievement3ID = "YOUR_ACHIEVEMENT_3_ID";
	public const string Achievement4ID = "YOUR_ACHIEVEMENT_4_ID";
	public const string Achievement5ID = "YOUR_ACHIEVEMENT_5_ID";
	public const string Achievement6ID = "YOUR_ACHIEVEMENT_6_ID";
}

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Game Center sign-in, its UIs, and the classic mode's leaderboard and achievements.
/// </summary>
public class AchievementController : MSSingleton<AchievementController>
{
	public void LoginGameCenter()
	{
		Social.localUser.Authenticate(success => { });
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Reports the stored best score, and completes each achievement whose score is reached: 1-3 by
	/// the best score, 4-6 by the best score of a round without a miss.
	/// </summary>
	public void HandleClassicAchievements()
	{
		int best = ObscuredPrefs.GetInt(GameSettings.BestScoreKey, 0);
		int bestNoMiss = ObscuredPrefs.GetInt(GameSettings.BestNoMissScoreKey, 0);

		Social.ReportScore(best, GameSettings.Leaderboard1ID, success => { });

		CompleteAchievement(GameSettings.Achievement1ID, best >= 50);
		CompleteAchievement(GameSettings.Achievement2ID, best >= 100);
		CompleteAchievement(GameSettings.Achievement3ID, best >= 150);
		CompleteAchievement(GameSettings.Achievement4ID, bestNoMiss >= 50);
		CompleteAchievement(GameSettings.Achievement5ID, bestNoMiss >= 100);
		CompleteAchievement(GameSettings.Achievement6ID, bestNoMiss >= 150);
	}

	private void CompleteAchievement(string achievementID, bool reached)
	{
		if (reached)
		{
			Social.ReportProgress(achievementID, 100.0, success => { });
		}
	}
}

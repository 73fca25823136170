/*
 * Shows a finished round's best, score, misses and hit rate when entered, then shows an
 * interstitial and checks achievements; its buttons return to the menu or reload the game scene.
 */
using UnityEngine;

public class UIGameOver : MSBehaviour
{
	public UILabel bestLabel;
	public UILabel scoreLabel;
	public UILabel missLabel;
	public UILabel hitLabel;

	[HideInInspector]
	public int best = 0;
	[HideInInspector] 
	public int score = 0;
	[HideInInspector] 
	public int miss = 0;

	protected override void OnEnter()
	{
		base.OnEnter();

		bestLabel.text = best.ToString();
		scoreLabel.text = score.ToString();
		missLabel.text = miss.ToString();
		// The hit rate rounds up: 30 hits and 10 misses give 75, and an empty round gives 0
		// without dividing by zero.
		hitLabel.text = string.Format("{0}", Mathf.CeilToInt((score == 0 && miss == 0) ? 0 : 100f * score / (score + miss)));

		// Interstitial ads
		MSSingleton<AdsController>.instance.ShowInterstitial();

		// Achievements
		MSSingleton<AchievementController>.instance.HandleClassicAchievements();
	}

	public void OnQuitButtonClicked()
	{
		MSSingleton<SceneManager>.instance.LoadStartScene();
	}

	public void OnReplayButtonClicked()
	{
		MSSingleton<SceneManager>.instance.LoadGameScene();
	}
}

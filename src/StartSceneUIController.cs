/*
 * Drives the start menu's buttons: leaderboards and achievements, the sound toggles, game start,
 * store rating and more apps. Each toggle is on when its sound is muted. Setup therefore sets a
 * toggle from a zero volume, and a click switches that volume between 0 and 1.
 */
using UnityEngine;

public class StartSceneUIController : MSUIController
{
	public UIToggle musicToggle;
	public UIToggle effectToggle;

	protected override void Setup()
	{
		base.Setup();

		musicToggle.value = MSSingleton<SoundController>.instance.musicVolume == 0;
		effectToggle.value = MSSingleton<SoundController>.instance.effectVolume == 0;
	}

	public void OnLeaderboardButtonClicked()
	{
		MSSingleton<AchievementController>.instance.ShowLeaderboardUI();
	}

	public void OnAchievementsButtonClicked()
	{
		MSSingleton<AchievementController>.instance.ShowAchievementsUI();
	}

	public void OnEffectToggleClicked()
	{
		MSSingleton<SoundController>.instance.effectVolume = effectToggle.value ? 0 : 1;
	}

	public void OnMusicToggleClicked()
	{
		MSSingleton<SoundController>.instance.musicVolume = musicToggle.value ? 0 : 1;

		// Re-enabling music starts the menu track, because muting stopped it.
		if (!musicToggle.value)
		{
			MSSingleton<SoundController>.instance.PlayMusic("music");
		}
	}

	public void OnClassicButtonClicked()
	{
		MSSingleton<SceneManager>.instance.LoadGameScene();
	}

	public void OnDashButtonClicked()
	{
	}

	public void OnRateUsClicked()
	{
		Application.OpenURL(GameSettings.StoreURL);
	}

	public void OnMoreAppsButtonClicked()
	{
		MSSingleton<AdsController>.instance.ShowMoreApps();
	}
}

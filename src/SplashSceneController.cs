/*
 * Caps the frame rate at 60 on Awake, starts the Game Center login in Setup, then loads the start
 * scene on entry.
 */
using UnityEngine;

public class SplashSceneController : MSSceneController
{
	protected override void Reset()
	{
		base.Reset();

		Application.targetFrameRate = 60;
	}

	protected override void Setup()
	{
		base.Setup();

		MSSingleton<AchievementController>.instance.LoginGameCenter();
	}

	protected override void OnEnter()
	{
		base.OnEnter();

		MSSingleton<SceneManager>.instance.LoadStartScene();
	}
}

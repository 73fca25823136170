/*
 * Returns to the start scene on back, and ignores Escape whenever Chartboost's onBackPressed
 * returns true.
 */
using UnityEngine;

public class GameSceneUIController : MSUIController
{
	protected override void QuitScene()
	{
		MSSingleton<SceneManager>.instance.LoadStartScene();
	}

	protected override bool ShouldBack()
	{
		return Input.GetKeyUp(KeyCode.Escape) && !Chartboost.CBBinding.onBackPressed();
	}
}

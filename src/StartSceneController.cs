/*
 * Starts the menu music on entry; a track that is already playing continues uninterrupted.
 */
using UnityEngine;

public class StartSceneController : MSSceneController
{
	protected override void OnEnter()
	{
		base.OnEnter();

		MSSingleton<SoundController>.instance.PlayMusic("music");
	}
}

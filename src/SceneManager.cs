/*
 * Singleton that loads the start and game scenes synchronously, since neither call passes a
 * minimum load time.
 */
using UnityEngine;

public class SceneManager : MSSceneManager<SceneManager>
{
	public void LoadStartScene()
	{
		LoadScene("StartScene");
	}

	public void LoadGameScene()
	{
		LoadScene("GameScene");
	}
}

/*
 * Loads scenes from a persistent singleton and ignores new requests while an asynchronous load is
 * still running. With a positive minLoadTime it first shows the loading scene, then loads the
 * target asynchronously and holds its activation for that many seconds. Otherwise it loads the
 * target synchronously.
 */
using UnityEngine;
using System.Collections;

public abstract class MSSceneManager<T> : MSSingleton<T> where T : MSBehaviour
{
	private AsyncOperation _operation;

	protected void LoadScene(string sceneName)
	{
		LoadScene(sceneName, 0f);
	}

	protected void LoadScene(string sceneName, float minLoadTime)
	{
		if (_operation == null || _operation.isDone)
		{
			StopCoroutine("LoadSceneCoroutine");
			StartCoroutine(LoadSceneCoroutine(sceneName, minLoadTime));
		}
	}

	private IEnumerator LoadSceneCoroutine(string sceneName, float minLoadTime)
	{
		if (minLoadTime > 0)
		{
			Application.LoadLevel("LoadingScene");
			yield return 0;
		}

		if (minLoadTime > 0)
		{
			_operation = Application.LoadLevelAsync(sceneName);
			_operation.allowSceneActivation = false;
			yield return new WaitForSeconds(minLoadTime);
			_operation.allowSceneActivation = true;
		}
		else
		{
			Application.LoadLevel(sceneName);
		}
	}
}

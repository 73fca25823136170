using UnityEngine;

/// <summary>
/// Reaches the controllers of the loaded scene.
/// </summary>
public class GameController : MSSingleton<GameController>
{
	public MSUIController uiController
	{
		get
		{
			return FindObjectOfType(typeof(MSUIController)) as MSUIController;
		}
	}

	public T GetSceneController<T>() where T : MSSceneController
	{
		return FindObjectOfType(typeof(T)) as T;
	}
}

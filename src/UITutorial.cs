/*
 * Steps through the tutorial on screen taps: each tap reveals the first hidden page, and once both
 * show, the next tap saves completion, starts the game countdown and hides the tutorial.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UITutorial : MSBehaviour
{
	public GameObject tutorial1;
	public GameObject tutorial2;

	public void OnScreenClicked()
	{
		if (!tutorial1.activeInHierarchy)
		{
			tutorial1.SetActive(true);
		}
		else if (!tutorial2.activeInHierarchy)
		{
			tutorial2.SetActive(true);
		}
		else
		{
			ObscuredPrefs.SetBool(GameSettings.TutorialCompletedKey, true);
			ObscuredPrefs.Save();
			MSSingleton<GameController>.instance.GetSceneController<GameSceneController>().CountDown();
			gameObject.SetActive(false);
		}
	}
}

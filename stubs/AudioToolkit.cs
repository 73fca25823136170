// Stand-in for the Audio Toolkit plug-in: keeps the current music and logs each call; there is no
// sound device here.
using UnityEngine;

public class AudioObject
{
	public string audioID;
}

public static class AudioController
{
	private static AudioObject _music;

	public static void PlayMusic(string audioID)
	{
		_music = new AudioObject { audioID = audioID };
		Debug.Log("AudioController.PlayMusic " + audioID);
	}

	public static void StopMusic()
	{
		_music = null;
		Debug.Log("AudioController.StopMusic");
	}

	public static void PauseMusic(float fadeOut)
	{
		Debug.Log("AudioController.PauseMusic");
	}

	public static void UnpauseMusic(float fadeIn)
	{
		Debug.Log("AudioController.UnpauseMusic");
	}

	public static AudioObject GetCurrentMusic()
	{
		return _music;
	}

	public static void Play(string audioID)
	{
		Debug.Log("AudioController.Play " + audioID);
	}

	public static void Stop(string audioID)
	{
		Debug.Log("AudioController.Stop " + audioID);
	}

	/// <summary>
	/// Only logs here and keeps no volume, while the Audio Toolkit sets the category's volume.
	/// </summary>
	public static void SetCategoryVolume(string category, float volume)
	{
		Debug.Log("AudioController.SetCategoryVolume " + category + " " + volume);
	}
}

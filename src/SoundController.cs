/*
 * Persistent singleton holding the music and effect volumes. Each setter clamps its value to 0–1,
 * applies it to its AudioController category and saves it to PlayerPrefs. Setup restores both
 * volumes, defaulting to 1. Play, stop, pause and resume requests are dropped while the matching
 * volume is 0.
 */
using UnityEngine;

public class SoundController : MSSingleton<SoundController>
{
	private const string PrefsMusicsVolume = "MusicsVolume";
	private const string PrefsEffectsVolume = "EffectsVolume";

	private const string CategoryMusics = "Musics";
	private const string CategoryEffects = "Effects";

	private float _musicVolume;
	private float _effectVolume;

	public float musicVolume
	{
		get
		{
			return _musicVolume;
		}
		set
		{
			_musicVolume = Mathf.Clamp01(value);
			
			// A volume of 0 stops the current music as well as silencing the category, and
			// PlayMusic then refuses new tracks until the volume rises.
			if (_musicVolume == 0)
			{
				AudioController.StopMusic();
			}
			
			AudioController.SetCategoryVolume(CategoryMusics, _musicVolume);
			
			PlayerPrefs.SetFloat(PrefsMusicsVolume, _musicVolume);
			PlayerPrefs.Save();
		}
	}

	public float effectVolume
	{
		get
		{
			return _effectVolume;
		}
		set
		{
			_effectVolume = Mathf.Clamp01(value);
			
			AudioController.SetCategoryVolume(CategoryEffects, _effectVolume);
			// NGUI's own UI sounds follow the effect volume too.
			NGUITools.soundVolume = _effectVolume;
			
			PlayerPrefs.SetFloat(PrefsEffectsVolume, _effectVolume);
			PlayerPrefs.Save();
		}
	}

	protected override void Setup()
	{
		musicVolume = PlayerPrefs.GetFloat(PrefsMusicsVolume, 1f);
		effectVolume = PlayerPrefs.GetFloat(PrefsEffectsVolume, 1f);
	}
	
	public void PlayEffect(string effect)
	{
		if (effectVolume > 0 && !string.IsNullOrEmpty(effect))
		{
			AudioController.Play(effect);
		}
	}

	public void StopEffect(string effect)
	{
		if (effectVolume > 0 && !string.IsNullOrEmpty(effect))
		{
			AudioController.Stop(effect);
		}
	}

	public void PlayMusic(string music)
	{
		if (musicVolume > 0 && !string.IsNullOrEmpty(music))
		{
			AudioObject audio = AudioController.GetCurrentMusic();

			// A request for the track already playing is ignored, so re-entering a scene does not
			// restart its music.
			if (audio == null || audio.audioID.CompareTo(music) != 0)
			{
				AudioController.PlayMusic(music);
			}
		}
	}
	
	public void StopMusic()
	{
		if (musicVolume > 0)
		{
			AudioController.StopMusic();
		}
	}
	
	public void PauseMusic()
	{
		if (musicVolume > 0)
		{
			AudioController.PauseMusic(0f);
		}
	}

	public void ResumeMusic()
	{
		if (musicVolume > 0)
		{
			AudioController.UnpauseMusic(0f);
		}
	}
}

// Stand-in for the Anti-Cheat Toolkit's obscured types: plain values, no obfuscation.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private int _value;

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt { _value = value };
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value._value;
		}

		public static ObscuredInt operator ++(ObscuredInt value)
		{
			return value._value + 1;
		}
	}

	/// <summary>
	/// Values go to PlayerPrefs as plain numbers here, while the Anti-Cheat Toolkit stores them
	/// encrypted.
	/// </summary>
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}

using System;
using System.IO;
using UnityEngine;

public class MSUtil
{
	#region General
	
	public static void Log(object message)
	{
	}

	#endregion
	#region Math

	public static bool IsActive(GameObject go)
	{
		// The implicit bool test of a UnityEngine.Object is false for null or destroyed objects,
		// so those report inactive.
		return go && go.activeInHierarchy;
	}

	/// <summary>
	/// Random between [min, max], including min and max
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		NGUITools.RandomRange(0, 1);

		if (min == max)
		{
			return min;
		}

		// Unity's integer Random.Range excludes max, hence max + 1: RandomRange(0, 1) calls
		// Random.Range(0, 2) and yields 0 or 1.
		return UnityEngine.Random.Range(min, max + 1);
	}
	#endregion
	#region Device
	
	public static bool IsTablet()
	{
		bool tablet = false;

		// Other platforms always return false.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass unityPlayerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (new AndroidJavaClass("android.util.DisplayMetrics"))
				{
					using (AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics"))
					{
						using (AndroidJavaObject activity = unityPlayerCls.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							using (AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
							{
								using (AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
								{
									// Get the display metrics (http://developer.android.com/reference/android/util/DisplayMetrics.html)
									defaultDisplay.Call("getMetrics", metrics);

									// get metrics value
									int height = metrics.Get<int>("heightPixels");
									int width = metrics.Get<int>("widthPixels");
									float xdpi = metrics.Get<float>("xdpi");
									float ydpi = metrics.Get<float>("ydpi");

									// calculate the actual screen diagonal size in inches
									float widthInInches = width / xdpi;
									float heightInInches = height / ydpi;
									// Worked case: 1200 by 1920 pixels at 213 dpi gives about 5.63
									// and 9.01 inches, a 10.6 inch diagonal, which counts as a
									// tablet.
									float sizeInInches = Mathf.Sqrt(widthInInches * widthInInches + heightInInches * heightInInches);
									
									// Tablet will have at least 7 inches or more
									if (sizeInInches >= 7)
									{
										tablet = true;
									}
								}
							}
						}
					}
				}
			}
		}

		return tablet;
	}
	
	#endregion
	#region Parse
	
	public static T StringToEnum<T>(string name)
	{
		// Enum.Parse is case-sensitive here and throws for a name that is not a member of T.
		return (T)Enum.Parse(typeof(T), name);
	}
	
	#endregion
	#region File
	
	public static bool FileExist(string filePath)
	{
		// Paths with a scheme separator are fetched through WWW and count as existing when bytes
		// arrive; other paths use File.Exists.
		if (filePath.Contains("://"))
		{
			using WWW www = new WWW(filePath);

			while (!www.isDone) { }

			return www.bytes != null;
		}
		else
		{
			return File.Exists(filePath);
		}
	}
	
	public static void CopyFileToPath(string sourceFile, string destinationPath)
	{
		using WWW www = new WWW(sourceFile);
		
		while (!www.isDone) { }
		
		byte[] bytes = www.bytes;
		
		if (bytes != null)
		{
			// FileMode.Create overwrites any existing file at the destination; a null byte result
			// is logged instead and nothing is written.
			using (FileStream stream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
			{
				stream.Write(bytes, 0, bytes.Length);
			}
		}
		else
		{
			Debug.LogError("Cannot find source file :" + sourceFile);
		}
	}
	
	#endregion
}

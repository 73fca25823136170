// Stand-in for the Chartboost ad plug-in, an ad service that is not rebuilt: it logs each call, and a
// shown view stays open until back closes it.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		private static string _openView;

		public static void init(string appId, string appSignature)
		{
			Debug.Log("Chartboost.init " + appId);
		}

		public static void cacheInterstitial(string location)
		{
			Debug.Log("Chartboost.cacheInterstitial " + location);
		}

		public static void showInterstitial(string location)
		{
			Show("interstitial " + location);
		}

		public static void showMoreApps()
		{
			Show("more apps");
		}

		private static void Show(string view)
		{
			_openView = view;
			Debug.Log("Chartboost shows " + view);
		}

		/// <summary>
		/// Closes an open view and returns true; with none open, returns false.
		/// </summary>
		public static bool onBackPressed()
		{
			if (_openView == null)
			{
				return false;
			}
			Debug.Log("Chartboost closes " + _openView);
			_openView = null;
			return true;
		}
	}
}

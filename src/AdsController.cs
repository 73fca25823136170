/*
 * Passes ad calls to the Chartboost plug-in: Setup initializes it with the app ID and signature,
 * and interstitials are cached and shown at one default location.
 */
using UnityEngine;
using Chartboost;

/// <summary>
/// Chartboost ads at the default location.
/// </summary>
public class AdsController : MSSingleton<AdsController>
{
	protected override void Setup()
	{
		base.Setup();

		CBBinding.init(GameSettings.ChartBoostAppID, GameSettings.ChartBoostAppSignature);
	}

	public void CacheAds()
	{
		CBBinding.cacheInterstitial(GameSettings.ChartBoostDefaultLocation);
	}

	public void ShowInterstitial()
	{
		CBBinding.showInterstitial(GameSettings.ChartBoostDefaultLocation);
	}

	public void ShowMoreApps()
	{
		CBBinding.showMoreApps();
	}
}

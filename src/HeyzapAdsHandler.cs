/*
 * Wraps the Heyzap SDK as a GenericSingleton: Start starts the SDK and shows a banner at the top
 * of the screen. Each public Show method shows an interstitial, video or incentivized ad only if
 * one is loaded, then fetches another. A call made while nothing is loaded shows nothing but
 * starts a fetch for the next call.
 */
using System;
using Heyzap;
using UnityEngine;
using Random = UnityEngine.Random;

public class HeyzapAdsHandler : GenericSingleton<HeyzapAdsHandler>
{
	
	private void Start()
	{
		IntializeHeyzap();
		ShowBannerAd(true);
	}
	
	
	
	
	
	private void IntializeHeyzap()
	{
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	
	// Banner Ad

    private void ShowBannerAd(bool isOn)
	{
		if (isOn)
		{
            HZBannerShowOptions showOptions = new HZBannerShowOptions
		    {
                Position = HZBannerShowOptions.POSITION_TOP,
            };
            HZBannerAd.ShowWithOptions(showOptions);
		}
		else
		{
			HZBannerAd.Hide();
		}
	}
	
	private void DestroyBannerAd()
	{
		HZBannerAd.Destroy();
	} 


	// Interstitial Ad

    private void LoadInterstitialAd()
	{
		// Interstitials are fetched only when none is loaded; the video and incentivized loaders
		// fetch unconditionally.
		if (!HZInterstitialAd.IsAvailable())
		{
			HZInterstitialAd.Fetch();
		}
	}
	
	public  void ShowInterstitialAd()
	{
		if (HZInterstitialAd.IsAvailable())
		{
			HZInterstitialAd.Show();
		}
		// Runs whether or not an ad was shown.
		LoadInterstitialAd();
	}
	
	// Video
	
	public void LoadVideoAd()
	{
		HZVideoAd.Fetch();
	}
	
	public void ShowVideoAd()
	{
		if (HZVideoAd.IsAvailable())
		{
			HZVideoAd.Show();
		}
		LoadVideoAd();
	}
	
	
	// Incentivised ad
	
	public void LoadRewardedVideoAd()
	{
		HZIncentivizedAd.Fetch();
	}
	
	public void ShowRewardedVideoAd()
	{
		if (HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.Show();
		}
		LoadRewardedVideoAd();
	}
	
}

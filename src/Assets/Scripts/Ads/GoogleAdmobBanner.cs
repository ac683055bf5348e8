/*
 * Creates one bottom-anchored Google Mobile Ads banner when the component wakes, keeps it hidden,
 * and lets other code show or hide it through the static m_Current reference set in Awake.
 * RequestBanner builds the view and starts loading an ad with the request from createAdRequest.
 * BannerActive then toggles visibility and records the choice in is_BannerShow, while the Handle
 * methods only print the event they receive.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using CYNOVIA.Common.Utils;

public class GoogleAdmobBanner : MonoBehaviour {
	/// <summary>
	/// Banner View에서 사용하는 유닛아이디
	/// </summary>
	public const string m_Android_BannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public const string m_Ios_BannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";

	private BannerView m_bannerView;

	[HideInInspector]
	public bool is_BannerShow = false;

	/// <summary>
	/// Holds the most recently woken instance, so a second instance replaces the first as the one
	/// callers reach.
	/// </summary>
	public static GoogleAdmobBanner m_Current;

    void Awake()
    {
    	m_Current = this;
		this.RequestBanner ();
		// Hide runs right after the load request, so the banner stays invisible until
		// BannerActive(true) is called.
		this.m_bannerView.Hide ();
    }

	public void RequestBanner()
	{
		string adUnitId = m_Android_BannerId;

		AdSize adSize = new AdSize(GallgUtility.m_OrisinalScreenWidth, (int)((float)GallgUtility.m_OrisinalScreenHeight / 1280f * 96f) );

		// The view uses the smart banner size and sits at the bottom of the screen; each call
		// assigns a new view to m_bannerView.
		this.m_bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = this.createAdRequest();
		this.m_bannerView.LoadAd (request);
	}

	public void BannerActive( bool p_Active )
	{
		// is_BannerShow mirrors the last requested state only; the ad load callbacks never change
		// it.
		is_BannerShow = p_Active;
		if (p_Active) {
			this.m_bannerView.Show ();
		} else {
			this.m_bannerView.Hide ();
		}
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
		// The request carries test device registrations, a keyword, targeting values, a
		// child-directed flag set to false and a background color extra.
		return new AdRequest.Builder()
			.AddTestDevice( AdRequest.TestDeviceSimulator )
				.AddTestDevice( "5053E33122C90758" )
			.AddTestDevice("312F23F0A955BDA7")
			.AddKeyword("game")
			.SetGender(Gender.Female)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	#region BannerView callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

		print("HandleFailedToReceiveAd event received with message: "
		      + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print ("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");
	}
	#endregion
}

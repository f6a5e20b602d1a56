// Plain stand-ins for the ad services (AdsViewSeting banners, AdsManager wall and video ads) and the
// developer page (DevConnector). There is no network here: nothing is fetched or shown but a line.
using System;
using UnityEngine;

public class AdsViewSeting
{
	public static readonly AdsViewSeting Instance = new AdsViewSeting();
	public bool AdsView_0, AdsView_1, AdsView_2, AdsView_3, AdsView_4;

	/// <summary>Sets the five banner flags and shows those that are on.</summary>
	public void InitadsView(bool view0, bool view1 = false, bool view2 = false, bool view3 = false, bool view4 = false)
	{
		AdsView_0 = view0; AdsView_1 = view1; AdsView_2 = view2; AdsView_3 = view3; AdsView_4 = view4;
		adsView();
	}
	public void adsView()
	{
		string shown = (AdsView_0 ? " 0" : "") + (AdsView_1 ? " 1" : "") + (AdsView_2 ? " 2" : "") + (AdsView_3 ? " 3" : "") + (AdsView_4 ? " 4" : "");
		Console.WriteLine("[ads] banners:" + (shown.Length > 0 ? shown : " none"));
	}
	public void adsDontView() { Console.WriteLine("[ads] banners: hidden"); }
}

public class AdsManager
{
	public static readonly AdsManager instance = new AdsManager();

	public void ctrlShowWall() { Console.WriteLine("[ads] no wall ad can be shown here"); }
	/// <summary>No video can be had here: the AppManager is told so, as the ad service tells the game of an unavailable video.</summary>
	public void ctrlShowVideo(int type)
	{
		Console.WriteLine("[ads] no video ad can be had here");
		GameObject app = GameObject.FindGameObjectWithTag("AppManager");
		if (app) app.SendMessage("Lock_AdsVideo");
	}
}

public class DevConnector
{
	public static readonly DevConnector Instance = new DevConnector();
	public void OpenURL_DevWeb() { Console.WriteLine("[dev] there is no developer page here"); }
}

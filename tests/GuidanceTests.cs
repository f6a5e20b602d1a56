/*
 * Tests the Guidane component placed under MainPanel's _SettingObject. It hides the banner ads and
 * ignores CloseGuidane until SkipCount taps have passed. It then fades out, destroys itself, shows
 * the banners and restores the buttons. It starts the round only when a round's scene is waiting
 * for one.
 */
using UnityEngine;
using Xunit;

/// <summary>Close the guidance.</summary>
public class GuidanceTests : HostTest
{
	/// <summary>The guidance panel as GameStart_Start places it, under MainPanel's _SettingObject.</summary>
	static GameObject Guidance(int skipCount)
	{
		GameObject go = null;
		EngineHost.Build(() =>
		{
			go = new GameObject("Guidance_Help");
			go.transform.parent = GameObject.FindWithTag("MainPanel").transform.FindChild("_SettingObject");
			go.AddComponent<Guidane>().SkipCount = skipCount;
		});
		return go;
	}

	[Fact]
	public void ClosesOnTheTapAfterSkipCountHidingThenShowingTheBanners()
	{
		Host.Start();
		Tap("Start"); // a round's scene, no round yet
		Assert.False(GamePlayMain.GameMainFlg);
		GameObject guide = null;
		string log = Capture(() => { guide = Guidance(2); Host.Run(0.1f); });
		Assert.Contains("[ads] banners: hidden", log);
		guide.SendMessage("CloseGuidane");
		guide.SendMessage("CloseGuidane");
		// Two taps match SkipCount 2, so the guidance is still there and the app buttons stay
		// enabled.
		Host.Run(1f);
		Assert.False(guide == null);
		Assert.True(BtnActController.AppButtonFlg);

		guide.SendMessage("CloseGuidane");
		// The third tap starts closing and disables the app buttons until the close ends, between
		// 0.6 and 0.9 s later.
		Assert.False(BtnActController.AppButtonFlg);
		guide.SendMessage("CloseGuidane"); // a tap while closing is ignored
		log = Capture(() => Host.Run(0.6f));
		Assert.False(guide == null);
		Assert.DoesNotContain("[ads]", log);
		log = Capture(() => Host.Run(0.3f));
		Assert.True(guide == null);
		Assert.Contains("[ads] banners: 3", log);
		Assert.True(BtnActController.AppButtonFlg);
		Assert.True(GamePlayMain.GameMainFlg);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void OutsideARoundClosingRestoresTheGameButtons()
	{
		// Both flags false stand for a launch with no round played, so closing must not start one.
		GameManager.GamePlayFlg = GamePlayMain.GameMainFlg = false; // a fresh launch: no round was played
		Host.Start();
		BtnActController.ButtonPushFlag(false);
		GameObject guide = Guidance(0);
		Host.Run(0.1f);
		guide.SendMessage("CloseGuidane");
		Host.Run(1f);
		Assert.True(guide == null);
		Assert.True(BtnActController.AppButtonFlg && BtnActController.GameButtonFlg);
		Assert.False(GamePlayMain.GameMainFlg);
		Assert.Empty(EngineHost.Errors);
	}
}

/*
 * Taps each social button on the title and checks its console line, and that the title stays
 * loaded and unlocked. It then checks how the share text is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Share, review, ads and the developer page.</summary>
public class SocialTests : HostTest
{
	[Fact]
	public void TitleButtonsOpenTheirPagesAndAdsAndStayOnTheTitle()
	{
		Host.Start();
		string log = Capture(() =>
		{
			foreach (string b in new[] { "Line", "Twitter", "Review", "WallAd", "Developer" })
			{
				Tap(b);
				// The button name is the assertion message, naming whichever one left the title
				// locked.
				Assert.True(BtnActController.AppButtonFlg && CanTap("Start"), b);
			}
		});
		Assert.Contains("[url] https://example.com/share/line", log);
		Assert.Contains("[url] https://example.com/share/twitter", log);
		Assert.Contains("[url] https://example.com/app", log);
		Assert.Contains("[ads] no wall ad can be shown here", log);
		Assert.Contains("[dev] there is no developer page here", log);
		Assert.DoesNotContain("[scene]", log);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShareTextIsEscapedOnceAndItsIndexCountsFromOne()
	{
		Host.Start();
		SocialManager social = SocialManager.Instance;
		social.PushText = new List<string> { "Play now&win" };
		social.TwitterPic = new List<string> { "pic.example/1" };
		// The expected body has spaces as '+' and reserved characters percent-encoded once. It is
		// joined as pushed text, score, picture, and a bracketed tag with the link.
		const string text = "Play+now%26win+score+10+pic.example%2F1+%5BAndroid%5Dhttps%3A%2F%2Fexample.com%2Fapp";
		string log = Capture(() =>
		{
			// Index 1 picks the first PushText and TwitterPic entry, so index 0 falls outside the
			// lists and throws.
			social.call_Twitter_URL(1, "score 10");
			social.call_Line_URL(1, "score 10");
		});
		Assert.Contains("[url] https://twitter.com/intent/tweet?text=" + text + Environment.NewLine, log);
		Assert.Contains("[url] http://line.naver.jp/R/msg/text/?" + text + Environment.NewLine, log);
		Assert.Throws<ArgumentOutOfRangeException>(() => social.call_Line_URL(0));
	}
}

/*
 * Tests the retry offer through the host. After a C or D answer and a low seeded draw,
 * Window_AdsVideoPopUp opens under EffectPanel. No moves on to the next question. Closing the
 * window with AdsVideoPlay undoes the answer's gauge, face and record, and asks the same question
 * again. The offer is made at most four times in a round.
 */
using UnityEngine;
using Xunit;

/// <summary>The retry offer after a bad answer.</summary>
public class RetryTests : HostTest
{
	const string Window = "Window_AdsVideoPopUp(Clone)";

	[Fact]
	public void VideoFindsNoVideoAndLocksThenAVideoCloseAsksTheQuestionAgain()
	{
		ToRound(1);
		string question = Text, face = Face(1);
		Answer('D');
		// A D answer takes the gauge from 50 to 40.
		Assert.Equal(40, Gauge);
		Assert.NotEqual(face, Face(1));
		Assert.True(Next(offer: true));
		Assert.Same(GameObject.FindWithTag("EffectPanel").transform, Obj(Window).transform.parent);
		Assert.True(AdsViewSeting.Instance.AdsView_3);
		Assert.True(CanTap("Video") && CanTap("No"));
		Assert.False(CanTap("Tap"));
		Assert.False(Obj("LockInfo").activeSelf);

		string log = Capture(() => Tap("Video"));
		// The host has no video ads, so the Video button hides and LockInfo shows while No stays
		// tappable.
		Assert.Contains("[ads] no video ad can be had here", log);
		Assert.False(Obj("Video").activeSelf);
		Assert.True(Obj("LockInfo").activeInHierarchy);
		Assert.True(CanTap("No"));

		// Sends the close a finished video would send, so the retry path runs without an ad.
		GameObject.FindWithTag("MainPanel").SendMessage("WindowPopUpMenuCLOSE", "AdsVideoPlay");
		Host.Run(Host.TapSeconds);
		Assert.Null(Obj(Window));
		Assert.False(AdsViewSeting.Instance.AdsView_3);
		Assert.Equal(50, Gauge);
		Assert.Equal("01", Game.C_TextField.uLbQuestionNumber.text);
		Assert.Equal(question, Text);
		Assert.Equal(face, Face(1));
		Answer('A');
		Assert.Equal(56, Gauge);
		Next();
		Assert.Equal("02", Game.C_TextField.uLbQuestionNumber.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void OfferFollowsOnlyABadAnswerAndALowDrawAtMostFourTimesAndNoGoesOn()
	{
		ToRound(2);
		Answer('A');
		Assert.False(Next(offer: true)); // a good answer never offers
		Answer('D');
		Assert.False(Next()); // a draw above 30
		for (int n = 3; n <= 6; n++)
		{
			Answer(n % 2 == 0 ? 'D' : 'C');
			Assert.True(Next(offer: true));
			Tap("No");
			Assert.Null(Obj(Window));
			Assert.False(AdsViewSeting.Instance.AdsView_3);
			// No moves on: question n was answered and question n + 1 is asked.
			Assert.Equal((n + 1).ToString("00"), Game.C_TextField.uLbQuestionNumber.text);
		}
		Answer('C');
		Assert.False(Next(offer: true)); // the fifth is not offered
		Assert.Equal("08", Game.C_TextField.uLbQuestionNumber.text);
		Assert.Equal(11, Gauge);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RetryWithdrawsTheAnswerFromTheAnswerRecord()
	{
		ToRound(1);
		Answer('D');
		Assert.True(Next(offer: true));
		GameObject.FindWithTag("MainPanel").SendMessage("WindowPopUpMenuCLOSE", "AdsVideoPlay");
		Host.Run(Host.TapSeconds);
		string log = Capture(() => Answer('A'));
		// The record holds only the retried answer, A for question 1.
		Assert.Contains("AnswerNext=1A" + System.Environment.NewLine, log);
	}
}

/*
 * Exercises the debug menu through the host. The label text and the menu's y position (0 open,
 * -1000 closed) show its state, and it opens only once a round runs. Its ending buttons, or the
 * Debug_ResultsGameEnd message, end the round, set the ending's flag in the character's gallery
 * string and load the gallery.
 */
using UnityEngine;
using Xunit;

/// <summary>The debug menu and the debug endings.</summary>
public class DebugMenuTests : HostTest
{
	static float MenuY { get { return Obj("DebugMenu").transform.localPosition.y; } }
	static string Label { get { return Obj("DebugLabel").GetComponent<UILabel>().text; } }

	[Fact]
	public void MenuOpensAndClosesOnlyInARoundAndAnEndingButtonEndsIt()
	{
		Host.Start();
		Tap("Start");
		Tap("Debug"); // the character select: no round runs yet
		Assert.Equal("開く", Label);
		Assert.Equal(-1000f, MenuY);

		Tap("Chara3");
		Tap("Tap");
		Tap("Tap");
		Tap("Debug");
		Assert.Equal("閉じる", Label);
		Assert.Equal(0f, MenuY);
		Tap("Debug");
		Assert.Equal("開く", Label);
		Assert.Equal(-1000f, MenuY);
		Tap("Debug");

		Tap("Ending4");
		Assert.Equal(4, App_MainManager.Instance._GalleryNo);
		// The gallery string has one flag per ending, so ending 4 for character 3 sets the fourth
		// of five flags.
		Assert.Equal("00010", PlayerPrefs.GetString("Gallery_Chara03"));
		Assert.Equal("SceneGallery", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DebugEndingsSetTheirGaugeAndGiveEndingsOneToThree()
	{
		ToRound(1);
		GameObject panel = GameObject.FindWithTag("MainPanel");
		// Each debug ending n sets this gauge value before the gallery loads.
		float[] gauge = { 10, 31, 61 };
		for (int n = 1; n <= 3; n++)
		{
			panel.SendMessage("Debug_ResultsGameEnd", n);
			Assert.Equal(n, App_MainManager.Instance._GalleryNo);
			Assert.Equal(gauge[n - 1], App_MainManager.Instance._LoveGagePercentage);
		}
		Assert.Equal("11100", PlayerPrefs.GetString("Gallery_Chara01"));
		Host.Run(Host.TapSeconds);
		Assert.Equal("SceneGallery", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EndingButtonsOfTheClosedMenuCannotBeTapped()
	{
		Host.Start();
		Tap("Start");
		// The closed menu's button is refused, so the Tap helper, which asserts success, cannot be
		// used here.
		Assert.Equal("Ending1: cannot be tapped now", Host.Tap("Ending1"));
	}
}

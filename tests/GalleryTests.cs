/*
 * Tests the gallery scene. The mini picture and the NEW heart follow _CharacterNo, _GalleryNo and
 * _NewEndingView. An ending that completes a character's five-flag string opens a notice window.
 * Once all three characters are complete, a special notice follows and Gallery_Special becomes
 * "1".
 */
using UnityEngine;
using Xunit;

/// <summary>The mini gallery picture; unlocking the complete and special endings.</summary>
public class GalleryTests : HostTest
{
	/// <summary>
	/// The notice text is the first label under the window clone.
	/// </summary>
	static string InfoText { get { return Obj("Window_GallaryInfo(Clone)").GetComponentsInChildren<UILabel>()[0].text; } }

	[Fact]
	public void MiniGalleryShowsTheEndingPictureAndTheHeartOnlyForANewEnding()
	{
		Host.Start();
		// GalleryNewHart is false with no saved flags, and true with the flags set in the next
		// test.
		Assert.False(App_MainManager.Instance.GalleryNewHart());
		App_MainManager.Instance._CharacterNo = 2;
		App_MainManager.Instance._GalleryNo = 3;
		App_MainManager.Instance._NewEndingView = true;
		Application.LoadLevel("SceneGallery");
		Host.Run(Host.TapSeconds);
		// The sprite name joins the character and ending numbers, here character 2 and ending 3.
		Assert.Equal("illust_S_Chara2_3", Obj("GalleryMini").GetComponent<UISprite>().spriteName);
		Assert.True(Obj("NewHeart").activeSelf);
		Assert.Contains("NEW!", Host.Screen());

		App_MainManager.Instance._NewEndingView = false;
		Application.LoadLevel("SceneGallery");
		Host.Run(Host.TapSeconds);
		Assert.False(Obj("NewHeart").activeSelf);
		Assert.DoesNotContain("NEW!", Host.Screen());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>From the title: a round with the character, ended at once by the debug menu's ending button.</summary>
	static void DebugEnding(int chara, int ending)
	{
		FromTitle(chara);
		Tap("Debug");
		Tap("Ending" + ending);
		Assert.Equal("SceneGallery", Application.loadedLevelName);
	}

	[Fact]
	public void FourthEndingOpensItsNoticeAndTheLastCompleteCharacterTheSpecialOne()
	{
		PlayerPrefs.SetString("Gallery_Chara01", "11111");
		PlayerPrefs.SetString("Gallery_Chara02", "10010");
		PlayerPrefs.SetString("Gallery_Chara03", "11010");
		Host.Start();
		Assert.True(App_MainManager.Instance.GalleryNewHart());
		// Ending 2 turns 10010 into 11010, and with ending 3 still 0 no notice opens.
		DebugEnding(2, 2); // ending 3 still missing
		Assert.Null(Obj("Window_GallaryInfo(Clone)"));
		Assert.Equal("11010", PlayerPrefs.GetString("Gallery_Chara02"));
		Tap("Title");

		DebugEnding(3, 3);
		Assert.Equal("九条 左之助のコンプエンディングが解放されました。", InfoText);
		// Once endings 1..4 are all set, the fifth flag is set too, so 11010 plus ending 3 is
		// saved as 11111.
		Assert.Equal("11111", PlayerPrefs.GetString("Gallery_Chara03"));
		Assert.True(CanTap("Close"));
		Assert.False(CanTap("Title"));
		Tap("Close"); // character 2 is not complete: no special notice
		Assert.Null(Obj("Window_GallaryInfo(Clone)"));
		Assert.Equal("0", PlayerPrefs.GetString("Gallery_Special"));
		Tap("Title");

		DebugEnding(2, 3);
		Assert.Equal("星崎 流依のコンプエンディングを解放されました。", InfoText);
		Tap("Close");
		Assert.Equal("1", PlayerPrefs.GetString("Gallery_Special"));
		Assert.Equal("スペシャルエンディングが解放されました。", InfoText);
		Tap("Close");
		Assert.Null(Obj("Window_GallaryInfo(Clone)"));
		Assert.True(CanTap("Title"));

		// already unlocked: the gallery opens nothing again
		Application.LoadLevel("SceneGallery");
		Host.Run(Host.TapSeconds);
		Assert.Null(Obj("Window_GallaryInfo(Clone)"));
		// With Gallery_Special already "1", the special check returns false.
		Assert.False(GameObject.FindWithTag("MainPanel").GetComponent<GameManager>().GalleryData_SpecialGalleryCheck());
		Assert.Empty(EngineHost.Errors);
	}
}

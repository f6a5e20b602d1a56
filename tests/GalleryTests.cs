using UnityEngine;
using Xunit;

/// <summary>Job 7: the mini gallery picture; job 8: unlocking the complete and special endings.</summary>
public class GalleryTests : HostTest
{
	static string InfoText { get { return Obj("Window_GallaryInfo(Clone)").GetComponentsInChildren<UILabel>()[0].text; } }

	[Fact]
	public void MiniGalleryShowsTheEndingPictureAndTheHeartOnlyForANewEnding()
	{
		Host.Start();
		App_MainManager.Instance._CharacterNo = 2;
		App_MainManager.Instance._GalleryNo = 3;
		App_MainManager.Instance._NewEndingView = true;
		Application.LoadLevel("SceneGallery");
		Host.Run(Host.TapSeconds);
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

	[Fact]
	public void LastEndingOfTheLastCharacterUnlocksItsNoticeThenTheSpecialOne()
	{
		PlayerPrefs.SetString("Gallery_Chara01", "11111");
		PlayerPrefs.SetString("Gallery_Chara02", "11111");
		PlayerPrefs.SetString("Gallery_Chara03", "11110");
		Host.Start();
		Tap("Gallery");
		GameObject panel = GameObject.FindWithTag("MainPanel");
		GameManager gm = panel.GetComponent<GameManager>();
		Assert.True(gm.GalleryData_OpenCheck(2));
		Assert.Equal("11111", PlayerPrefs.GetString("Gallery_Chara03"));
		Assert.Equal("11111", App_MainManager.Instance._GalleryCharaData[2]);
		Assert.True(App_MainManager.Instance._NewEndingView);

		App_MainManager.Instance._CharacterNo = 3;
		panel.SendMessage("WindowPopUpMenuOPEN", "GallaryInfo");
		Assert.Equal("九条 左之助のコンプエンディングが解放されました。", InfoText);
		Assert.True(CanTap("Close"));
		Assert.False(CanTap("Title"));

		Tap("Close");
		Assert.Equal("1", PlayerPrefs.GetString("Gallery_Special"));
		Assert.Equal("スペシャルエンディングが解放されました。", InfoText);
		Tap("Close");
		Assert.Null(Obj("Window_GallaryInfo(Clone)"));
		Assert.True(CanTap("Title"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void IncompleteEndingsUnlockNothingAndUnlockedOnesAreLeftAlone()
	{
		Host.Start();
		App_DataManager data = App_DataManager.Instance;
		GameManager gm = GameObject.FindWithTag("MainPanel").GetComponent<GameManager>();
		Assert.False(App_MainManager.Instance.GalleryNewHart());
		foreach (int i in new[] { 0, 1, 3 }) data._SAVEdate("Gallery_Chara01", i, '1');
		for (int i = 0; i < 5; i++) { data._SAVEdate("Gallery_Chara02", i, '1'); data._SAVEdate("Gallery_Chara03", i, '1'); }
		gm.GalleryData_LoadtoSet();
		Assert.True(App_MainManager.Instance.GalleryNewHart());
		Assert.False(gm.GalleryData_OpenCheck(0));
		Assert.Equal("11010", PlayerPrefs.GetString("Gallery_Chara01"));
		Assert.False(gm.GalleryData_OpenCheck(1)); // already unlocked

		data._SAVEdate("Gallery_Chara01", 2, '1');
		gm.GalleryData_LoadtoSet();
		Assert.False(gm.GalleryData_SpecialGalleryCheck()); // character 1's own flag is still 0
		Assert.Equal("0", PlayerPrefs.GetString("Gallery_Special"));
		Assert.True(gm.GalleryData_OpenCheck(0));
		Assert.True(gm.GalleryData_SpecialGalleryCheck());
		Assert.Equal("1", App_MainManager.Instance._GalleryCharaData[3]);
		Assert.False(gm.GalleryData_SpecialGalleryCheck());
		Assert.Empty(EngineHost.Errors);
	}
}

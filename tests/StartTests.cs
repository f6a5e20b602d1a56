/*
 * Checks start-up on a first run and on a later one. The first test looks at the title mid fade
 * with its buttons locked, then after the fade with every title button unlocked. It also reads the
 * seeded defaults from PlayerPrefs and the prefs file. The second saves some keys before starting
 * and checks that they survive while missing ones are seeded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start the game.</summary>
public class StartTests : HostTest
{
	[Fact]
	public void FirstRunSeedsSavesAndTitleFadesInThenUnlocks()
	{
		Assert.False(PlayerPrefs.HasKey("Gallery_Chara01"));
		string log = Capture(() =>
		{
			// Host.Start's steps, held after the first frames to see the fade-in.
			EngineHost.ResourceLoader = Scenes.Asset;
			EngineHost.SceneBuilder = Scenes.Build;
			EngineHost.Build(Scenes.AppManager);
			Application.LoadLevel("SceneTop");
			Host.Run(0.3f);
			Assert.Equal("SceneTop", Application.loadedLevelName);
			GameObject fade = Obj("Effect_Brack(Clone)");
			Assert.NotNull(fade);
			// An alpha between 0.1 and 0.95 shows the fade is partway through.
			Assert.InRange(fade.GetComponent<UISprite>().alpha, 0.1f, 0.95f);
			Assert.False(BtnActController.AppButtonFlg);
			Assert.Equal("Start: cannot be tapped now", Host.Tap("Start"));
			Host.Run(1f);
		});
		Assert.Null(Obj("Effect_Brack(Clone)"));
		Assert.True(BtnActController.AppButtonFlg && BtnActController.GameButtonFlg);
		Assert.True(TopSceneController.TopSceneFlg);
		foreach (string b in new[] { "Start", "Gallery", "Line", "Twitter", "Review", "WallAd", "Developer" }) Assert.True(CanTap(b), b);
		Assert.Contains("♪ BGM_Top", log);
		Assert.Equal("00000", PlayerPrefs.GetString("Gallery_Chara03"));
		Assert.Equal("0", PlayerPrefs.GetString("Gallery_Special"));
		Assert.Equal(string.Join(",", Enumerable.Repeat("0000", 59)), PlayerPrefs.GetString("GameSCV_B"));
		// The prefs file holds one key per line, with the name and value split by a tab.
		Assert.Contains("Gallery_Chara01\t00000", File.ReadAllLines(PrefsFile));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LaterRunKeepsTheSavedDataAndSeedsOnlyMissingKeys()
	{
		PlayerPrefs.SetString("Gallery_Chara02", "01010");
		PlayerPrefs.SetString("GameSCV_C", string.Join(",", Enumerable.Repeat("1001", 59)));
		PlayerPrefs.Save();
		Host.Start();
		Assert.Equal("01010", App_DataManager.Instance._ReturnGameData_string("Gallery_Chara02"));
		// _GalleryCharaData keeps one string per character, index 1 for Chara02, taken from the
		// saved data.
		Assert.Equal("01010", App_MainManager.Instance._GalleryCharaData[1]);
		Assert.Equal("00000", App_MainManager.Instance._GalleryCharaData[0]);
		Assert.Equal("1001", App_DataManager.Instance._ReturnGameData_Arraystring("GameSCV_C")[58]);
		Assert.Equal(59, App_DataManager.Instance._ReturnGameData_Arraystring("GameSCV_A").Length);
		Assert.Empty(EngineHost.Errors);
	}
}

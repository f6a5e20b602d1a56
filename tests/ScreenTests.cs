/*
 * Follows the title's Gallery button through a scene change, checking the button lock, the black
 * fade out and in, the music swap and which objects survive. It then goes back with Title and
 * loads the results and gallery scenes directly to hear their music.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Move between screens.</summary>
public class ScreenTests : HostTest
{
	[Fact]
	public void TitleButtonFadesOutLoadsTheNextSceneWithItsSoundsAndFadesIn()
	{
		Host.Start();
		GameObject app = GameObject.FindWithTag("AppManager");
		GameObject oldPanel = GameObject.FindWithTag("MainPanel");
		GameObject gallery = Obj("Gallery");
		bool fadedOut = false;
		string log = Capture(() =>
		{
			Assert.Equal("tapped Gallery", Host.Tap("Gallery"));
			// The first tap clears AppButtonFlg, so the second tap must be ignored.
			Assert.False(BtnActController.AppButtonFlg);
			Host.Tap("Gallery"); // locked: ignored
			// Polls for up to 3 s; while the fade object exists, fadedOut records whether Gallery
			// stopped being tappable.
			Assert.True(RunUntil(() =>
			{
				if (Application.loadedLevelName != "SceneTop") return true;
				if (Obj("Effect_Brack(Clone)") != null) fadedOut |= !Host.CanTap(gallery);
				return false;
			}, 3f));
		});
		Assert.True(fadedOut);
		Assert.Equal("SceneGalleryList", Application.loadedLevelName);
		Assert.Equal("SceneTop", AppSceneLoad.OldLoadString);
		Assert.Single(Regex.Matches(log, @"\[scene\] SceneGalleryList"));
		// Destroyed objects compare equal to null, so the old scene's objects must be gone while
		// AppManager lives on.
		Assert.True(oldPanel == null && gallery == null);
		Assert.True(app != null && app == GameObject.FindWithTag("AppManager"));
		Assert.Contains("♪ BGM_GalleryList", Capture(() => Host.Run(0.3f)));
		// A length of 0 shows that BGM_Top was unloaded.
		Assert.Equal(0f, GC.C_AudioManager._ReturnSoundLength("BGM_Top"));
		Assert.Equal(30f, GC.C_AudioManager._ReturnSoundLength("BGM_GalleryList"));
		Assert.NotNull(Obj("Effect_Brack(Clone)"));
		Assert.False(CanTap("Title"));
		Host.Run(1f);
		Assert.Null(Obj("Effect_Brack(Clone)"));
		Assert.True(CanTap("Title"));

		log = Capture(() => Tap("Title"));
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.Contains("♪ BGM_Top", log);
		Assert.True(CanTap("Start"));

		App_MainManager.Instance._CharacterNo = 1;
		log = Capture(() => { Application.LoadLevel("SceneResults"); Host.Run(0.3f); Application.LoadLevel("SceneGallery"); Host.Run(0.3f); });
		Assert.Contains("♪ BGM_Results", log);
		Assert.Contains("♪ BGM_GalleryPopUp", log);
		Assert.Empty(EngineHost.Errors);
	}
}

/*
 * Drives the character select through the host, from the title to a started round. Start plays the
 * select music and stands the three characters under the animation root, with the name sprite
 * hidden and the Tap button off. Choosing the second character removes the other two, zooms it and
 * shows its lines. Tapping through those lines starts question 01 of that character's round.
 */
using UnityEngine;
using Xunit;

/// <summary>Choose a character.</summary>
public class CharaSelectTests : HostTest
{
	/// <summary>
	/// Tests number the characters 1..3, but C_AnimationChara is zero-based, so Chara(2) reads
	/// element 1.
	/// </summary>
	static App_MainManager.ClassAnimationChara Chara(int no) { return App_MainManager.Instance.C_AnimationChara[no - 1]; }

	[Fact]
	public void ChosenCharacterZoomsSpeaksAndStartsTheRound()
	{
		Host.Start();
		string log = Capture(() => Tap("Start"));
		Assert.Contains("♪ BGM_CharaSelect", log);
		Transform root = Animation_Manager.Instance.ReturnTransform();
		for (int n = 1; n <= 3; n++) Assert.Same(root, Chara(n).goChara.transform.parent);
		Assert.Equal(-200f, Chara(1).goChara.transform.localPosition.x);
		Assert.Equal("話したい相手を選んでください。", Text);
		Assert.False(MessageBox.Instance.uisCharaName.enabled);
		Assert.False(CanTap("Tap"));

		// This calls Host.Tap directly rather than the Tap helper, so no game time passes. The
		// checks after 0.2 s then catch the zoom still playing and the other two characters
		// already destroyed.
		Assert.Equal("tapped Chara2", Host.Tap("Chara2"));
		Host.Run(0.2f);
		Assert.True(Chara(1).goChara == null && Chara(3).goChara == null);
		Assert.True(Chara(2).Am.IsPlaying("Chara2@SelectZoom"));
		Assert.Equal("name_Chara2", MessageBox.Instance.uisCharaName.spriteName);
		Assert.StartsWith(Text, "わたしでいいの？");
		Assert.False(CanTap("Chara1") || CanTap("Tap"));

		Host.Run(Host.TapSeconds);
		Assert.True(Chara(2).Am.IsPlaying("Chara2@Nolmal_1"));
		Assert.Equal("それじゃあ、少しお話ししよう。", Text);
		Tap("Tap");
		Assert.Equal("三十の質問、ちゃんと答えてね。", Text);
		log = Capture(() => Tap("Tap"));
		Assert.Contains("♪ BGM_GameMain_B", log);
		Assert.Null(Obj("CharaSelect"));
		Assert.Equal("01", Game.C_TextField.uLbQuestionNumber.text);
		Assert.True(Obj("Header").activeSelf);
		Assert.Equal(50, Gauge);
		Assert.StartsWith("キャラ2の質問", Text);
		Assert.Equal("name_Chara2", MessageBox.Instance.uisCharaName.spriteName);
		Assert.True(GamePlayMain.GameMainFlg && CanTap("Tap"));
		Assert.Empty(EngineHost.Errors);
	}
}

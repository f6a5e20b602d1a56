/*
 * Checks GameManager.CharaFaceChange, which takes a scene type, a character 1..3 and a type
 * number. Depending on these it sets the face sprite, starts an idle clip, does both or does
 * neither. Face reads the sprite name, and Playing asks the character's Animation for a clip.
 */
using UnityEngine;
using Xunit;
using Scene = GameManager.enumSceneType;

/// <summary>Change face and animation.</summary>
public class FaceTests : HostTest
{
	static bool Playing(int chara, string clip)
	{
		return App_MainManager.Instance.C_AnimationChara[chara - 1].goChara.GetComponent<Animation>().IsPlaying("Chara" + chara + "@" + clip);
	}

	[Fact]
	public void QuestionAndReplySetTheFaceTheAnswersLeaveIt()
	{
		ToRound(1);
		Assert.StartsWith("キャラ1の質問M", Text);
		Assert.Equal("11100", Face(1)); // an M question: type 5
		Tap("Tap");
		Assert.Equal("11100", Face(1));
		int a = System.Array.FindIndex(AnswerLabels, l => l.text.StartsWith("回答A"));
		Tap("Answer" + (a + 1));
		Assert.Equal("13310", Face(1)); // an A answer: type 4
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EachSceneTypeSetsItsFaceOrClipOrLeavesThem()
	{
		Host.Start();
		Tap("Start"); // the three characters stand on the select panel
		GameManager gm = Game;
		gm.CharaFaceChange(Scene.Top, 2, 2);
		Assert.Equal("32110", Face(2));
		Assert.True(Playing(2, "Nolmal_1"));
		gm.CharaFaceChange(Scene.Top, 3, 3);
		Assert.True(Playing(3, "Nolmal_1"));
		// Top with type 3 only plays a clip; the face sprite stays empty.
		Assert.Empty(Face(3));

		gm.CharaFaceChange(Scene.CharaSelect, 1, 2);
		Assert.Equal("23100", Face(1));
		gm.CharaFaceChange(Scene.CharaSelect, 1, 3);
		Assert.Equal("13100", Face(1));
		Assert.True(Playing(1, "Nolmal_2"));

		gm.CharaFaceChange(Scene.GamePlay, 3, 4);
		Assert.Equal("21210", Face(3));
		Assert.True(Playing(3, "Nolmal_1"));
		gm.CharaFaceChange(Scene.Result, 2, 4);
		Assert.Equal("23110", Face(2));
		gm.CharaFaceChange(Scene.AnimationChange, 3, 2);
		Assert.True(Playing(3, "Nolmal_2"));
		Assert.Equal("21210", Face(3));

		// GamePlay type 6 and AnimationChange type 3 change nothing that is checked: the face and
		// the clip keep their earlier values.
		gm.CharaFaceChange(Scene.GamePlay, 2, 6);
		gm.CharaFaceChange(Scene.AnimationChange, 3, 3);
		Assert.Equal("23110", Face(2));
		Assert.True(Playing(3, "Nolmal_2"));

		// a clip that plays is not restarted: the 2 s clip ends on time
		Host.Run(1.5f);
		// Nolmal_2 started before the 1.5 s run, so a restart here would keep it playing after 0.7
		// s; instead it has ended.
		gm.CharaFaceChange(Scene.AnimationChange, 3, 2);
		Host.Run(0.7f);
		Assert.False(Playing(3, "Nolmal_2"));
		Assert.Empty(EngineHost.Errors);
	}
}

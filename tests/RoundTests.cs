/*
 * Plays whole rounds, choosing answers by tag and mirroring them into an expected answer record.
 * After the final No, the ending, the gauge, the gallery flags and the saved answers are checked,
 * along with the scene that loads. A new ending loads SceneGallery, and an ending reached before
 * loads SceneResults.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Finish a round.</summary>
public class RoundTests : HostTest
{
	[Fact]
	public void ThirtyAnswersSaveTheEndingAndAnswersThenSceneLoadGoesToTheGallery()
	{
		ToRound(1);
		string[,] csv = App_MainManager.Instance.Text_LoadCSV;
		// One four-flag string per question block, 59 blocks, joined by commas in GameSCV_A.
		string[] saved = Enumerable.Repeat("0000", 59).ToArray();
		for (int q = 1; q <= 30; q++)
		{
			Assert.Equal(q.ToString("00"), Game.C_TextField.uLbQuestionNumber.text);
			string question = Text;
			// Finds the CSV row of the shown question. (row - 1) / 9 is its block, since blocks
			// are nine rows after the header.
			int row = Enumerable.Range(1, csv.GetLength(0) - 1).First(r => csv[r, 1] == question);
			char tag = q % 2 == 0 ? 'C' : q <= 5 ? 'B' : 'A'; // ends at 56, the lowest gauge of ending 3
			Answer(tag);
			char[] bits = saved[(row - 1) / 9].ToCharArray();
			// The flag position is the answer letter: A = 0 up to D = 3.
			bits[tag - 'A'] = '1';
			saved[(row - 1) / 9] = new string(bits);
			if (q < 30) Assert.False(Next());
		}
		Assert.Equal(56, Gauge);
		// the offer still comes after the last answer, before the end
		Assert.True(Next(offer: true));
		Assert.Equal("SceneGamePlay", Application.loadedLevelName);
		string log = Capture(() => Tap("No"));
		Assert.Equal(3, App_MainManager.Instance._GalleryNo);
		Assert.Equal(56f, App_MainManager.Instance._LoveGagePercentage);
		Assert.True(App_MainManager.Instance._NewEndingView);
		Assert.Equal("00100", PlayerPrefs.GetString("Gallery_Chara01"));
		Assert.Equal(string.Join(",", saved), PlayerPrefs.GetString("GameSCV_A"));
		Assert.Equal("00000", PlayerPrefs.GetString("Gallery_Chara02"));
		Assert.Contains("[scene] SceneLoad" + Environment.NewLine, log);
		Assert.Equal("SceneGallery", Application.loadedLevelName);
		Assert.Null(App_MainManager.Instance.C_AnimationChara[0].goChara);
		Assert.True(CanTap("Title"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EndingReachedBeforeIsNotNewAndSceneLoadGoesToTheResults()
	{
		PlayerPrefs.SetString("Gallery_Chara02", "01000");
		ToRound(2);
		string question = Text;
		Answer('B');
		Next();
		Tap("Debug");
		string log = Capture(() => Tap("Ending2"));
		Assert.Equal(2, App_MainManager.Instance._GalleryNo);
		Assert.False(App_MainManager.Instance._NewEndingView);
		Assert.Equal("01000", PlayerPrefs.GetString("Gallery_Chara02"));
		string[,] csv = App_MainManager.Instance.Text_LoadCSV;
		int row = Enumerable.Range(1, csv.GetLength(0) - 1).First(r => csv[r, 1] == question);
		// For character 2, only the B answer of the one answered question is recorded.
		Assert.Equal("0100", PlayerPrefs.GetString("GameSCV_B").Split(',')[(row - 1) / 9]);
		Assert.Equal(1, PlayerPrefs.GetString("GameSCV_B").Count(c => c == '1'));
		Assert.Contains("[scene] SceneLoad" + Environment.NewLine, log);
		Assert.Equal("SceneResults", Application.loadedLevelName);
		// The audio manager reports the results music as 30 s long.
		Assert.Equal(30f, GC.C_AudioManager._ReturnSoundLength("BGM_Results"));
		Assert.True(CanTap("Title"));
		Assert.Empty(EngineHost.Errors);
	}
}

/*
 * Drives the question screen through the HostTest helpers: Tap and Answer pick replies, Gauge and
 * Text read the outcome, and Block with Band ties each asked question to the gauge. The tests
 * trace how far each letter moves the gauge, where it is clamped and which question follows, and
 * each ends expecting no logged error.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Answer questions.</summary>
public class AnswerTests : HostTest
{
	/// <summary>The asked question's block, e.g. "M02".</summary>
	static string Block { get { return Text.Substring(Text.IndexOf("質問") + 2); } }

	/// <summary>
	/// Gives the letter the asked block should start with: below 30 is S, above 65 is L, and 30
	/// through 65 is M, so 28 gives S, 65 gives M and 66 gives L.
	/// </summary>
	static string Band(int gauge) { return gauge < 30 ? "S" : gauge > 65 ? "L" : "M"; }

	[Fact]
	public void AnswerMovesTheGaugeShowsTheReplyAndTheNextTapAsksTheNext()
	{
		ToRound(1);
		string block = Block;
		Tap("Tap");
		// Index 2 of each label is the letter after 回答, so sorting the four letters proves every
		// answer is offered once, whatever its button.
		Assert.Equal(new[] { "A", "B", "C", "D" }, AnswerLabels.Select(l => l.text.Substring(2, 1)).OrderBy(t => t));
		Assert.All(AnswerLabels, l => Assert.EndsWith("（" + block + "）", l.text));
		Assert.True(CanTap("Answer1") && CanTap("Answer4") && !CanTap("Tap"));
		int a = Array.FindIndex(AnswerLabels, l => l.text.StartsWith("回答A"));
		string log = Capture(() =>
		{
			Assert.Equal("tapped Answer" + (a + 1), Host.Tap("Answer" + (a + 1)));
			Host.Run(0.5f);
		});
		Assert.Contains("♪ SE_LoveUpSuper", log);
		Assert.Equal(50, Gauge); // the heart plays first, the bar moves after a second
		Assert.False(CanTap("Answer1"));
		Host.Run(2.5f);
		// Answer A adds 6, so 50 becomes 56 once the bar has moved.
		Assert.Equal(56, Gauge);
		Assert.Equal("回答Aへの返事（" + block + "）", Text);
		Tap("Tap");
		Assert.Equal("02", Game.C_TextField.uLbQuestionNumber.text);
		Assert.StartsWith("キャラ1の質問", Text);
		Assert.NotEqual(block, Block);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EachTagMovesTheGaugeHeldAtZeroAndQuestionsComeFromItsBand()
	{
		// Each of the 59 saved entries is 1010, which the background check below expects to mean A
		// and C were chosen before.
		PlayerPrefs.SetString("GameSCV_A", string.Join(",", Enumerable.Repeat("1010", 59)));
		ToRound(1);
		Tap("Tap");
		// answers chosen in an earlier round keep their background
		UISprite[] back = { Game.C_TextField.uisBackImg_A, Game.C_TextField.uisBackImg_B, Game.C_TextField.uisBackImg_C, Game.C_TextField.uisBackImg_D };
		for (int i = 0; i < 4; i++) Assert.Equal("AC".Contains(AnswerLabels[i].text[2]), back[i].enabled);
		int a = Array.FindIndex(AnswerLabels, l => l.text.StartsWith("回答B"));
		Tap("Answer" + (a + 1));
		// Answer B adds 3, so 50 becomes 53.
		Assert.Equal(53, Gauge);
		Next();
		// C takes 5 and D takes 10: 53, 48, 38, 28, 18, 8, then 8 minus 10 is held at 0, and A
		// lifts it to 6.
		foreach (var step in new[] { Tuple.Create('C', 48), Tuple.Create('D', 38), Tuple.Create('D', 28), Tuple.Create('D', 18),
			Tuple.Create('D', 8), Tuple.Create('D', 0), Tuple.Create('A', 6) })
		{
			// The band is read before each answer, so 53, 48 and 38 expect M blocks and 28 down to
			// 0 expect S.
			Assert.StartsWith(Band(Gauge), Block);
			Answer(step.Item1);
			Assert.Equal(step.Item2, Gauge);
			Assert.False(Next());
		}
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void GaugeIsHeldAtHundredAndHighGaugeDrawsHardQuestions()
	{
		ToRound(3);
		// Six per A from 50 climbs from 56 to 98, then 104 is held at 100 and stays there; the
		// band turns L once the gauge passes 65.
		foreach (int expected in new[] { 56, 62, 68, 74, 80, 86, 92, 98, 100, 100 })
		{
			Assert.StartsWith(Band(Gauge), Block);
			Answer('A');
			Assert.Equal(expected, Gauge);
			Next();
		}
		// a draw of 7 or less takes an M question whatever the band: seed 1 draws 5
		Answer('B');
		UnityEngine.Random.seed = 1;
		Tap("Tap");
		Assert.StartsWith("M", Block);
		Assert.Empty(EngineHost.Errors);
	}
}

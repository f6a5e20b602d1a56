using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays through the host's scenes: taps as the player does, then the host's three seconds of game time.
/// </summary>
public abstract class HostTest : WorldTest
{
	protected static GamePlayMain Game { get { return GamePlayMain.Instance; } }

	/// <summary>The gauge as shown, 0..100.</summary>
	protected static int Gauge { get { return (int)Math.Round(Game.C_Gage.uis_MainGaze.fillAmount * 100); } }

	protected static string Text { get { return MessageBox.Instance.uLbViewTextField.text; } }

	/// <summary>The face sprite of character 1..3.</summary>
	protected static string Face(int chara)
	{
		return App_MainManager.Instance.C_AnimationChara[chara - 1].goChara.transform.FindChild("Face").GetComponent<UISprite>().spriteName;
	}

	protected static void Tap(string name)
	{
		Assert.Equal("tapped " + name, Host.Tap(name));
		Host.Run(Host.TapSeconds);
	}

	protected static bool CanTap(string name)
	{
		GameObject go = Obj(name);
		return go != null && Host.CanTap(go);
	}

	protected static GameObject Obj(string name)
	{
		return EngineHost.SceneObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy)
			?? EngineHost.SceneObjects.FirstOrDefault(go => go.name == name);
	}

	/// <summary>Runs frames until the condition holds, at most the given game time; whether it held.</summary>
	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30f)
		{
			if (done()) return true;
			EngineHost.Frame(1f / 30f);
		}
		return done();
	}

	/// <summary>The title, the character chosen and its lines tapped through: question 01 is asked.</summary>
	protected static void ToRound(int chara)
	{
		Host.Start();
		FromTitle(chara);
	}

	/// <summary>From the title: Start, the character chosen and its lines tapped through.</summary>
	protected static void FromTitle(int chara)
	{
		Tap("Start");
		Tap("Chara" + chara);
		Tap("Tap");
		Tap("Tap");
	}

	protected static UILabel[] AnswerLabels
	{
		get { var f = Game.C_TextField; return new[] { f.uLbAnswer_A, f.uLbAnswer_B, f.uLbAnswer_C, f.uLbAnswer_D }; }
	}

	/// <summary>Shows the answers and taps the one with this tag; the reply follows.</summary>
	protected static void Answer(char tag)
	{
		Tap("Tap");
		int i = Array.FindIndex(AnswerLabels, l => l.text.StartsWith("回答" + tag));
		Assert.True(i >= 0, "no answer " + tag);
		Tap("Answer" + (i + 1));
	}

	/// <summary>Taps on from the reply, the draws steered: seed 1 draws 25 of 0..100 (the retry offer opens after C or D),
	/// seed 0 draws 73 (it does not) and then 16, or 14 first after A or B (above 7: the question comes from the gauge's band).
	/// Whether the offer opened.</summary>
	protected static bool Next(bool offer = false)
	{
		UnityEngine.Random.seed = offer ? 1 : 0;
		Tap("Tap");
		return Obj("Window_AdsVideoPopUp(Clone)") != null;
	}
}

/*
 * Checks AppButtonManager and GameButtonManager taps against a Receiver that records each message
 * it gets. The constructor makes every resource a half-second clip and registers a click sound and
 * a BGM track, so the wait for a sound can be timed. Button aims a new button at a receiver
 * through ObjectSelect, and Tap clicks it, then runs one frame of a thirtieth of a second.
 * BtnActController.ButtonPushFlag opens the app and game push flags before taps, and the tests
 * follow when a tap closes a flag or is stopped by one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ButtonTests : WorldTest
{
	/// <summary>
	/// Each method records its name and the argument it received, so the lists below show which
	/// method each button's message reached and in what form.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void NoArg() { calls.Add("none"); }
		void TakeInt(int n) { calls.Add("int " + n); }
		void TakeStr(string s) { calls.Add("str " + s); }
		void TakeArr(string[] a) { calls.Add("arr " + string.Join("|", a)); }
	}

	readonly AudioManager audio;
	readonly Receiver target;

	public ButtonTests()
	{
		// Every resource loads as a clip named by its path past the sixth character; 22050 samples
		// at 44100 Hz last 0.5 s, the wait timed below.
		EngineHost.ResourceLoader = path => AudioClip.Create(path.Substring(6), 22050, 1, 44100, false); // 0.5 s
		audio = new GameObject("Audio").AddComponent<AudioManager>();
		audio._SetData("SE_Click", enumSoundType.SE, false, 1, false);
		audio._SetData("BGM_Main", enumSoundType.BGM);
		target = new GameObject("Target").AddComponent<Receiver>();
	}

	static T Button<T>(Receiver to, string fn) where T : MainButtonManager
	{
		T b = new GameObject("Button").AddComponent<T>();
		b.TargetType = MainButtonManager.enumTargetType.ObjectSelect;
		b.TargetObj = to ? to.gameObject : null;
		b.functionName = fn;
		return b;
	}

	static void Tap(MainButtonManager b)
	{
		b.SendMessage("OnClick");
		EngineHost.Frame(1f / 30f);
	}

	[Fact]
	public void AppButtonPlaysItsSoundAndSendsWhenItEnds()
	{
		BtnActController.ButtonPushFlag(true);
		audio._Play("BGM_Main");
		AppButtonManager b = Button<AppButtonManager>(target, "TakeInt");
		b.PlaySound = "SE_Click";
		b.ArgumentUseFlg = true;
		b.intArgument = 3;

		// The app button plays its sound at once, clears both push flags, and the BGM stops
		// playing.
		Assert.Contains("♪ SE_Click", Capture(() => b.SendMessage("OnClick")));
		Assert.False(BtnActController.AppButtonFlg || BtnActController.GameButtonFlg);
		Assert.False(audio.GetComponentsInChildren<AudioSource>().First(s => s.clip.name == "BGM_Main").isPlaying);
		b.SendMessage("OnClick"); // locked now
		// 0.4 s is still inside the 0.5 s click; by 0.6 s it has ended and exactly one send has
		// arrived, so the locked second click was dropped.
		Run(0.4f);
		Assert.Empty(target.calls);
		Run(0.2f);
		Assert.Equal(new[] { "int 3" }, target.calls);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void ButtonsSendNoneIntStringOrPair(bool app)
	{
		void Click(string fn, bool useArg, bool arr, string s, int n)
		{
			MainButtonManager b = app ? Button<AppButtonManager>(target, fn) : (MainButtonManager)Button<GameButtonManager>(target, fn);
			b.ArgumentUseFlg = useArg;
			b.arrFlg = arr;
			b.strArgument = s;
			b.intArgument = n;
			// Each click opens the flags again first, since a sending app button closes them.
			BtnActController.ButtonPushFlag(true);
			Tap(b);
		}
		Click("NoArg", false, false, "x", 1);
		Click("TakeInt", true, false, "", 2);
		Click("TakeStr", true, false, "x", 3);
		// With arrFlg and a non-empty string the int and the string go together as one array, so 4
		// and x arrive as arr 4|x.
		Click("TakeArr", true, true, "x", 4);
		Click("TakeInt", true, true, "", 5); // a pair needs a string
		Assert.Equal(new[] { "none", "int 2", "str x", "arr 4|x", "int 5" }, target.calls);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TargetsComeFromTagsAndLocksOrEmptyNamesStopTaps()
	{
		Receiver app = new GameObject("App") { tag = "AppManager" }.AddComponent<Receiver>();
		Receiver panel = new GameObject("Panel") { tag = "MainPanel" }.AddComponent<Receiver>();
		GameButtonManager toApp = Button<GameButtonManager>(null, "NoArg");
		toApp.TargetType = MainButtonManager.enumTargetType.AppManager;
		toApp.PlaySound = "SE_Click";
		AppButtonManager toPanel = Button<AppButtonManager>(null, "NoArg");
		toPanel.TargetType = MainButtonManager.enumTargetType.MainPanel;

		BtnActController.ButtonPushFlag(true);
		Assert.Contains("♪ SE_Click", Capture(() => toApp.SendMessage("OnClick")));
		Assert.Single(app.calls); // at once, without waiting for the sound
		Assert.True(BtnActController.GameButtonFlg);
		Tap(toPanel);
		Assert.Single(panel.calls);
		// The tap fills TargetObj with the object that carries the MainPanel tag.
		Assert.Same(panel.gameObject, toPanel.TargetObj);

		// The first flag gates app buttons and the second gates game buttons, so each of the next
		// two taps meets a closed flag and sends nothing.
		BtnActController.ButtonPushFlag(false, true);
		Tap(toPanel);
		BtnActController.ButtonPushFlag(true, false);
		Tap(toApp);
		Assert.Single(panel.calls);
		Assert.Single(app.calls);
		// DoNotUseflags lets the game button send although its flag is closed.
		toApp.DoNotUseflags = true;
		Tap(toApp);
		Assert.Equal(2, app.calls.Count);

		toPanel.functionName = "";
		Tap(toPanel);
		Tap(Button<AppButtonManager>(null, "NoArg")); // ObjectSelect with no object
		Assert.Single(panel.calls);
		// Taps that send nothing leave AppButtonFlg open.
		Assert.True(BtnActController.AppButtonFlg);

		panel.gameObject.tag = "Untagged"; // a tag with no object: the tap locks and sends nothing
		AppButtonManager lost = Button<AppButtonManager>(null, "NoArg");
		lost.TargetType = MainButtonManager.enumTargetType.MainPanel;
		Run(0.1f);
		Tap(lost);
		Assert.False(BtnActController.AppButtonFlg);
		Assert.Single(panel.calls);
		Assert.Empty(EngineHost.Errors);
	}
}

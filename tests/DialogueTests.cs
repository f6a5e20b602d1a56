/*
 * Tests MessageBox on a hand-built scene. The box gets a label, a name sprite, three speaker
 * sprite names and a tap button, and a Listener receives the end message. In TextViewSeting, a
 * leading index of 0 hides the name and 1 shows Name_A. In the text, '#' separates lines, '$' puts
 * a speaker before a line and '@' is a line break. Event_Tap finishes or advances a line, then
 * sends the message after the last one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogueTests : WorldTest
{
	public class Listener : MonoBehaviour
	{
		public int ended;
		void DialogueEnd() { ended++; }
	}

	MessageBox box;
	UILabel label;
	UISprite nameSprite;
	Listener listener;

	public DialogueTests()
	{
		EngineHost.Build(() =>
		{
			box = new GameObject("MessageBox").AddComponent<MessageBox>();
			label = new GameObject("Text").AddComponent<UILabel>();
			nameSprite = new GameObject("Name").AddComponent<UISprite>();
			box.uLbViewTextField = label;
			box.uisCharaName = nameSprite;
			box.stCharaName_UISpriteName = new[] { "Name_A", "Name_B", "Name_C" };
			Scenes.Set(box, "goTapButton", new GameObject("Tap"));
			listener = new GameObject("Scene").AddComponent<Listener>();
		});
		// Registered once here, the callback is sent for each finished text until
		// Set_SendMessage_Init clears it.
		box.Set_SendMessage(listener.gameObject, "DialogueEnd");
	}

	[Fact]
	public void ShowsLinesLetterByLetterAndSendsTheEndMessage()
	{
		box.TextViewSeting(0, "CharaB$Hi@you#Bye", true);
		Assert.True(nameSprite.enabled);
		Assert.Equal("Name_B", nameSprite.spriteName);

		var shown = new List<string> { label.text };
		EngineHost.Frame(1f / 30f); // 0.033 s: under one interval
		Assert.Equal("H", label.text);
		for (int i = 0; i < 30; i++)
		{
			EngineHost.Frame(1f / 30f);
			if (shown.Last() != label.text) shown.Add(label.text);
		}
		// At 30 frames per second one letter appears per interval, and the '@' shows as a newline
		// step of its own.
		Assert.Equal(new[] { "H", "Hi", "Hi\n", "Hi\ny", "Hi\nyo", "Hi\nyou" }, shown);
		Assert.False(box.TextAnimeFlg);

		box.Event_Tap(); // the next line starts; its speaker is kept
		Assert.Equal("B", label.text);
		box.Event_Tap(); // finishes it
		Assert.Equal("Bye", label.text);
		Assert.Equal(0, listener.ended);
		box.Event_Tap();
		Assert.Equal(1, listener.ended);
		Assert.Equal("Name_B", nameSprite.spriteName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithoutAnimationLinesShowWholeAndACleardCallbackSendsNothing()
	{
		box.TextViewSeting(1, "Hello#Who$there", false);
		Assert.Equal("Name_A", nameSprite.spriteName);
		Assert.Equal("Hello", label.text);
		box.Event_Tap();
		Assert.Equal("there", label.text); // an unknown speaker leaves the name as it was
		Assert.Equal("Name_A", nameSprite.spriteName);
		box.Event_Tap();
		Assert.Equal(1, listener.ended);

		box.TextViewSeting(0, "Bye", false); // a new text starts from its first line
		Assert.False(nameSprite.enabled);
		Assert.Equal("Bye", label.text);
		box.Set_SendMessage_Init();
		box.Event_Tap();
		Assert.Equal(1, listener.ended);
		Assert.Empty(EngineHost.Errors);
	}
}

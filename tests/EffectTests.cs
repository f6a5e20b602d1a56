/*
 * Tests Effect_Manager against a panel tagged EffectPanel. Effect_Play clones a fade prefab under
 * the panel, and its TweenAlpha fades over 0.8 s. The effect may then send a named message to a
 * target and destroy itself. Effect_Reverse plays the current effect backward. A new Effect_Play
 * replaces the old effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : WorldTest
{
	public class Listener : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void Faded() { calls.Add("Faded"); }
		void Back() { calls.Add("Back"); }
	}

	readonly GameObject panel;
	readonly Listener listener;

	public EffectTests()
	{
		// Prefabs come from the scene asset loader.
		EngineHost.ResourceLoader = Scenes.Asset;
		panel = new GameObject("EffectPanel") { tag = "EffectPanel" };
		listener = new GameObject("Scene").AddComponent<Listener>();
	}

	/// <summary>
	/// The effect under test is the panel's first child, or null when none was made.
	/// </summary>
	GameObject Effect { get { return panel.transform.childCount > 0 ? panel.transform.GetChild(0).gameObject : null; } }

	[Fact]
	public void FadeOutSendsItsEventThenGoes()
	{
		Effect_Manager.Effect_Play(EffectType.Brack_OUT, true, listener.gameObject, "Faded");
		GameObject fx = Effect;
		UISprite sprite = fx.GetComponent<UISprite>();
		Run(0.4f);
		// After 0.4 s of 0.8 s, alpha is near 0.5 on its way from 0 to 1.
		Assert.InRange(sprite.alpha, 0.4f, 0.6f);
		Assert.Empty(listener.calls);
		Run(0.5f);
		Assert.Equal(new[] { "Faded" }, listener.calls);
		Assert.True(fx == null);
		Assert.Equal(0, panel.transform.childCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(EffectType.Brack_IN, "Effect_Brack(Clone)", 1f, 0f)]
	[InlineData(EffectType.Brack_OUT, "Effect_Brack(Clone)", 0f, 1f)]
	[InlineData(EffectType.White_IN, "Effect_White(Clone)", 1f, 0f)]
	[InlineData(EffectType.White_OUT, "Effect_White(Clone)", 0f, 1f)]
	public void PresetsPickTheirPrefabAndFade(EffectType type, string name, float from, float to)
	{
		Effect_Manager.Effect_Play(type, false); // set up, not started
		TweenAlpha tw = Effect.GetComponent<TweenAlpha>();
		Assert.Equal(name, Effect.name);
		// Every preset uses 0.8 s and Style.Once; only the prefab and the fade direction differ.
		Assert.Equal((from, to, 0.8f, UITweener.Style.Once), (tw.from, tw.to, tw.duration, tw.style));
		Assert.False(tw.enabled);
		Effect_Manager.Effect_TweenAlphaPlaySetting(true);
		Run(0.7f);
		Assert.NotNull(Effect);
		Run(0.2f);
		Assert.Null(Effect); // no event: it only goes
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithoutDestroyTheEffectStaysAndReverseSendsItsOwnEvent()
	{
		Effect_Manager.Effect_Play(EffectType.White_IN, false, listener.gameObject, "Faded");
		GameObject fx = Effect;
		UISprite sprite = fx.GetComponent<UISprite>();
		Run(1f);
		Assert.Equal(new[] { "Faded" }, listener.calls);
		Assert.True(fx != null);
		Assert.Equal(0f, sprite.alpha);

		// Reversing fades alpha back from 0 to 1 and sends "Back" to the same listener. Passing
		// false keeps the effect afterwards.
		Effect_Manager.Effect_Reverse("Back", false);
		Run(1f);
		Assert.Equal(1f, sprite.alpha);
		Assert.Equal(new[] { "Faded", "Back" }, listener.calls);
		Assert.True(fx != null);

		Effect_Manager.Effect_Reverse(true); // clears the event
		Run(0.2f);
		Assert.Equal(2, listener.calls.Count);
		Assert.True(fx == null);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithoutAnEffectPanelNothingIsMadeAndTheEarlierEffectGoes()
	{
		Effect_Manager.Effect_Play(EffectType.Brack_OUT);
		Effect_Manager.Effect_Play(EffectType.White_OUT); // replaces the first
		EngineHost.Frame(1f / 30f);
		Assert.Equal(1, panel.transform.childCount);
		GameObject fx = Effect;
		Assert.Equal("Effect_White(Clone)", fx.name);

		// Without a tagged panel no new effect is made. The earlier effect is still destroyed, and
		// Effect_Reverse sends nothing.
		panel.tag = "Untagged";
		Effect_Manager.Effect_Play(EffectType.Brack_IN, true, listener.gameObject, "Faded");
		Effect_Manager.Effect_Reverse("Faded");
		Run(1f);
		Assert.True(fx == null);
		Assert.DoesNotContain(EngineHost.SceneObjects, g => g.name.StartsWith("Effect_"));
		Assert.Empty(listener.calls);
		Assert.Empty(EngineHost.Errors);
	}
}

/*
 * Unit tests for MyMethod helpers on bare GameObjects. They cover instancing a prefab or resource
 * under a parent, and setters for depth, rotation, a GameButtonManager and a TweenAlpha. They also
 * cover clearing a component's object fields and the number and text helpers. Holder gives
 * _InstantiateObjectSDestroy a GameObject, a Transform and a string field to clear.
 */
using System;
using MyLibrary;
using UnityEngine;
using Xunit;

public class LibraryTests : WorldTest
{
	public class Holder : MonoBehaviour
	{
		public GameObject Effect;
		public Transform Parent;
		public string Label;
	}

	[Fact]
	public void InstancesArePlacedUnderTheirParent()
	{
		// The loader serves only UI/Popup; any other path yields null, and _ObjectInstanceStart
		// then throws ArgumentException.
		EngineHost.ResourceLoader = path =>
		{
			if (path != "UI/Popup") return null;
			GameObject p = new GameObject("Popup");
			p.AddComponent<UISprite>().depth = 3;
			return p;
		};
		Transform parent = new GameObject("Panel").transform;
		// The two Vector3 arguments are local scale, then local position. When they are omitted,
		// scale is one and position is zero.
		GameObject a = MyMethod._ObjectInstanceStartRetrun(new GameObject("Item"), parent, new Vector3(2, 2, 1), new Vector3(5, 6, 0));
		GameObject b = MyMethod._ObjectInstanceStartRetrun("UI/Popup", parent);
		MyMethod._ObjectInstanceStart("UI/Popup", parent, Vector3.one, new Vector3(0, -10, 0));

		Assert.Equal(3, parent.childCount);
		Assert.Equal("Item(Clone)", a.name);
		Assert.Same(parent, a.transform.parent);
		Assert.Equal(new Vector3(2, 2, 1), a.transform.localScale);
		Assert.Equal(new Vector3(5, 6, 0), a.transform.localPosition);
		Assert.Equal("Popup(Clone)", b.name);
		Assert.Equal(3, b.GetComponent<UISprite>().depth);
		Assert.Equal(Vector3.one, b.transform.localScale);
		Assert.Equal(Vector3.zero, b.transform.localPosition);
		Assert.Equal(new Vector3(0, -10, 0), parent.GetChild(2).localPosition);
		Assert.Throws<ArgumentException>(() => MyMethod._ObjectInstanceStart("UI/Missing", parent));
	}

	[Fact]
	public void SettersChangeOnlyWhatTheObjectHas()
	{
		GameObject sprite = new GameObject("Sprite");
		sprite.AddComponent<UISprite>();
		GameObject bare = new GameObject("Bare");
		MyMethod._setDepth(ref sprite, 7);
		// A GameObject without a UISprite is left as it is.
		MyMethod._setDepth(ref bare, 7);
		Assert.Equal(7, sprite.GetComponent<UISprite>().depth);
		bare.transform.parent = new GameObject("Turned").transform;
		bare.transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
		MyMethod._setLocalRotate(ref bare, new Vector3(0, 0, 90));
		Assert.Equal(new Vector3(0, 0, 90), bare.transform.localRotation.eulerAngles);
		// The local rotation is set, so a parent turned 30 degrees makes the world rotation 120.
		Assert.Equal(new Vector3(0, 0, 120), bare.transform.rotation.eulerAngles);

		GameObject button = new GameObject("Button");
		GameButtonManager gbm = button.AddComponent<GameButtonManager>();
		MyMethod._setGbm(ref button, "Select", "x", 4, true);
		Assert.Equal(("Select", "x", 4, true), (gbm.functionName, gbm.strArgument, gbm.intArgument, gbm.arrFlg));
		// A null function name leaves the existing settings. A GameObject without a
		// GameButtonManager throws.
		MyMethod._setGbm(ref button, null);
		Assert.Equal("Select", gbm.functionName);
		Assert.Throws<NullReferenceException>(() => MyMethod._setGbm(ref bare, "Select"));
	}

	[Fact]
	public void TweenAlphaFadesTheWidgetAndRestartsWhenReused()
	{
		GameObject go = new GameObject("Fade");
		UISprite sprite = go.AddComponent<UISprite>();
		// The arguments are duration, from and to: 1 s from 1 to 0. Alpha is near 0.5 after 0.5 s,
		// and the tween disables itself at the end.
		MyMethod._setTweenAlpha(ref go, 1f, 1f, 0f);
		Run(0.5f);
		Assert.InRange(sprite.alpha, 0.45f, 0.55f);
		Run(0.6f);
		Assert.Equal(0f, sprite.alpha);
		Assert.False(go.GetComponent<TweenAlpha>().enabled);

		// The same TweenAlpha is reused, and the new 0.5 s fade from 0 to 1 starts over.
		MyMethod._setTweenAlpha(ref go, 0.5f, 0f, 1f);
		Run(0.25f);
		Assert.InRange(sprite.alpha, 0.4f, 0.6f);
		Run(0.3f);
		Assert.Equal(1f, sprite.alpha);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void InstanceCleanupNullsFieldsAndDestroysGameObjects()
	{
		GameObject fx = new GameObject("Fx"), parent = new GameObject("Parent");
		Holder h = new GameObject("Holder").AddComponent<Holder>();
		(h.Effect, h.Parent, h.Label) = (fx, parent.transform, "x");
		// The names list the fields to clear; an unknown name is skipped and the other fields
		// stay.
		MyMethod._InstantiateObjectSDestroy(ref h, "Label", "Nope");
		Assert.Null(h.Label);
		Assert.Same(fx, h.Effect);

		// With no names every field is cleared, and a referenced GameObject is also destroyed at
		// the end of the frame.
		MyMethod._InstantiateObjectSDestroy(ref h);
		Assert.Null((object)h.Effect);
		Assert.Null((object)h.Parent);
		Assert.True(fx != null); // destroyed at the end of the frame
		EngineHost.Frame(1f / 30f);
		Assert.True(fx == null);
		Assert.True(parent != null); // a Transform is only let go
		Assert.True(h != null && h.gameObject != null); // the script's own object stays
	}

	[Fact]
	public void NumberAndTextHelpers()
	{
		Assert.Equal(6f, MyMethod.GreatestCommonDivisor(12, 18));
		Assert.Equal(6f, MyMethod.GreatestCommonDivisor(18, 12));
		Assert.Equal(1f, MyMethod.GreatestCommonDivisor(7, 5));
		Assert.Equal(0.5f, MyMethod.GreatestCommonDivisor(1f, 2.5f));
		Assert.Equal(5f, MyMethod.GreatestCommonDivisor(0, 5));

		Assert.Equal(1.3, MyMethod.ToHalfAdjust(1.25, 1));
		// Halves round away from zero, so -1.25 goes to -1.3 and 2.5 to 3.
		Assert.Equal(-1.3, MyMethod.ToHalfAdjust(-1.25, 1));
		Assert.Equal(1.2, MyMethod.ToHalfAdjust(1.24, 1));
		Assert.Equal(3.0, MyMethod.ToHalfAdjust(2.5, 0));
		Assert.Equal(0.0, MyMethod.ToHalfAdjust(0, 2));

		Assert.Equal(1.23f, MyMethod.FloatRoundDown(1.239f, 2));
		// Rounds toward negative infinity, so -1.234 becomes -1.24.
		Assert.Equal(-1.24f, MyMethod.FloatRoundDown(-1.234f, 2));

		Assert.Equal("a\nb", MyMethod._TextReplacement("a@b"));
		Assert.Equal("a\nb", MyMethod._TextReplacement("a/b", '/'));
		Assert.Equal("", MyMethod._TextReplacement(""));
	}
}

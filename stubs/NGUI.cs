// Stand-in for NGUI: widgets (UIWidget, UISprite, UILabel), the atlas' sprite list, UIButtonColor,
// and the tweens (UITweener, TweenAlpha, TweenColor, TweenPosition). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
}

/// <summary>
/// UIButtonColor does nothing here; in NGUI it tints its target widget as the button is hovered,
/// pressed or disabled.
/// </summary>
public class UIButtonColor : MonoBehaviour { }

/// <summary>Moves a value from its start to its end over duration after delay; at the end it sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// Only Once exists here; NGUI also offers Loop and PingPong, which restart or reverse the
	/// tween instead of ending it.
	/// </summary>
	public enum Style { Once }
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor, direction = 1f, startTime;
	bool begun;

	public void Play() { Play(true); }
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}
	public void PlayReverse() { Play(false); }
	public void ResetToBeginning()
	{
		begun = false;
		factor = direction < 0f ? 1f : 0f;
		OnUpdate(factor);
	}

	void Update()
	{
		if (!begun) { begun = true; startTime = Time.time + delay; }
		if (Time.time < startTime) return;
		factor += duration > 0f ? direction * Time.deltaTime / duration : direction;
		bool finished = factor >= 1f || factor <= 0f;
		factor = Math.Min(1f, Math.Max(0f, factor));
		OnUpdate(factor);
		if (!finished) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished)) EngineHost.Send(eventReceiver, callWhenFinished, false, null, false);
	}

	protected abstract void OnUpdate(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.alpha = from + (to - from) * f;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}

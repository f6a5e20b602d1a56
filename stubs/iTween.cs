// Stand-in for iTween: ValueTo (from, to, time, delay, onupdate, oncomplete, oncompletetarget) as a
// linear tween run by a component on the target, and Stop() for every running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	internal static readonly List<iTween> running = new List<iTween>();
	Hashtable args;
	float elapsed;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		running.Add(tween);
	}

	public static void Stop()
	{
		foreach (iTween tween in running) { tween.enabled = false; Destroy(tween); }
		running.Clear();
	}

	float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	GameObject Target(string key) { return args[key] as GameObject ?? gameObject; }

	void Update()
	{
		float delay = Number("delay", 0f), time = Number("time", 1f);
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		// Progress here is linear and any easetype argument is ignored, unlike iTween, whose
		// default easing is not linear.
		float p = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		object from = args["from"];
		double a = Convert.ToDouble(from), b = Convert.ToDouble(args["to"]);
		if (args.ContainsKey("onupdate")) Target("onupdatetarget").SendMessage((string)args["onupdate"], Convert.ChangeType(a + (b - a) * p, from.GetType()));
		if (p < 1f) return;
		running.Remove(this);
		enabled = false;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
	}
}

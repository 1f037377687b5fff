// Replacement for the LeanTween tween library, written from the game's calls: it moves an LTRect
// or fades its alpha over time, eased as asked, once each frame of the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A rect that tweens move, with the alpha that they fade.</summary>
public class LTRect
{
	public Rect rect;
	public float alpha = 1;

	public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public enum LeanTweenType { linear, easeOutQuad }

/// <summary>One tween; each setter returns it, so that they chain.</summary>
public class LTDescr
{
	internal LTRect target;
	internal bool fades;
	internal Vector2 from;
	internal Vector2 to;
	internal float time;
	float delay;
	float passed;
	bool started;
	LeanTweenType ease;
	Action<object> onComplete;
	object onCompleteParam;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnComplete(Action<object> onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

	/// <summary>Moves on by the frame's time; true when it has ended and called its completion.</summary>
	internal bool Update(float deltaTime)
	{
		passed += deltaTime;
		if (passed < delay)
			return false;
		if (!started)
		{
			started = true;
			from = fades ? new Vector2(target.alpha, 0) : new Vector2(target.rect.x, target.rect.y);
		}
		float t = time <= 0 ? 1 : Math.Min(1, (passed - delay) / time);
		Vector2 value = from + (to - from) * (ease == LeanTweenType.easeOutQuad ? t * (2 - t) : t);
		if (fades)
			target.alpha = value.x;
		else
		{
			target.rect.x = value.x;
			target.rect.y = value.y;
		}
		if (t < 1)
			return false;
		if (onComplete != null)
			onComplete(onCompleteParam);
		return true;
	}
}

/// <summary>Starts tweens, and runs them from a behaviour of its own in the scene, as the library does.</summary>
public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	public static LTDescr move(LTRect ltRect, Vector2 to, float time)
	{
		return Add(new LTDescr { target = ltRect, to = to, time = time });
	}

	/// <summary>Options in pairs: "ease" with a LeanTweenType, "delay" with seconds.</summary>
	public static LTDescr move(LTRect ltRect, Vector2 to, float time, object[] optional)
	{
		LTDescr tween = move(ltRect, to, time);
		for (int i = 0; i + 1 < optional.Length; i += 2)
		{
			if ((string)optional[i] == "ease")
				tween.setEase((LeanTweenType)optional[i + 1]);
			else if ((string)optional[i] == "delay")
				tween.setDelay(Convert.ToSingle(optional[i + 1]));
		}
		return tween;
	}

	public static LTDescr alpha(LTRect ltRect, float to, float time)
	{
		return Add(new LTDescr { target = ltRect, fades = true, to = new Vector2(to, 0), time = time });
	}

	static LTDescr Add(LTDescr tween)
	{
		// The runner goes with its scene, and the tweens of that scene with it.
		if (!runner)
		{
			tweens.Clear();
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.Update(Time.deltaTime))
				tweens.Remove(tween);
	}
}

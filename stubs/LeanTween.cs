// Stand-in for the LeanTween tween library: tweens an object's alpha, x, y or turn about z toward a
// target, eased, one step each frame of the engine stand-in; onComplete is called once at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeOutBounce
}

public class LTDescr
{
	internal GameObject gameObject;
	internal Func<float> get;
	internal Action<float> set;
	internal float from;
	internal float to;
	internal float time;
	internal float passed;
	internal bool begun;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		var renderer = gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		return Add(gameObject, to, time, () => renderer.color.a, a => renderer.color.a = a);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		var transform = gameObject.transform;
		return Add(gameObject, to, time, () => transform.position.x, x => transform.position = new Vector3(x, transform.position.y, transform.position.z));
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		var transform = gameObject.transform;
		return Add(gameObject, to, time, () => transform.position.y, y => transform.position = new Vector3(transform.position.x, y, transform.position.z));
	}

	/// <summary>Turns about z to the target's z angle.</summary>
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		var transform = gameObject.transform;
		// Only the target's z is tweened here, while LeanTween itself tweens all three Euler
		// angles of the target.
		return Add(gameObject, to.z, time, () => transform.rotation.angle, z => transform.rotation = Quaternion.AngleAxis(z, Vector3.forward));
	}

	/// <summary>Drops the object's tweens without calling their onComplete.</summary>
	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(tween => tween.gameObject == gameObject);
	}

	static LTDescr Add(GameObject gameObject, float to, float time, Func<float> get, Action<float> set)
	{
		var tween = new LTDescr { gameObject = gameObject, to = to, time = time, get = get, set = set };
		tweens.Add(tween);
		return tween;
	}

	/// <summary>Moves every tween one frame on, then calls onComplete for those that ended.</summary>
	internal static void Update()
	{
		var ended = new List<LTDescr>();
		foreach (var tween in tweens.ToArray())
		{
			if (tween.gameObject.destroyed)
			{
				tweens.Remove(tween);
				continue;
			}
			if (!tween.begun)
			{
				tween.begun = true;
				tween.from = tween.get();
			}
			tween.passed += Time.deltaTime;
			var t = Math.Min(1, tween.passed / tween.time);
			tween.set(t >= 1 ? tween.to : tween.from + (tween.to - tween.from) * Ease(tween.ease, t));
			if (t >= 1)
			{
				tweens.Remove(tween);
				ended.Add(tween);
			}
		}
		foreach (var tween in ended)
			if (tween.onComplete != null)
				tween.onComplete();
	}

	static float Ease(LeanTweenType ease, float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeInCubic:
				return t * t * t;
			case LeanTweenType.easeOutCubic:
				return 1 - (1 - t) * (1 - t) * (1 - t);
			case LeanTweenType.easeInOutCubic:
				return t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
			case LeanTweenType.easeOutBounce:
				if (t < 1 / 2.75f)
					return 7.5625f * t * t;
				if (t < 2 / 2.75f)
					return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f)
					return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			default:
				return t;
		}
	}
}

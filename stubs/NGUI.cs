// Stand-in for the NGUI interface kit (not NGUI's code): labels, sprites, sliders, tweens, play
// tweens, spring panels and button messages, with the members that the scripts and the host use.
// Nothing is drawn; tweens move their values each frame in real frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
}

public static class NGUITools
{
	public static float soundVolume = 1f;
}

/// <summary>A handler wired in the inspector: a method of a target behaviour, by name.</summary>
public class EventDelegate
{
	MonoBehaviour target;
	string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	internal void Execute() { Engine.Call(target, methodName); }
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float currentValue = 1f;

	/// <summary>A change sets current and calls the onChange handlers.</summary>
	public float value
	{
		get { return currentValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (currentValue == value) return;
			currentValue = value;
			UIProgressBar before = current;
			current = this;
			foreach (EventDelegate d in onChange) d.Execute();
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float factor;
	bool forward = true, running;
	internal Action onFinished;

	public void Play(bool forward)
	{
		this.forward = forward;
		running = true;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Apply(factor);
	}

	void Update()
	{
		if (!running) return;
		factor = Mathf.Clamp01(factor + (forward ? 0.02f : -0.02f) / Mathf.Max(duration, 0.0001f));
		Apply(factor);
		if (factor == (forward ? 1f : 0f))
		{
			running = false;
			if (onFinished != null) onFinished();
		}
	}

	protected abstract void Apply(float f);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.forward = true;
		tween.factor = 0f;
		tween.Play(true);
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 from, Vector3 to)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = from;
		tween.to = to;
		tween.Apply(0f);
		return tween;
	}
}

/// <summary>Nothing is drawn, so the colour is not kept; the tween only runs its time.</summary>
public class TweenColor : UITweener
{
	protected override void Apply(float f) { }

	public static TweenColor Begin(GameObject go, float duration, Color from, Color to)
	{
		return Begin<TweenColor>(go, duration);
	}
}

/// <summary>Plays the tweens of its target, showing the target first when asked and hiding it when they finish.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeSelf)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		bool hide = (int)disableWhenFinished == (forward ? 1 : -1);
		List<UITweener> tweens = new List<UITweener>();
		Collect(go.transform, tweens);
		int running = tweens.Count;
		foreach (UITweener tween in tweens)
		{
			tween.onFinished = () => { if (--running == 0 && hide) go.SetActive(false); };
			tween.ResetToBeginning();
			tween.Play(forward);
		}
		if (tweens.Count == 0 && hide) go.SetActive(false);
	}

	static void Collect(Transform t, List<UITweener> tweens)
	{
		foreach (UITweener tween in t.gameObject.GetComponents<UITweener>()) tweens.Add(tween);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), tweens);
	}

	void OnClick()
	{
		Play(true);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	/// <summary>Moves the object's localPosition toward pos, faster with more strength.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * 0.02f);
		if (Vector3.Distance(transform.localPosition, target) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}

/// <summary>A click sends functionName to the target (this object when none is set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

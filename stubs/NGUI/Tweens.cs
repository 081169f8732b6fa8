// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenAlpha, TweenPosition, TweenTransform): linear, on
// unscaled time; at the end a tween turns itself off and runs its onFinished list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float m_Factor;
	bool m_Forward = true;
	bool m_Begun;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// Runs in the given direction from where it is; it samples at once and moves from the next frame.
	public void Play(bool forward)
	{
		m_Forward = forward;
		if (!enabled)
		{
			enabled = true;
			m_Begun = false;
		}
		Update();
	}

	// Back to the start of its direction (and shows it), without playing.
	public void ResetToBeginning()
	{
		m_Begun = false;
		m_Factor = m_Forward ? 0f : 1f;
		Sample(m_Factor);
	}

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		if (!m_Begun)
		{
			delta = 0f;
			m_Begun = true;
		}
		float step = duration > 0f ? delta / duration : 2f;
		m_Factor += m_Forward ? step : -step;
		if (m_Factor >= 0f && m_Factor <= 1f)
		{
			Sample(m_Factor);
			return;
		}
		m_Factor = Mathf.Clamp01(m_Factor);
		Sample(m_Factor);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	void OnDisable() { m_Begun = false; }

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

// Fades the widget or panel on its object; without one it only keeps the value.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set
		{
			m_Value = value;
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
		}
	}

	protected override void Sample(float factor) { value = Mathf.Lerp(from, to, factor); }
}

// Moves its object between the local positions of two other transforms.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void Sample(float factor)
	{
		if (from != null && to != null) transform.localPosition = Vector3.Lerp(from.localPosition, to.localPosition, factor);
	}
}

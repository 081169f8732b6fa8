// Stand-in for NGUI's controls and layout (UIButton, UIToggle, UISlider, UIScrollView, UIDragScrollView,
// SpringPanel, UIGrid, UIRoot, NGUITools): they keep their state; a disabled button turns a touch away.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state { get; set; }

	public void SetState(State state, bool instant) { this.state = state; }
}

// A button: a touch runs its onClick list (the handlers the scene wired), unless the button is off.
public class UIButton : UIButtonColor, IClickGate
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool Blocks { get { return !enabled; } }

	void OnClick() { EventDelegate.Execute(onClick); }
}

// A check box; toggles sharing a group number other than 0 are radio buttons: one on turns the others off.
public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> s_Enabled = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set { if (group == 0 || value) Set(value); }
	}

	public void Set(bool state)
	{
		if (m_Value == state) return;
		if (state && group != 0)
			foreach (UIToggle t in s_Enabled.ToArray())
				if (t != this && t.group == group && t.isActiveAndEnabled) t.Set(false);
		m_Value = state;
		UIToggle before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}

	void OnEnable()
	{
		s_Enabled.RemoveAll(t => t.gameObject == null);
		if (!s_Enabled.Contains(this)) s_Enabled.Add(this);
	}
	void OnDisable() { s_Enabled.Remove(this); }
	void OnClick() { if (enabled) value = !value; }
}

public class UISlider : MonoBehaviour
{
	float m_Value;

	public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

// Springs a scroll view to a position; here it arrives at once.
public class SpringPanel : MonoBehaviour
{
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		go.transform.localPosition = pos;
		return sp;
	}
}

// A grid of cells; nothing is drawn, so it only keeps its cell width.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}

public static class NGUITools
{
	// The nearest T on the object or its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.gameObject.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}
}

// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UI2DSprite, UIPanel) and its callback
// wrapper EventDelegate: they keep what the scripts set and draw nothing; labels and sprites are listed on screen.
using System.Collections.Generic;
using UnityEngine;

// A callback as NGUI's inspector wires it into a toggle's or a tween's event list.
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback m_Callback;

	public EventDelegate(Callback call) { m_Callback = call; }

	public bool Execute()
	{
		if (m_Callback == null) return false;
		m_Callback();
		return true;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget, IShown
{
	string m_Text = "";

	public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

	public string Shown { get { return "label \"" + text + "\""; } }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	float m_FillAmount = 1f;

	public Flip flip { get; set; }
	public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite, IShown
{
	string m_SpriteName = "";

	public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value ?? ""; } }

	public string Shown { get { return "sprite " + spriteName; } }
}

public class UI2DSprite : UIBasicSprite { }

// A clipping panel: SetRect keeps the clip region (centre x, y and size) it is given.
public class UIPanel : UIRect
{
	float m_Alpha = 1f;

	public override float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	public Rect clipRegion { get; private set; }

	public void SetRect(float x, float y, float width, float height) { clipRegion = new Rect(x, y, width, height); }
}

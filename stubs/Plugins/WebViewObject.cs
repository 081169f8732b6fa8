// Stand-in for the unity-webview plug-in's WebViewObject (global namespace): it prints the URL it loads and
// keeps its margins and visibility; no page is shown.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public bool Visible { get; private set; }
	public int[] Margins { get; private set; } = new int[4];

	public void Init(Action<string> callback, bool transparent)
	{
	}

	public void LoadURL(string url)
	{
		Url = url;
		Engine.Print("[webview] " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
	}

	public void SetVisibility(bool visible)
	{
		Visible = visible;
	}
}

// Stand-in for the Vungle ads plug-in (global namespace): init and the events the game subscribes to; the game
// shows no Vungle ad, so nothing raises them.
using System;
using UnityEngine;

public enum VungleAdOrientation
{
	Portrait,
	LandscapeLeft,
	LandscapeRight,
	PortraitUpsideDown,
	Landscape,
	All,
	MatchVideo,
	AutoRotate
}

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
	public double TimeWatched { get; set; }
}

public static class Vungle
{
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action onAdStartedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
	}
}

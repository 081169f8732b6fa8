// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is "shown" by printing a line; its result comes
// on the next frame. A test may set Advertisement.Ready and Advertisement.Result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool Ready = true;
		public static ShowResult Result = ShowResult.Finished;

		public static bool IsReady()
		{
			return Ready;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = Ready ? Result : ShowResult.Failed;
			Engine.Print("[unityads] ad shown" + (placementId == null ? "" : " " + placementId) + ": " + result);
			Action<ShowResult> callback = options == null ? null : options.resultCallback;
			if (callback != null)
				Engine.Later(() => callback(result));
		}
	}
}

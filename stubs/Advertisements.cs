// Stand-in for the Unity Ads service: it plays no ad. IsReady says yes once initialized, unless
// its caller set ready to false. Show reports its result at once: Finished, the video watched to
// the end, unless its caller set another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static ShowResult result = ShowResult.Finished;
		public static bool ready = true;

		public static bool isSupported => true;

		public static void Initialize (string gameId, bool testMode) { initialized = true; }

		public static bool IsReady (string placementId) => initialized && ready;

		public static void Show (string placementId, ShowOptions options) { options.resultCallback (result); }
	}
}

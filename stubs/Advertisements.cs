// Stand-in for Unity's ad service (UnityEngine.Advertisements), which is not rebuilt: an ad is
// always ready and a shown ad reports Finished, unless a test's own call says otherwise.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool ready = true;
		static ShowResult result = ShowResult.Finished;

		/// <summary>For tests only: whether ads are ready and what a shown ad reports.</summary>
		public static void SetForTests(bool isReady, ShowResult showResult)
		{
			ready = isReady;
			result = showResult;
		}

		public static bool IsReady(string placementId) => ready;
		public static void Show() { }
		public static void Show(string placementId) { }
		public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
	}
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): a video shown for a placement is watched
// to the end, and the caller's resultCallback hears ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public partial class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static partial class Advertisement {
		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Output("[ad] video " + placementId + " watched to the end");
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

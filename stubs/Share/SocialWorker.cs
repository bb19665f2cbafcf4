// Stand-in for the SocialWorker (SWorker) share plug-in: posts to Twitter and LINE through the
// device's share apps. Prints what it would post; the result comes back as the plug-in's result
// number (0 Success, 1 NotAvailable, 2 Error: SWorker.SocialWorkerResult in the game).
using System;
using UnityEngine;

namespace SWorker {
	public static partial class SocialWorker {
		public static void PostTwitter(string message, string url, Action<int> onResult) {
			Debug.Output("[share] Twitter: " + message + " " + url);
			onResult(0);
		}
		public static void PostLine(string message, Action<int> onResult) {
			Debug.Output("[share] LINE: " + message);
			onResult(0);
		}
	}
}

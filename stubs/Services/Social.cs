// Stand-in for UnityEngine.Social and the Game Center platform: sign-in, achievement reports, the
// achievements screen and the reset. Prints what it was asked; reports succeed once signed in.
using System;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	internal sealed class LocalUser : ILocalUser {
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Debug.Output("[social] signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public static partial class GameCenterPlatform {
		public static void ResetAllAchievements(Action<bool> callback) {
			Debug.Output("[social] reset all achievements");
			callback(Social.localUser.authenticated);
		}
	}
}

namespace UnityEngine {
	public static partial class Social {
		static readonly SocialPlatforms.LocalUser user = new SocialPlatforms.LocalUser();
		public static SocialPlatforms.ILocalUser localUser { get { return user; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Output("[social] achievement " + achievementID + " " + progress + "%");
			callback(user.authenticated);
		}
		public static void ShowAchievementsUI() { Debug.Output("[social] show achievements"); }
	}
}

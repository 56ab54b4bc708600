// Stand-in for the Google Play Games sign-in service and Unity's social API that it plugs into: sign-in succeeds unless a test makes it fail, boards shown are logged, reported scores are kept per board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		/// <summary>Set by a test to make every sign-in fail.</summary>
		public static bool SignInFails;
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		bool signedIn;

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public static void Reset() {
			Instance = new PlayGamesPlatform();
			SignInFails = false;
			Social.Active = null;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) {
			signedIn = !SignInFails;
			Engine.Log.Add("Authenticate " + (signedIn ? "signed in" : "failed"));
			callback(signedIn);
		}

		public bool IsAuthenticated() {
			return signedIn;
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Engine.Log.Add("ShowLeaderboardUI " + leaderboardId);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (signedIn) Scores[board] = score;
			callback(signedIn);
		}
	}
}

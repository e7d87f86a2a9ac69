// Stand-in for Unity's social platform API (UnityEngine.Social, UnityEngine.SocialPlatforms
// ILocalUser, IAchievement): there is no game service here. The local user stays signed out, signing
// in and reporting are answered "failed", the achievement list is empty and no UI is shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }

			public void Authenticate(Action<bool> callback)
			{
				if (callback != null) callback(false);
			}
		}

		static readonly ILocalUser localUser_ = new LocalUser();
		public static ILocalUser localUser { get { return localUser_; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) callback(false);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null) callback(new IAchievement[0]);
		}

		public static void ShowAchievementsUI()
		{
		}
	}
}

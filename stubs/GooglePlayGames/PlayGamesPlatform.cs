// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): there is no sign-in service
// here; signing in is answered "failed".
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance_ = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance_; } }

		public static PlayGamesPlatform Activate()
		{
			return instance_;
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			if (callback != null) callback(false);
		}

		public void SignOut()
		{
		}
	}
}

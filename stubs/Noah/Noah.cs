// Stand-in for the Noah ad/offer-wall SDK (NoahUnity.Noah and its nested types): there is no ad
// service here. Nothing connects, no banner, offer wall, review or reward view is shown, no offer is
// available and no Noah ID is assigned; a call that takes a callback is answered FAILED.
using System;
using System.Collections;
using UnityEngine;

namespace NoahUnity
{
	public class Noah
	{
		public enum ResultState
		{
			NOT_IMPLEMENTED = -1,
			FAILED = 0,
			SUCCEEDED = 1,
			SUCCEEDED_WITH_UPDATE = 2,
			ResultState_SUCCESS = 100,
			SUCCESS = 101,
			SUCCESS_FIRST = 102,
			ERR_NO_SYSTEM = 900,
		}

		public enum Orientation
		{
			PORTRAIT,
			UPSIDE_DOWN,
			BOTH_PORTRAIT,
			LANDSCAPE,
			LANDSCAPE_LEFT,
			BOTH_LANDSCAPE,
			PORTRAIT_OVERRIDABLE,
		}

		public enum BannerSize
		{
			BANNERSIZE_320X50,
			BANNERSIZE_320X50HD,
			BANNERSIZE_468X38,
			BANNERSIZE_468X38HD,
			BANNERSIZE_NOAH,
		}

		public enum BannerEffect
		{
			SLIDE,
			SLIDE_BELOW,
		}

		public enum RewardEffect
		{
			NOTICE,
		}

		public delegate void Callback(Hashtable result);

		static readonly Noah instance_ = new Noah();
		public static Noah Instance { get { return instance_; } }

		bool debugMode_;
		bool suspended_;

		public static ResultState ConvertResultState(int value)
		{
			return Enum.IsDefined(typeof(ResultState), value) ? (ResultState)value : ResultState.FAILED;
		}

		public Vector2 GetBannerSize(BannerSize size)
		{
			switch (size)
			{
				case BannerSize.BANNERSIZE_320X50HD: return new Vector2(640f, 100f);
				case BannerSize.BANNERSIZE_468X38: return new Vector2(468f, 38f);
				case BannerSize.BANNERSIZE_468X38HD: return new Vector2(936f, 76f);
				default: return new Vector2(320f, 50f);
			}
		}

		public bool GetOfferFlag() { return false; }
		public string GetNoahID() { return string.Empty; }

		public void SetDebugMode(bool isDebug) { debugMode_ = isDebug; }
		public void Suspend() { suspended_ = true; }
		public void Resume() { suspended_ = false; }
		public void Close() { }

		public void Connect(string consumerKey, string secretKey, string actionId, Callback callback, Callback errorCallback) { answer_(callback); }
		public void Commit(string actionId, Callback callback) { answer_(callback); }
		public void SetGUID(string guid, Callback callback) { answer_(callback); }
		public void SetBannerEffect(BannerEffect effect) { }
		public void ShowBannerView(BannerSize size, int x, int y, Callback callback) { answer_(callback); }
		public void CloseBanner() { }
		public void SetOfferWebViewOrientation(Orientation orientation) { }
		public void Offer(string guid, Orientation orientation, Callback callback) { answer_(callback); }
		public void Widget(string guid, Orientation orientation, Callback callback) { answer_(callback); }
		public void SetRewardEffect(RewardEffect effect) { }
		public void GetRewardView(int x, int y, Callback callback) { answer_(callback); }
		public void Review(Callback callback) { answer_(callback); }
		public void AdAlert() { }

		static void answer_(Callback callback)
		{
			if (callback != null)
			{
				callback(new Hashtable { { "result", ((int)ResultState.FAILED).ToString() } });
			}
		}
	}

	/// <summary>The size the screen is drawn at, which banner sizes are measured against: the screen's own.</summary>
	public static class ScreenInfo
	{
		public static int GetRenderScreenWidth() { return Screen.width; }
	}
}

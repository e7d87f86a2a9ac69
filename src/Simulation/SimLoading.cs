/*
 * Reference-counted loading indicator held in a singleton: Show raises the count and Hide lowers
 * it. While the count is positive and loading is not ignored, Update adds unscaled time each
 * frame, and once that time reaches _waitCount the prefab loaded by Setup appears on the system
 * panel with a download or connect label. When the count drops to zero or ignoring starts, the
 * object is destroyed. Nothing appears until Setup has run, because Update and updateDisplay_ both
 * return early before it. A single tips sequence can be started and destroyed alongside the
 * indicator.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimLoading : SysSingletonBase<SimLoading>
	{
		public static void Show(bool immediate=false)
		{
			instance.refCount_++;
			if (immediate && ignoreLoading == false)
			{
				// Putting the timer at the threshold shows the indicator at once, and later
				// Updates keep it shown because counter_ >= _waitCount still holds while the count
				// stays positive.
				instance.counter_ = instance._waitCount;
				instance.updateDisplay_(true);
			}
		}
		public static void Hide()
		{
			instance.refCount_--;
			// Any count at or below zero hides the indicator, and the next Update also resets the
			// timer.
			if (refCount <= 0)
			{
				instance.updateDisplay_(false);
			}
		}
		public static int refCount{get{ return instance.refCount_; } set{instance.refCount_=value;}}
		public static bool ignoreLoading{get{ return instance.ignoreLoading_; } set{instance.ignoreLoading_=value;}}
		public static bool download{get{ return instance.download_; }set{instance.download_=value;}}

		public static void Setup()
		{
			instance.setup_();
		}
		
		public static void ShowTips(SimLoadingTipsType loadingType)
		{
			// A call while a sequence already exists is ignored, even if it asks for a different
			// type.
			if (instance.tips_ == null)
			{
				instance.tips_ = new SimSeqLoadingTip(loadingType);
			}
		}
		public static void HideTips()
		{
			if (instance.tips_ != null)
			{
				instance.tips_.Destroy();
				instance.tips_ = null;
			}
		}
		
		/// <summary>
		/// Seconds of continuous loading before the indicator appears; at 0.5, a request that ends
		/// after 0.3 s never shows it.
		/// </summary>
		[SerializeField] float _waitCount = 0.5f;
		int refCount_;
		bool ignoreLoading_;
		float counter_;
		GameObject goLoading_;
		bool download_;
		UILabel label_;
		GameObject prefabLoading_;
		bool isSetup_;
		SimSeqLoadingTip tips_;

		void setup_()
		{
			if (isSetup_)
			{
				return;
			}
			isSetup_ = true;
			prefabLoading_ = SysResourceLoader.LoadImmediate("Assets/Common Assets/Interfaces/Prefabs/Loading/Common_Loading.prefab", false).asset as GameObject;
		}

		protected override void OnSingletonDestroy()
		{
			release_();
			
			if (tips_ != null)
			{
				tips_.Destroy();
				tips_ = null;
			}
		}

		void Update()
		{
			if (isSetup_ == false)
			{
				return;
			}
			if (ignoreLoading || refCount <= 0)
			{
				counter_ = 0;
			}
			else
			{
				// Unscaled time keeps the delay running while Time.timeScale is zero.
				counter_ += Time.unscaledDeltaTime;
			}
			// This runs every frame, but updateDisplay_ acts only when isDisplay_ changes.
			updateDisplay_(counter_ >= _waitCount);
		}

		bool isDisplay_;
		void updateDisplay_(bool show)
		{
			if (isSetup_ == false)
			{
				return;
			}
			if (show && isDisplay_ == false)
			{
				// Show.
				isDisplay_ = true;
				// Hiding destroys the object, so each show after a hide instantiates the prefab
				// again.
				if (goLoading_ == null)
				{
					goLoading_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.System, SysUIAnchorType.BottomLeft, prefabLoading_);
					label_ = goLoading_.GetComponentInChildren<UILabel>();
				}
				// The text is chosen only when the indicator appears, so changing download while
				// it is shown leaves the label as it is.
				if (download_)
				{
					label_.text = SysTextData.GetText("loading_download");
				}
				else
				{
					label_.text = SysTextData.GetText("loading_connect");
				}
			}
			if (show == false && isDisplay_ == true)
			{
				// Hide.
				isDisplay_ = false;
				release_();
			}
		}

		void release_()
		{
			if (goLoading_ != null)
			{
				Destroy(goLoading_);
				goLoading_ = null;
			}
		}
	}
}

/*
 * Loads two tip prefabs asynchronously, then shows a dialog of tips for the requested type,
 * shuffled once and advanced on each touch, until SetFinish lets the sequence complete. cmdEntry
 * is a phase machine. Phase 0 starts the loads and falls straight into phase 1, which polls until
 * every request is done, then builds the view and filters the tip data by timing. Phase 2 handles
 * touches and finishing. OnDestroy destroys the view and unloads every request, whether or not
 * loading finished.
 */
using System;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqLoadingTip : SysSequenceBase
	{
		/// <summary>
		/// The order matches ResourceType, so index Tips selects the first path and License the
		/// second.
		/// </summary>
		string[] ResourceNames = new[]
		{
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Common_Loading_Tips.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Loading/Pending_Loading_Tips.prefab",
		};
		enum ResourceType
		{
			Tips,
			License,
			/// <summary>
			/// Num is the entry count; it sizes requests_ and bounds both loops.
			/// </summary>
			Num,
		}
		
		SysResourceRequest[] requests_;
		SimLoadingTipsType loadingType_;
		GameObject goTips_;
		SimUILoadingTips tips_;
		SimJsonTipsBaseData[] tipsBaseDatas_;
		int tipsIndex_;
		bool isFinish_;
		
		public SimSeqLoadingTip(SimLoadingTipsType loadingType)
		{
			loadingType_ = loadingType;
		}

		public void SetFinish()
		{
			isFinish_ = true;
		}
		protected override void OnDestroy()
		{
			if (goTips_ != null)
			{
				GameObject.Destroy(goTips_);
				goTips_ = null;
			}
			if (requests_ != null)
			{
				foreach (var req in requests_)
				{
					req.UnloadAsset();
				}
				requests_ = null;
			}
			
			base.OnDestroy();
		}
		
		// override.
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				// Falling through lets loads that finish immediately be handled in the same call.
				goto case 1;
			case 1:
				//リソースの読み込み待ち
				for (int i = 0; i < (int)ResourceType.Num; i ++ )
				{
					if (requests_[i].isDone == false)
					{
						// Returning without advancing the phase makes the next call check all
						// requests again.
						return;
					}
				}
				// Only the Tips and License types create a view. Any other type leaves tips_
				// and the data null, and the null data makes the update methods return early.
				if (loadingType_ == SimLoadingTipsType.Tips)
				{
					goTips_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog,SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Tips].prefab);
					tips_ = goTips_.GetComponent<SimUILoadingTips>();
					// Tips use timing 1, License tips use timing 3.
					tipsBaseDatas_ = SimParamManager.jsonGameBaseData.tipsBaseData.Where(p => p.timing == 1).ToArray();
				}
				else if (loadingType_ == SimLoadingTipsType.License)
				{
					goTips_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog,SysUIAnchorType.CenterScale, requests_[(int)ResourceType.License].prefab);
					tips_ = goTips_.GetComponent<SimUILoadingTips>();
					tipsBaseDatas_ = SimParamManager.jsonGameBaseData.tipsBaseData.Where(p => p.timing == 3).ToArray();
				}
				ShuffleTips();
				updateTips(0);
				phase++;
				break;

			case 2:
				if (SimTouch.isTouchBegin) 
				{
					updateTips (-1);
				}
				// SetFinish takes effect only here, so a finish requested during loading waits
				// until the view has been built.
				if(isFinish_)
				{
					Done();
				}
				break;
			}
		}

		private void ShuffleTips () 
		{
			if (tipsBaseDatas_ == null)
			{
				return;
			}
			int n = tipsBaseDatas_.Length;
			System.Random random = new System.Random();
			// Fisher–Yates shuffle: slot i swaps with a random slot from i to n-1, so every order
			// is equally likely.
			for (int i = 0; i < n; i++)
			{
				int num = random.Next (i, n);
				if (i != num) {
					SimJsonTipsBaseData temp = tipsBaseDatas_[i];
					tipsBaseDatas_[i] = tipsBaseDatas_[num];
					tipsBaseDatas_[num] = temp;
				}
			}
		}
		private void updateTips (int index = -1) 
		{
			if (tipsBaseDatas_ == null)
			{
				return;
			}
			if(index >= 0)
			{
				tipsIndex_ = index;
			}
			else
			{
				// The index wraps around; with 5 tips, index 4 advances to 0.
				tipsIndex_ = (tipsIndex_ + 1) % tipsBaseDatas_.Length;
			}
			tips_.labelTitle.text = tipsBaseDatas_[tipsIndex_].title;
			tips_.labelTips.text = tipsBaseDatas_[tipsIndex_].text;
			tips_.texLoader.name = getTextureName_ (loadingType_, tipsBaseDatas_ [tipsIndex_].pictureId);
		}
		private string getTextureName_ (SimLoadingTipsType loadingType, int pictureId) {
			// A pictureId of 0 means no picture, and the loader gets an empty name.
			if (pictureId == 0)
			{
				return string.Empty;
			}
			if(loadingType == SimLoadingTipsType.Tips)
			{
				// d4 pads to four digits, so id 7 gives tips_0007.png.
				return "Assets/DLC/2DTextures/Tips/tips_{0:d4}.png".FormatString(pictureId);
			}
			else
			{
				// Every type other than Tips uses the tutorial folder.
				return "Assets/DLC/2DTextures/Tips_tutorial/tips_tutorial_{0:d4}.png".FormatString(pictureId);
			}
		}
	}
	
}

/*
 * Displays one exploration list entry: frame, limit, title and banner. Every frame it shows the
 * time remaining until return. When the scroll view recycles the cell, `WrapSetup` re-runs `Setup`
 * with the new list index.
 */
using UnityEngine;


using DRAROTEC;

namespace Simulation
{
	public class SimUIExploreCell : SimUICell
	{
		SimJsonExploreListData jsonData_;
		SimJsonExploreListData[] jsonDatas_;

		[SerializeField]
		UILabel _labelTitle;

		[SerializeField]
		UILabel _labelLimit;
		[SerializeField]
		GameObject _goLimit;

		[SerializeField]
		SimUIButton _button;

		[SerializeField]
		SimUITextureLoader _texBanner;

		[SerializeField]
		SimUITextureLoader _texPlate;

		[SerializeField]
		GameObject _goNowExplore;

		[SerializeField]
		UILabel _labelExploreLimit;

		public SimUIButton button
		{
			get { return _button; }
		}

		public string limit
		{
			set
			{
			}
		}

		public SimJsonExploreListData jsonData
		{
			get
			{
				return jsonData_;
			}
		}

		//==========================================================================================
		// functions

		//--------------------------------------------------------
		public void Setup(SimJsonExploreListData[] jsonDatas, int cellNo, int listIndex)
		{
			//，インデックスをセットする
			jsonDatas_ = jsonDatas;
			jsonData_ = jsonDatas_[listIndex];
			
			//.フレームをセットする
			_texPlate.filename = GetFrameFilename(jsonData_.frameId);
			
			_goLimit.SetActive(!jsonData_.limit.IsNullOrEmpty());
			_labelLimit.text = jsonData_.limit;
			//.タイトルをセットする
			_labelTitle.text = jsonData_.title;

			//.バナー画像をセットする
			_texBanner.filename = GetBannerFilename(jsonData_.bannerId);

			// The "now exploring" marker shows whenever the entry's `returnTime` is nonzero.
			_goNowExplore.SetActive(jsonData_.returnTime != 0);
		}

		void Update()
		{
			if(SimParamManager.jsonExploreList == null)
			{
				return;
			}

			UpDateReturn();
		}
		public void UpDateReturn()
		{
			// If `returnTime` has a fraction, adding 0.999 before the truncating cast rounds it
			// up: 12.3 shows as 13. A value of -2 gives -1.001, which truncates to -1 and hides
			// the label.
			returnTime =  (int)(jsonData_.returnTime + 0.999f);
		}

		public int returnTime
		{
			set
			{
				_labelExploreLimit.gameObject.SetActive(value >= 0);
				if(value < 0)
				{
					return;
				}
				//値は切り捨て.
				int hour = value/3600;
				// For example, value 3725 gives hour 1, min (3725 - 3600) / 60 = 2 and sec 5,
				// displayed as 1:02:05.
				int min = (value - hour*3600)/60;
				int sec = (value)%60;

				if(min >= 359999)
				{
					hour = 99;
					min = 59;
					sec = 59;
				}

				_labelExploreLimit.text = SysTextData.GetText("explore_remaining_time") + SysStringExtension.FormatString("{0}:{1:D2}:{2:D2}", hour, min, sec);
			}
		}


		//--------------------------------------------------------
		/// 継承(SCROLL VIEW リサイクル時)
		/// 
		/// @see SimUICell.Setup()
		public override void WrapSetup(int cellNo, int listIndex)
		{
			// `cellNo` is not used by `Setup`; only `listIndex` selects the entry to display.
			base.WrapSetup(cellNo, listIndex);

			//[PART] セット
			Setup(jsonDatas_, cellNo, listIndex);
		}

		//----------------------------------------------------
		// クエストバナー
		string GetBannerFilename(int bannerId)
		{
			// The id is zero-padded to eight digits, so `bannerId` 12 gives
			// `banner_quest_event_00000012.png`. The frame name uses four digits, so id 7 gives
			// `quest_frame_event_0007.png`.
			return SysStringExtension.FormatString("Assets/DLC/2DTextures/Quest_Event_Banner/banner_quest_event_{0:d8}.png", bannerId);			
		}

		//クエスト枠
		string GetFrameFilename(int frameId)
		{
			return SysStringExtension.FormatString("Assets/DLC/2DTextures/Quest_Event_Banner/quest_frame_event_{0:d4}.png", frameId);
		}
		//クエストアイテム系
		string GetItemFilename(int itemId)
		{
			return SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png", itemId);	
		}
		string GetTrail(int eventType)
		{
			return eventType == 3 ? "gold" : "platina";
		}

	}
}

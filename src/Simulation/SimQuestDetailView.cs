/*
 * Builds and animates the quest detail panel that SimQuestDetailWindow drives. cmdCreate runs in
 * two phases: it starts loading three prefabs, then waits until every request is done and places
 * the detail panel, the hidden record button and the reset button. cmdShow and cmdHide play the
 * "common_window_01" animation forward or in reverse only for Open or Close changes, and hand
 * every other change type to the base command. release_ runs from both cmdRelease and OnDestroy
 * and nulls each field it clears, so a second call does nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// クエスト詳細画面.
	/// </summary>
	public class SimQuestDetailView : SimPanelView 
	{
		//! @brief リソース種別
		private enum ResourceType
		{
			/// <summary>
			/// Each enum value is used as an index into ResourceNames and requests_, so the enum
			/// order must match the order of ResourceNames. Num is the count of resources, not a
			/// resource.
			/// </summary>
			SimQuestDetail,
			SimLobiRecButton,
			MenuSubReset,
			Num,
		}

		//! @brief クエストデータ
		private SimJsonQuestData questData_;

		//! @brief クエストデータ
		private SimJsonQuestBaseData questBaseData_;

		//! @brief リソース
		private SysResourceRequest[] requests_ = null;

		//! @brief 受注掲示板ボタン
		private SimUILobiRecButton lobiRecButton_ = null;
		public SimUILobiRecButton lobiRecButton {get{ return lobiRecButton_; }}

		//! @brief メイン表示
		private SimUIQuestDetail questDetail_ = null;
		public SimUIQuestDetail questDetail {get{ return questDetail_; }}

		//! @brief リセットボタン
		private SimUIButton buttonReset_;
		public SimUIButton buttonReset{ get{ return buttonReset_; }}

		/// <summary>
		/// The entries are indexed by ResourceType and must stay in the same order, so the third
		/// path is what MenuSubReset loads.
		/// </summary>
		private string[] ResourceNames ={
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Lobi/SimLobiRecButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimResetConfirmationTower.prefab"
		};

		/// <summary>
		/// Both arguments may stay null here, because cmdCreate replaces them from its args when
		/// they are supplied.
		/// </summary>
		public SimQuestDetailView(SimJsonQuestData questData = null, SimJsonQuestBaseData questBaseData = null)
		{
			questData_ = questData;
			questBaseData_ = questBaseData;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				// When present, args[0] and args[1] override the constructor values.
				// SimQuestDetailWindow constructs this view with nulls and then passes both
				// objects to cmdCreate.
				if(args.Length>=1)
				{
					questData_ = (SimJsonQuestData)args[0];
				}
				if(args.Length>=2)
				{
					questBaseData_ = (SimJsonQuestBaseData)args[1];
				}
				requests_ = new SysResourceRequest[cast_i(ResourceType.Num)];
				for(int i=0;i<cast_i(ResourceType.Num);++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
				}
				phase++;
				break;
			case 1:
				for(int i=0;i<cast_i(ResourceType.Num);++i)
				{
					// Returns while still at phase 1 until every request is done, so no prefab is
					// instantiated before all three have loaded.
					if (!requests_[i].isDone) return;
				}
				questDetail_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimQuestDetail].prefab).
					GetComponent<SimUIQuestDetail>();
				
				questDetail_.Setup(questData_,questBaseData_);


				// Unlike the other two objects, the record button goes to SysUIPanelId.Main rather
				// than to this view's panelId. Its start and stop buttons are hidden right away.
				lobiRecButton_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimLobiRecButton].prefab,new Vector2(1000, 1000)).
					GetComponent<SimUILobiRecButton>();
                lobiRecButton_.buttonStart.isDisplay = false;
                lobiRecButton_.buttonStop.isDisplay = false;

				buttonReset_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubReset].prefab).
					GetComponent<SimUIButton>();

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch(phase)
			{
			case 0:
				// Only the Open change gets the window animation here. Any other change type is
				// sent to base.cmdShow and the command finishes at once.
				if((int)args[0]!=cast_i(SimWindowChangeType.Open))
				{
					SelfCommand(base.cmdShow, args);
					Done();
					return;
				}
				ShowPanel();
				questDetail_.gameObject.SetActive(true);
				questDetail_.anime.PlayForward("common_window_01");
				phase++;
				break;

			case 1:
				// Stays in phase 1 until the opening animation stops, then finishes.
				if (questDetail_.anime.IsAnimating("common_window_01"))
				{
					break;
				}
				Done();
				break;
			}
		}

		public override void cmdHide()
		{
			switch(phase)
			{
			case 0:
				// Mirrors cmdShow: only a Close change plays the animation in reverse, and other
				// types go to base.cmdHide.
				if((int)args[0]!=cast_i(SimWindowChangeType.Close))
				{
					SelfCommand(base.cmdHide, args);
					Done();
					return;
				}
				questDetail_.anime.PlayReverse("common_window_01");
				phase++;
				break;

			case 1:
				if (questDetail_.anime.IsAnimating("common_window_01"))
				{
					break;
				}
				Done();
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Destroys the detail panel and the record button, then unloads each request. Each field
		/// is set to null after it is cleared, so a later call from OnDestroy after cmdRelease
		/// skips work already done.
		/// </summary>
		protected void release_()
		{
			if(questDetail_!=null) 
			{
				Destroy(questDetail_.gameObject);
				questDetail_=null;
			}
			if(lobiRecButton_!=null) 
			{
				Destroy(lobiRecButton_.gameObject);
				lobiRecButton_=null;
			}
			if(requests_!=null)
			{
				for(int i=0;i<cast_i(ResourceType.Num);++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_=null;
			}
		}
	}
}

/*
 * Loads and shows the quest difficulty panel for one of four quest sources: gacha, event, advent
 * or super advent. A Setup overload must run before cmdCreate reaches phase 1, and that phase
 * passes the first non-null source to the panel, checked in the order gacha, event, advent, super
 * advent. The prefab path is built from the ResourceType names. Showing, hiding and releasing
 * follow the same pattern as the quest detail view: animate only on Open or Close, otherwise defer
 * to the base command.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// クエスト難易度選択画面.
	/// </summary>
	public class SimQuestDifficultyView : SimPanelView 
	{
		//! @brief リソース種別
		private enum ResourceType
		{
			/// <summary>
			/// The enum name doubles as the prefab file name: SimQuestDifficulty loads "Assets/Sim
			/// Assets/Interfaces/Prefabs/Quest/SimQuestDifficulty.prefab".
			/// </summary>
			SimQuestDifficulty,
			Num,
		}

		//! @brief ガチャクエストゲームデータ
		private SimJsonGachaQuestData gachaQuestData_;
		//! @brief イベントクエストゲームデータ
		private SimJsonEventQuestData eventQuestData_;
		//! @brief アドベントクエストゲームデータ.
		private SimJsonAdventQuestData adventQuestData_;
		//! @brief 超アドベントクエストゲームデータ.
		private SimJsonSuperAdventQuestData superAdventQuestData_;
		//! @brief クエストデータ
		private SimJsonQuestData[] questDatas_;

		//! @brief リソースロード.
		private SysResourceRequest[] requests_ = null;

		//! @brief メイン表示
		private SimUIQuestDifficulty questDifficulty_ = null;
		public SimUIQuestDifficulty questDifficulty {get{ return questDifficulty_; }}

		/// <summary>
		/// Set only by the event Setup. When true, the panel hides its cancel button.
		/// </summary>
		private bool questTop_ = false;

		/// <summary>
		/// Each overload sets only its own source field and leaves the others as they are. If two
		/// overloads are called, cmdCreate uses whichever source comes first in its priority order.
		/// </summary>
		public void Setup(SimJsonGachaQuestData gachaQuestData, SimJsonQuestData[] questDatas)
		{
			gachaQuestData_ = gachaQuestData;
			questDatas_ = questDatas;
		}

		public void Setup(SimJsonEventQuestData eventQuestData, SimJsonQuestData[] questDatas, bool questTop = false)
		{
			eventQuestData_ = eventQuestData;
			questDatas_ = questDatas;
			questTop_ = questTop;
		}

		public void Setup(SimJsonAdventQuestData adventQuestData, SimJsonQuestData[] questDatas)
		{
			adventQuestData_ = adventQuestData;
			questDatas_ = questDatas;
		}

		public void Setup(SimJsonSuperAdventQuestData superAdventQuestData, SimJsonQuestData[] questDatas)
		{
			superAdventQuestData_ = superAdventQuestData;
			questDatas_ = questDatas;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				SetDepth(-1);
				requests_ = new SysResourceRequest[cast_i(ResourceType.Num)];
				for(int i=0;i<cast_i(ResourceType.Num);++i)
				{
					requests_[i] = SysResourceLoader.Load("Assets/Sim Assets"
						+ "/Interfaces/Prefabs/Quest/" + ((ResourceType)i).ToString() 
						+ ".prefab"
					);
				}
				phase++;
				break;

			case 1:
				for(int i=0;i<cast_i(ResourceType.Num);++i)
				{
					// Returns while still at phase 1 until the request is done, and only then
					// instantiates the panel.
					if (!requests_[i].isDone) return;
				}
				questDifficulty_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimQuestDifficulty].prefab).
					GetComponent<SimUIQuestDifficulty>();
				// Checked in a fixed order, so only one source reaches the panel. If none was set,
				// the panel is created without any Setup call.
				if (gachaQuestData_ != null)
				{
					questDifficulty_.Setup(gachaQuestData_, questDatas_);
				}
				else if (eventQuestData_ != null)
				{
					questDifficulty_.Setup(eventQuestData_, questDatas_);
					// Event quests alone control the cancel button and the ranking button. The
					// ranking button is shown only when the event is a ranking quest.
					questDifficulty_.buttonCancel.isDisplay = !questTop_;
                    questDifficulty_.rankingButton.gameObject.SetActive(eventQuestData_.isEventRankingQuest);
				}
				else if (adventQuestData_ != null)
				{
					questDifficulty_.Setup(adventQuestData_, questDatas_);
				}
				else if (superAdventQuestData_ != null)
				{
					questDifficulty_.Setup(superAdventQuestData_, questDatas_);
				}
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch(phase)
			{
			case 0:
				// Only the Open change plays the window animation. Other change types go to
				// base.cmdShow and the command finishes immediately.
				if((int)args[0]!=cast_i(SimWindowChangeType.Open))
				{
					SelfCommand(base.cmdShow, args);
					Done();
					return;
				}
				ShowPanel();
				questDifficulty_.gameObject.SetActive(true);
				questDifficulty_.anime.PlayForward("common_window_01");
				phase++;
				break;

			case 1:
				if (questDifficulty_.anime.IsAnimating("common_window_01"))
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
				// Only the Close change plays the animation in reverse. Other change types go to
				// base.cmdHide.
				if((int)args[0]!=cast_i(SimWindowChangeType.Close))
				{
					SelfCommand(base.cmdHide, args);
					Done();
					return;
				}
				questDifficulty_.anime.PlayReverse("common_window_01");
				phase++;
				break;

			case 1:
				if (questDifficulty_.anime.IsAnimating("common_window_01"))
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
		/// Called from both cmdRelease and OnDestroy. Each field is set to null after it is
		/// cleared, so the second call skips work already done.
		/// </summary>
		protected void release_()
		{
			if (questDifficulty_ != null)
			{
				Destroy(questDifficulty_.gameObject);
				questDifficulty_ = null;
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

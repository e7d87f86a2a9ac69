/*
 * Loads the ranking screen's prefabs and builds the scroll list, the rank header, the round tab
 * and the reward button from one contest ranking result. cmdCreate runs as a phased command called
 * repeatedly: one call starts every asynchronous load, and later calls poll until all loads
 * finish, then instantiate everything except the cell prefab. cmdSetup runs after creation and may
 * run again for each round or range change. Each time it clears and rebuilds the cells from that
 * kept cell prefab and toggles an empty-state message. release_ undoes both steps and unloads the
 * requests.
 */
using UnityEngine;
using DRAROTEC;
using System;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// ScrollView専用リソースを持つ役割を担います
	/// </summary>
	public class SimContestRankingView : SimPanelView
	{
		private SimJsonContestRanking jsonRanking_;

		/// <summary>
		/// Paths are indexed by ResourceType, so their order here must match the enum values.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",		// ScrollView
			"Assets/Sim Assets/Interfaces/Prefabs/Contest/Ranking/SimContestRanking.prefab",	// 全体レイアウト
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRankingCell.prefab",	// Cellレイアウト
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRankingTab2.prefab",	// タブレイアウト
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimMenuSubReward.prefab",	// 報酬ボタン
		};

		/// <summary>
		/// Num doubles as the array length for requests_ and as the loop bound, so a new resource
		/// needs both a path and an enum entry before Num.
		/// </summary>
		private enum ResourceType
		{
			ScrollView = 0,
			Ranking    = 1,
			Cell       = 2,
			Tab        = 3,
			ButtonReward = 4,
			Num,
		}

		private SysResourceRequest[] requests_;

		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;
		private List<SimUIPvpRankingCell> cells_ = new List<SimUIPvpRankingCell>();
		private SimUIPvpRanking ranking_;
		private SimUIButton buttonReward_;
		private SimUIPvpRankingTab tab_;

		public SimUIPvpRanking ranking { get { return ranking_; } }

		public List<SimUIPvpRankingCell> cells { get { return cells_; } }
		public SimUIPvpRankingCell first { get { return ranking_.first; } }
		public UIScrollView scrollView { get { return scrollView_.scrollView; } }

		public SimUIButton buttonReward { get { return buttonReward_; } }

		public SimUIPvpRankingTab tab { get { return tab_; } }

		private SimPvpRankingRound round_;
		private SimPvpRankingRange range_;

		private SimUIEmptyMessage emptyMessage_;

		/// <summary>
		/// データ生成要求
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
				{
					// Every load starts in the same call; completion is only checked on later
					// calls in phase 1.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];

					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
					}
					++phase;
				}
				break;
				case 1:
				{
					for(int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if(requests_[i].isDone == false)
						{
							// Returns without advancing, so the next call re-polls all requests
							// from index 0.
							return;
						}
					}
					// The cell prefab is not instantiated here; cmdSetup clones it once per
					// visible row.
					goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
					scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
					buttonReward_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.ButtonReward].prefab).GetComponent<SimUIButton>();
					ranking_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Ranking].prefab).GetComponent<SimUIPvpRanking>();
					tab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIPvpRankingTab>();
					Done();
				}
				break;
			}
		}

		public void cmdSetup()
		{
			switch (phase)
			{
				case 0:
				{
					// args arrive as object values: the ranking JSON, then the round and the range
					// boxed as int, which are unboxed to int before the enum cast.
					jsonRanking_ = (SimJsonContestRanking)args[0];

					round_ = (SimPvpRankingRound)((int)args[1]);
					range_ = (SimPvpRankingRange)((int)args[2]);

					ranking_.Setup(jsonRanking_, range_);
					tab_.Setup(round_);

					buttonReward_.isDisplay = !jsonRanking_.url.IsNullOrEmpty();

					//データ再読込
					scrollView_.ClearCells(true);
					cells_.Clear();
					// At most 10 cell objects are built, while WrapCell below is given the full
					// entry count. With 25 entries, 10 cells are created and 25 is passed; with 3
					// entries, 3 cells are created.
					int num = Math.Min(10, jsonRanking_.ranking.Length);

					scrollView_.WrapCell (true, jsonRanking_.ranking.Length);

					for (int i = 0; i < num; ++i)
					{
						// Cells are parented to the scroll view object, so destroying
						// goScrollView_ in release_ destroys them too.
						var cell = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild (goScrollView_.transform).GetComponent<SimUIPvpRankingCell> ();
						scrollView_.AddCell (cell.GetComponent<SimUICell> ());
						cell.Setup (jsonRanking_.ranking, i, SimPvpRankingRange.Rival);
						cells_.Add (cell);
					}

					// The empty message shows only when there are no entries and the first entry's
					// userId is 0.
					if (num == 0 && jsonRanking_.first.userId == 0)
					{
						SetEmptyMessage ();
					}
					else
					{
						if (emptyMessage_ != null)
						{
							// A message left from an earlier empty result is removed before the
							// list anchor is used.
							SimUIEmptyMessage.RemoveMessage (scrollView_, emptyMessage_);
							emptyMessage_ = null;
						}
						scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.PvPRanking);
					}

					scrollView_.ResetPosition (true);
					Done();
				}
				break;
			}
		}

		/// <summary>
		/// Removes any current message first, so repeated calls keep at most one. The Now round
		/// uses the contest_ranking message type and every other round uses pvp_ranking; the list
		/// is then anchored with the WithTab layout.
		/// </summary>
		private void SetEmptyMessage()
		{
			if (emptyMessage_ != null)
			{
				SimUIEmptyMessage.RemoveMessage (scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}
			if(emptyMessage_ == null)
			{
				if(round_ == SimPvpRankingRound.Now)
				{
					emptyMessage_ = SimUIEmptyMessage.AddMessage (scrollView_, SimEmptyMessageType.contest_ranking);
				}
				else
				{
					emptyMessage_ = SimUIEmptyMessage.AddMessage (scrollView_, SimEmptyMessageType.pvp_ranking);
				}
			}
			scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.WithTab);
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, this.args);
			Done();
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy ();
		}

		/// <summary>
		/// Called from both cmdRelease and OnDestroy; each block nulls its field, so a second call
		/// does nothing. The empty message is removed before the scroll view is destroyed because
		/// RemoveMessage takes scrollView_.
		/// </summary>
		protected void release_()
		{
			if (goScrollView_ != null)
			{
				if (emptyMessage_ != null)
				{
					SimUIEmptyMessage.RemoveMessage (scrollView_, emptyMessage_);
					emptyMessage_ = null;
				}

				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}
			if(buttonReward_ != null)
			{
				GameObject.Destroy (buttonReward_.gameObject);
				buttonReward_ = null;
			}

			if (ranking_ != null)
			{
				GameObject.Destroy(ranking_.gameObject);
				ranking_ = null;
			}
			if (tab_ != null)
			{
				GameObject.Destroy(tab_.gameObject);
				tab_ = null;
			}

			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}

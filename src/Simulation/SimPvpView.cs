/*
 * Loads the five PvP home prefabs asynchronously and instantiates them once every load has
 * finished. The home screen and the contest menu button go onto this view's own panel. The rank-up
 * display and the two result cut-ins go onto the dialog panel and start hidden, so the window can
 * activate them later. The view only builds and holds these objects; the window drives their
 * animations and input. Both cmdRelease and OnDestroy go through release_, which destroys the
 * instances and unloads the assets, so the same teardown runs whichever comes first.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// PvP画面　表示クラス
	/// </summary>
	public class SimPvpView : SimPanelView
	{
		/// <summary>
		/// One load request per ResourceType entry, indexed by the enum value; the requests are
		/// kept after instantiation so release_ can unload every asset.
		/// </summary>
		private SysResourceRequest[] requests_;
		/// <summary>
		/// Set as soon as loading starts, so a repeated cmdCreate finishes at once instead of
		/// loading and instantiating a second set; release_ clears it again so a later create
		/// reloads.
		/// </summary>
		private bool isCreated_ = false;

		private SimUIPvpHome pvpHome_;
		private SimUIPvPRankUp rankUp_;
		private SimUIMissionCutIn cutIn01_;
		private SimUIPvPResultCutIn02 cutIn02_;
		private SimUIContestMenuButton buttonContest_;

		// リソースのリストと順番を対応させる
		private enum ResourceType
		{
			Home,
			RankUp,			// ランクアップ表示
			CutIn01,		// 狩人順位報酬ドラムロール
			CutIn02,		// 狩人順位報酬結果
			Button,			// コンテストボタン
			Num,
		}

		/// <summary>
		/// Paths are indexed by ResourceType, so the entries must stay in the same order as the
		/// enum and number exactly ResourceType.Num.
		/// </summary>
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/SimPVPHome.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Home/SimPVPHanterRank.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Home/SimPVPResultCutIn01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Home/SimPVPResultCutIn02.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Contest/SimMenuSubContest01.prefab",
		};

		public SimUIPvpHome pvpHome { get { return pvpHome_; } }
		public SimUIPvPRankUp rankUp { get { return rankUp_; } }
		public SimUIMissionCutIn cutIn01 { get { return cutIn01_; } }
		public SimUIPvPResultCutIn02 cutIn02 { get { return cutIn02_;} }
		/// <summary>
		/// Reaches into the instantiated contest button, so it is only usable after cmdCreate phase
		/// 1 and before release_.
		/// </summary>
		public SimUIButton buttonContest { get { return buttonContest_.button; } }
		public SimUIContestMenuButton buttonContestMenu { get { return buttonContest_; } }

		/// <summary>
		/// コマンド　生成
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:			// データのロード

				if (isCreated_)
				{
					Done();
					return;
				}
				isCreated_ = true;
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;
			case 1:

				// ロード終了を待つ
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					// Returning here leaves phase at 1, so the next call polls again; nothing is
					// instantiated until all five requests are done.
					if (!requests_[i].isDone)
					{
						return;
					}
				}

				pvpHome_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Home].prefab).GetComponent<SimUIPvpHome>();
				rankUp_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.RankUp].prefab).GetComponent<SimUIPvPRankUp>();
				// The three dialog overlays are hidden right after instantiation; the window's
				// rank-up and cut-in commands activate them only when the server data calls for
				// it.
				rankUp_.gameObject.SetActive(false);
				cutIn01_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn01].prefab).GetComponent<SimUIMissionCutIn>();
				cutIn01_.gameObject.SetActive(false);
				cutIn02_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn02].prefab).GetComponent<SimUIPvPResultCutIn02>();
				cutIn02_.gameObject.SetActive(false);
				buttonContest_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIContestMenuButton>();

				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}

		/// <summary>
		/// コマンド　表示
		/// </summary>
		public override void cmdShow()
		{
			OnBadgeData(SimParamManager.jsonBadgeData);
			SelfCommand(base.cmdShow, args);
			Done();
		}

		/// <summary>
		/// コマンド　解放
		/// </summary>
		public override void cmdRelease()
		{
			release_();

			Done();
		}

		/// <summary>
		/// 解放
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		/// <summary>
		/// 解放
		/// </summary>
		protected void release_()
		{
			if (pvpHome_ != null)
			{
				UnityEngine.Object.Destroy(pvpHome_.gameObject);
				pvpHome_ = null;
			}

			if(rankUp_ != null)
			{
				UnityEngine.Object.Destroy(rankUp_.gameObject);
				rankUp_ = null;
			}

			if(cutIn01_ != null)
			{
				UnityEngine.Object.Destroy(cutIn01_.gameObject);
				cutIn01_ = null;
			}

			if (cutIn02_ != null)
			{
				// The second cut-in releases its own data before its GameObject is destroyed.
				cutIn02_.releaseData_();
				UnityEngine.Object.Destroy(cutIn02_.gameObject);
				cutIn02_ = null;
			}

			if (buttonContest_ != null)
			{
				UnityEngine.Object.Destroy(buttonContest_.gameObject);
				buttonContest_ = null;
			}

			// Set to null after unloading, so a second call, for example cmdRelease followed by
			// OnDestroy, does not unload again.
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			isCreated_ = false;
		}

		private void OnBadgeData(SimJsonBadgeData badgeData)
		{
			if (badgeData == null)
			{
				return;
			}
		}
	}
}

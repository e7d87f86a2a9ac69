/*
 * Loads two guild prefabs asynchronously, instantiates both once every load has finished, and
 * keeps the recruiting badge on the not-belong UI in step with SimParamManager badge data.
 * cmdCreate is a phase machine that runs over repeated calls. release_ is reached from cmdRelease
 * or OnDestroy. It undoes everything cmdCreate set up and clears isCreated_, so a later cmdCreate
 * builds the panel again.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimGuildInfoView : SimPanelView
	{
		private enum ResourceType
		{
			NotBelong,
			Ranking,

			Num,
		}

		/// <summary>
		/// Indexed by ResourceType, so the order must match the enum and there must be at least Num
		/// entries.
		/// </summary>
		string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildNotBelong.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimMenuSubGuildRanking.prefab",
		};

		private SysResourceRequest[] requests_;
		private bool					isCreated_;
		private SimUIGuildNotBelong		guildInfo_;
		private SimUIBadgeButton		buttonRanking_;

		public SimUIGuildNotBelong		guildInfo { get { return guildInfo_; } }
		public SimUIBadgeButton buttonRanking { get { return buttonRanking_; } }

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// 生成済みであれば完了.
					if (isCreated_)
					{
						Done(null);
						break;
					}

					// Set before loading starts, so a repeated cmdCreate finishes at once instead
					// of loading the prefabs twice.
					isCreated_ = true;

					// リソース取得.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
					}

					++phase;
					break;
				case 1:
					// 読み込み待ち.
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if (!requests_[i].isDone)
						{
							// Returning without advancing phase makes the next call check again,
							// so no prefab is instantiated until every request is done.
							return;
						}
					}

					// インスタンス化.
					guildInfo_ = SysUIPanelManager.Instantiate2d(
						panelId,
						SysUIAnchorType.CenterScale,
						requests_[(int)ResourceType.NotBelong].prefab
					).GetComponent<SimUIGuildNotBelong>();

					buttonRanking_ = SysUIPanelManager.Instantiate2d(
						panelId,
						SysUIAnchorType.TopRight,
						requests_[(int)ResourceType.Ranking].prefab
					).GetComponent<SimUIBadgeButton>();

					// Subscribing and then applying the current data at once shows the present
					// badge state right away.
					SimParamManager.onBadgeData += OnBadgeData;
					OnBadgeData(SimParamManager.jsonBadgeData);

					++phase;
					break;
				case 2:
					Done(null);
					break;
			}
		}

		public override void cmdShow()
		{
			OnBadgeData(SimParamManager.jsonBadgeData);
			SelfCommand(base.cmdShow, args);
			Done(null);
		}

		public override void cmdRelease()
		{
			release_();
			Done(null);
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			if (guildInfo_ != null)
			{
				Destroy(guildInfo_.gameObject);
				guildInfo_ = null;
			}
			if (buttonRanking_ != null)
			{
				Destroy(buttonRanking_.gameObject);
				buttonRanking_ = null;
			}
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			// Runs even when creation never got past phase 0; in C#, removing a handler that is
			// not attached does nothing.
			SimParamManager.onBadgeData -= OnBadgeData;
			isCreated_ = false;
		}

		private void OnBadgeData(SimJsonBadgeData badgeData)
		{
			// Null data leaves the badge as it was.
			if (badgeData == null) { return; }

			guildInfo_.badgeRecruiting = badgeData.guildScout;
		}
	}
}

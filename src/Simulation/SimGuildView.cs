/*
 * Builds the guild screen's UI over several frames of cmdCreate. The first frame starts async
 * loads of every prefab in ResourceNames. A later frame, once all loads finish, creates the title,
 * page 1 and the hidden buff detail dialog, and for the Home window type also the tab strip, pages
 * 2 and 3 and the ranking button. The owning window passes the args in the order listed on
 * cmdCreate. For Home, badge counts follow SimParamManager.onBadgeData until release_ runs from
 * cmdRelease or OnDestroy, destroying every instance and unloading the prefabs.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド画面ビュー
	/// The guild's title, its page (Root01) and, for the player's own guild, the tab strip with the
	/// guild battle pages (Root02 before/after a battle, Root03 during one) and the ranking button.
	/// </summary>
	public class SimGuildView : SimPanelView
	{
		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so the two must stay in the same
		/// order; Num is the number of prefabs loaded.
		/// </summary>
		enum ResourceType
		{
			Title,
			Tab,
			Root01,
			Root02,
			Root03,
			Ranking,
			BuffDetail,
			Num,
		}

		string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildHomeTitle.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildHomeTab.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildHomeRoot01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildHomeRoot02.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildHomeRoot03.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimMenuSubGuildRanking.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildBuffDetail.prefab",
		};

		/// <summary>
		/// One load request per ResourceType, kept until release_ unloads them.
		/// </summary>
		SysResourceRequest[] requests_;
		SimUIGuildHomeTitle title_;
		SimUIGuildHomeTab tab_;
		SimUIGuildHomeRoot01 root01_;
		SimUIGuildHomeRoot02 root02_;
		SimUIGuildHomeRoot03 root03_;
		SimUIBadgeButton buttonRanking_;
		SimUIGuildBuffDetail buffDetail_;
		/// <summary>
		/// Window type from args[2]; only Home builds the tab strip, pages 2 and 3 and the ranking
		/// button, which stay null for every other type.
		/// </summary>
		SimGuildWinodwType type_;
		SimGuildHomeTabType tabType_;

		public SimUIGuildHomeTitle title { get { return title_; } }
		public SimUIGuildHomeTab tab { get { return tab_; } }
		public SimUIGuildHomeRoot01 root01 { get { return root01_; } }
		public SimUIGuildHomeRoot02 root02 { get { return root02_; } }
		public SimUIGuildHomeRoot03 root03 { get { return root03_; } }
		public SimUIBadgeButton buttonRanking { get { return buttonRanking_; } }
		public SimUIGuildBuffDetail buffDetail { get { return buffDetail_; } }
		public SimGuildHomeTabType tabType { get { return tabType_; } }

		/// <summary>
		/// args: SimJsonGuildData guild, SimJsonGuildShrineData shrine, SimGuildWinodwType type,
		/// SimGuildHomeTabType tab, SimJsonGvGCloseData gvgClose, SimJsonGvGOpenData gvgOpen
		/// </summary>
		public override void cmdCreate()
		{
			// cmdCreate is called repeatedly, and phase stays at 1 across calls until every load
			// has finished.
			switch (phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;

			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					if (!requests_[i].isDone)
					{
						// Returning without Done leaves phase at 1, so this check repeats on the
						// next call.
						return;
					}
				}
				SimJsonGuildData guild = (SimJsonGuildData)args[0];
				SimJsonGuildShrineData shrine = (SimJsonGuildShrineData)args[1];
				type_ = (SimGuildWinodwType)args[2];

				title_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Title].prefab).GetComponent<SimUIGuildHomeTitle>();
				title_.labelName.text = guild.name;
				title_.labelId.text = guild.id.ToString();

				root01_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Root01].prefab).GetComponent<SimUIGuildHomeRoot01>();
				root01_.SetupGuild(guild);
				root01_.SetupShrine(shrine);
				// At most one of the request, scout and cancel blocks is shown, matching the
				// window type; Home and Browse show none of them.
				root01_.objectRequest.SetActive(type_ == SimGuildWinodwType.Request);
				root01_.objectScout.SetActive(type_ == SimGuildWinodwType.Scout);
				root01_.objectCancel.SetActive(type_ == SimGuildWinodwType.Cancel);

				// Created on the Dialog panel rather than this view's panel, and hidden until the
				// window's buff flow opens it.
				buffDetail_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.BuffDetail].prefab).GetComponent<SimUIGuildBuffDetail>();
				buffDetail_.gameObject.SetActive(false);

				if (type_ == SimGuildWinodwType.Home)
				{
					tab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIGuildHomeTab>();
					// Each tab button's number is its index, which the window compares with the
					// tab type's int value when a tab is pressed.
					for (int i = 0; i < tab_.tabButton.Length; ++i)
					{
						tab_.tabButton[i].button.buttonNo = i;
					}
					root02_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Root02].prefab).GetComponent<SimUIGuildHomeRoot02>();
					root02_.SetupGvGClose((SimJsonGvGCloseData)args[4]);
					root03_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Root03].prefab).GetComponent<SimUIGuildHomeRoot03>();
					root03_.SetupGvGOpen((SimJsonGvGOpenData)args[5]);
					buttonRanking_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Ranking].prefab).GetComponent<SimUIBadgeButton>();
					// Subscribing before the first direct call keeps later badge updates flowing,
					// while the direct call fills the badges from the current data.
					SimParamManager.onBadgeData += OnBadgeData;
					OnBadgeData(SimParamManager.jsonBadgeData);
					// Called last because SelectTab needs tab_ and all three pages to exist
					// already.
					SelectTab((SimGuildHomeTabType)args[3]);
				}
				Done();
				break;
			}
		}

		/// <summary>
		/// タブ切り替え（ギルド / 対決前後 / 対決中）
		/// </summary>
		public void SelectTab(SimGuildHomeTabType tabType)
		{
			// Only usable for the Home type, since the tab strip and pages 2 and 3 exist only
			// there; exactly one page is left active.
			tabType_ = tabType;
			tab_.Setup((int)tabType_, true);
			root01_.gameObject.SetActive(tabType_ == SimGuildHomeTabType.Home);
			root02_.gameObject.SetActive(tabType_ == SimGuildHomeTabType.Close);
			root03_.gameObject.SetActive(tabType_ == SimGuildHomeTabType.Open);
		}

		public override void cmdShow()
		{
			if (type_ == SimGuildWinodwType.Home)
			{
				// Badges are refreshed on every show for Home, as the data may have changed while
				// another window was on top.
				OnBadgeData(SimParamManager.jsonBadgeData);
			}
			SelfCommand(base.cmdShow, args);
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
			base.OnDestroy();
		}

		/// <summary>
		/// Skips null data and calls made before page 1 exists; both battle pages share the guild
		/// battle board badge.
		/// </summary>
		void OnBadgeData(SimJsonBadgeData badgeData)
		{
			if (badgeData == null || root01_ == null)
			{
				return;
			}
			root01_.badgeMenber = badgeData.guildLodge;
			root01_.badgeHall = badgeData.guildJoinRequest;
			root01_.badgeBoard = badgeData.guildLog;
			root02_.badgeMyMonster = badgeData.gvgMyMonster;
			root02_.badgeBoard = badgeData.gvgGuildLog;
			root03_.badgeBoard = badgeData.gvgGuildLog;
		}

		/// <summary>
		/// Runs from both cmdRelease and OnDestroy; because fields are nulled and requests_ is
		/// checked, a second run only repeats the handler removal.
		/// </summary>
		void release_()
		{
			SimParamManager.onBadgeData -= OnBadgeData;
			destroy_(title_);
			destroy_(tab_);
			destroy_(root01_);
			destroy_(root02_);
			destroy_(root03_);
			destroy_(buttonRanking_);
			destroy_(buffDetail_);
			title_ = null;
			tab_ = null;
			root01_ = null;
			root02_ = null;
			root03_ = null;
			buttonRanking_ = null;
			buffDetail_ = null;
			if (requests_ != null)
			{
				foreach (SysResourceRequest request in requests_)
				{
					request.UnloadAsset();
				}
				requests_ = null;
			}
		}

		/// <summary>
		/// Unity's null comparison also treats an already destroyed component as null, so such a
		/// component is skipped.
		/// </summary>
		static void destroy_(Component component)
		{
			if (component != null)
			{
				Object.Destroy(component.gameObject);
			}
		}
	}
}

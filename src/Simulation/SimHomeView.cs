/*
 * Builds and tears down the home screen's UI panel, with a ranking carousel that cycles through
 * player entries. cmdCreate runs in phases: phase 0 starts async loads for every prefab named in
 * ResourceNames, plus the mission cut-in when an event scenario is pending. Phase 1 returns until
 * all loads finish, then instantiates the widgets, fills the carousel cells and subscribes to
 * badge updates. cmdScrollRanking tweens the ranking scroll view to a chosen player. release_ is
 * shared by cmdRelease and OnDestroy, so it nulls each field it destroys and is harmless when run
 * twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimHomeView : SimPanelView
	{
		/// <summary>
		/// Each value indexes both requests_ and ResourceNames, so the two lists must stay in the
		/// same order; Num is the entry count and sizes the request array.
		/// </summary>
		private enum ResourceType
		{
			SimCharaProfileEasy,
			SimHomeCharaCenter,
			SimHomeRanking,
			SimMainRanking,
			SimMainAlchemy,
			SimMainFriendList,
			SimMainInfo,
			SimMainLeadButtons,
			SimMainPremium,
			SimMainTopButtons,
			SimScrollBanner,
			Num
		}

		/// <summary>
		/// Number of carousel cell objects actually instantiated, whatever the player count.
		/// </summary>
		private const int MaxCellNum = 5;
		/// <summary>
		/// Lower bound on the carousel loop length, so a ranking with one player still wraps over 3
		/// slots.
		/// </summary>
		private const int MinCellNum = 3; // ランキング内の人数
		private UITweener tweener_;
		private DRAROTEC.SysResourceRequest[] requests_;
		private DRAROTEC.SysResourceRequest requestsCutIn_;
		private SimUIScrollBanner scrollBanner_;
		private SimUILeadButtons leadButtons_;
		private SimUITopButtons topButtons_;
		private SimUIButton infoButton_;
		private SimUIButton friendButton_;
		private SimUIButton premiumButton_;
		private SimUIButton alchemyButton_;
		private SimUIRankingButtons rankingButtons_;
		private SimUIHomeRanking homeRanking_;
		private SimUICharaProfileEasy profileEasy_;
		private SimUIMissionCutIn missionCutIn_;
		private GameObject goSimCharaName_;
		private SimJsonPlayerData[] playerDatas_;
		private List<SimUIHomeCharaCenter> charas_ = new List<SimUIHomeCharaCenter>();
		/// <summary>
		/// Read from args[0] on every cmdCreate call, in either phase, and used as the starting
		/// offset both when assigning cells and when computing scroll targets.
		/// </summary>
		private int selfRankingIndex_;

		string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimCharaProfileEasy.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimHomeCharaCenter.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimHomeRanking.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Friend/SimMainRanking.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainAlchemy.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainFriendList.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainInfo.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainLeadButtons.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainPremium.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainTopButtons.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimScrollBanner.prefab"
		};

		//-------------------------------------------------
		public SimUILeadButtons leadButtons { get { return leadButtons_; } }
		public SimUITopButtons topButtons { get { return topButtons_; } }
		public SimUICharaProfileEasy profileEasy { get { return profileEasy_; } }
		public SimUIHomeRanking homeRanking { get { return homeRanking_; } }
		public SimUIRankingButtons rankingButtons { get { return rankingButtons_; } }
		public SimUIScrollBanner scrollBanner { get { return scrollBanner_; } }
		public List<SimUIHomeCharaCenter> charas { get { return charas_; } }
		public SimUIMissionCutIn missionCutIn { get { return missionCutIn_; } }
		public SimUIButton infoButton { get { return infoButton_; } }
		public SimUIButton friendButton { get { return friendButton_; } }
		public SimUIButton premiumButton { get { return premiumButton_; } }
		public SimUIButton alchemyButton { get { return alchemyButton_; } }
		public int rankingLength { get; set; }
		public int cellNum { get; set; }

		/// <summary>
		/// Picks the cell whose local x best cancels the scroll view's x offset, i.e. the cell
		/// nearest the view centre. Example: a cell at x 400 with scroll offset -400 gives distance
		/// 0 and wins. On a tie the earlier cell in charas is kept, and an empty list returns null.
		/// </summary>
		public SimUIHomeCharaCenter centerChara
		{
			get
			{
				SimUIHomeCharaCenter center = null;
				float minDistance = 0;
				float currentOffset = homeRanking.scrollView.transform.localPosition.x;
				// ホーム上でランキングスクロールを中央へ持ってくるオブジェクト
				foreach(SimUIHomeCharaCenter chara in charas)
				{
					float distance = Mathf.Abs(chara.transform.localPosition.x + currentOffset);
					if(center == null || distance < minDistance)
					{
						center = chara;
						minDistance = distance;
					}
				}
				return center;
			}
		}

		//-------------------------------------------------
		public override void cmdCreate()
		{
			// args[0] is expected on every phase call; args[1] is read only in phase 0.
			selfRankingIndex_ = (int)args[0];
			switch( phase )
			{
				case 0:
					playerDatas_ = (SimJsonPlayerData[])args[1];
					
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for( int i=0;i<(int)ResourceType.Num; i++ ){
						requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false );
					}
					
					// The cut-in prefab is requested only when an event mission scenario is
					// queued; requestsCutIn_ stays null otherwise, and later steps use that null
					// to skip the cut-in.
					if(SimParamManager.eventMissionOpenScenario.Count > 0)
					{
						requestsCutIn_ = DRAROTEC.SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimMissionCutIn.prefab", DRAROTEC.SysResourceLoadType.Async, false);
					}
					
					phase++;
					break;
				case 1:
					// Returning here keeps phase at 1, so the command is called again until every
					// request reports isDone.
					for( int i=0;i<(int)ResourceType.Num;i++ ){
						if( !requests_[i].isDone ){
							return;
						}
					}
					if( requestsCutIn_ != null && !requestsCutIn_.isDone ){
						return;
					}
					
					scrollBanner_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimScrollBanner].prefab).GetComponent<SimUIScrollBanner>();
					scrollBanner_.Setup(SimParamManager.jsonHome.banners,0);
					
					leadButtons_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[(int)ResourceType.SimMainLeadButtons].prefab).GetComponent<SimUILeadButtons>();
					
					topButtons_  = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimMainTopButtons].prefab).GetComponent<SimUITopButtons>();
					rankingButtons_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainRanking].prefab).GetComponent<SimUIRankingButtons>();
					rankingButtons_.buttonMemberType = SimParamManager.showGuildMemberOnHome ? RankingMemberButtonType.Guild : RankingMemberButtonType.Friend;
					// The member ranking button is enabled only when guildStatus equals 2.
					rankingButtons_.buttonMember.isEnable = SimParamManager.jsonPlayerData.guildStatus == 2;
					homeRanking_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimHomeRanking].prefab).GetComponent<SimUIHomeRanking>();
					infoButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainInfo].prefab).GetComponent<SimUIButton>();
					friendButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainFriendList].prefab).GetComponent<SimUIButton>();
					premiumButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainPremium].prefab).GetComponent<SimUIButton>();
					premiumButton_.isDisplay = SimParamManager.jsonHome.premiumPackButton;
					alchemyButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainAlchemy].prefab).GetComponent<SimUIButton>();
					profileEasy_   = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SimCharaProfileEasy].prefab).GetComponent<SimUICharaProfileEasy>();
					// The profile popup is built up front but hidden until needed.
					profileEasy_.gameObject.SetActive(false);

					Transform content = homeRanking_.wrapContent.transform;
					rankingLength = playerDatas_.Length;
					int contentSize = rankingLength + 1; //木のために間隔を一つ開ける

					// Example: 2 players give 3 and stay 3; 1 player gives 2, raised to MinCellNum
					// 3.
					contentSize = Math.Max(MinCellNum, contentSize);
					cellNum = MaxCellNum;

					for(int i=0; i<cellNum; ++i)
					{
						SimUIHomeCharaCenter chara = requests_[(int)ResourceType.SimHomeCharaCenter].prefab.InstantiateAsChild(content).GetComponent<SimUIHomeCharaCenter>();
						// Cells start at the player's own rank and wrap. Example:
						// selfRankingIndex_ 1 and contentSize 3 give cells 0 to 4 the indices 1,
						// 2, 0, 1, 2.
						chara.Setup(playerDatas_, (i + selfRankingIndex_) % contentSize, i);
						chara.transform.parent = content;
						charas_.Add (chara);
					}

					// The wrap content recycles the 5 cells over contentSize logical slots and
					// reorders them to match the current scroll position.
					homeRanking_.wrapContent.loopLength = contentSize;
					homeRanking_.wrapContent.cellNum = cellNum;
					homeRanking_.wrapContent.SortBasedOnScrollMovement();
					
					// Subscribed once here and removed in release_, whether or not the top
					// buttons are still there.
					SimParamManager.onBadgeData += OnBadgeData;
					// Applies the current badge values once, because the event only reports later
					// changes.
					OnBadgeData(SimParamManager.jsonBadgeData);

					if( requestsCutIn_ != null )
					{
						missionCutIn_ = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requestsCutIn_.prefab ).GetComponent<SimUIMissionCutIn>();
						missionCutIn_.gameObject.SetActive( false );
						// The cut-in lives on the Dialog panel rather than this panel, hidden with
						// its animation stopped until something plays it.
						missionCutIn_.cutInAnimation.Stop();
					}
					
					Done();
					break;
			}
		}
		
		public override void cmdShow()
		{
			// Refreshes badges before the base show, so counts that changed while hidden appear
			// straight away.
			OnBadgeData(SimParamManager.jsonBadgeData);
			SelfCommand( base.cmdShow, args );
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
		/// Each widget is destroyed before the asset requests are unloaded, so no live instance
		/// outlives its prefab's request. Removing the badge handler is a no-op if it was never
		/// added.
		/// </summary>
		protected void release_()
		{
			if( scrollBanner_ != null ){
				Destroy( scrollBanner_.gameObject );
				scrollBanner_ = null;
			}
			
			if( leadButtons_ != null ){
				Destroy( leadButtons_.gameObject );
				leadButtons_ = null;
			}
			
			if( goSimCharaName_ != null ){
				Destroy( goSimCharaName_ );
				goSimCharaName_ = null;
			}
			
			if( rankingButtons_ != null ){
				Destroy( rankingButtons_.gameObject );
				rankingButtons_ = null;
			}

			if( homeRanking_ != null ){
				Destroy( homeRanking_.gameObject );
				homeRanking_ = null;
			}

			if( profileEasy_ != null ){
				Destroy( profileEasy_.gameObject );
				profileEasy_ = null;
			}
			
			if( premiumButton_ != null ){
				Destroy( premiumButton_.gameObject );
				premiumButton_ = null;
			}

			if( alchemyButton_ != null ){
				Destroy( alchemyButton_.gameObject );
				alchemyButton_ = null;
			}
			
			if( topButtons_ != null ){
				Destroy( topButtons_.gameObject );
				topButtons_ = null;
			}
			SimParamManager.onBadgeData -= OnBadgeData;
			
			if( requests_ != null ){
				for( int i=0;i<(int)ResourceType.Num;i++ ){
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			
			if(missionCutIn_ != null)
			{
				Destroy (missionCutIn_.gameObject);
				missionCutIn_ = null;
			}
			
			if( requestsCutIn_ != null )
			{
				requestsCutIn_.UnloadAsset();
				requestsCutIn_ = null;
			}
			
			if( infoButton_ != null ){
				Destroy( infoButton_.gameObject );
				infoButton_ = null;	
			}
			
			if( friendButton_ != null ){
				Destroy( friendButton_.gameObject );
				friendButton_ = null;	
			}
		}

		public void cmdScrollRanking()
		{
			int playerIndex = (int)args[0];
		
			switch( phase )
			{
				case 0:
					// Centre-on-child is turned off so it does not fight the tween; phase 1 turns
					// it back on.
					homeRanking.centerOnChild.enabled = false;

					// ScaleFactor is the length of one full loop of the carousel, at 200 units per
					// slot; the -200 factor below uses the same spacing.
					int ScaleFactor = (int)(homeRanking_.wrapContent.loopLength * 200f);
					const int ValueX = 2600;
					
					float MovingDestinationIndex = (playerIndex - selfRankingIndex_) * -200f;
					float CurrentOffset = homeRanking.scrollView.transform.localPosition.x;
					// The target is moved into the same loop period as the current offset. Then
					// the two checks below shift it by one period, if needed, so the travel is at
					// most half a loop. Example: loopLength 5 gives a period of 1000. playerIndex
					// 3 with selfRankingIndex_ 1 gives -400. At offset -2950, (int)(-2.95) is -2,
					// so the target is -2400. The difference of 550 is over 500, so the target
					// becomes -3400, a travel of -450.
					float MovingDestination = MovingDestinationIndex + (int)(CurrentOffset / ScaleFactor) * ScaleFactor;
					
					if(MovingDestination - CurrentOffset < - ScaleFactor / 2f)
					{
						MovingDestination += ScaleFactor;
					}
					if(MovingDestination - CurrentOffset > ScaleFactor / 2f)
					{
						MovingDestination -= ScaleFactor;
					}
					Vector3 p = homeRanking.scrollView.transform.localPosition;
					p.x = MovingDestination;
					// The tween duration scales with distance, so every scroll moves at the same
					// rate of ValueX units per duration unit. Example: a travel of 450 gives about
					// 0.17.
					float f = Mathf.Abs((p.x - CurrentOffset) / ValueX);
					tweener_ = TweenScrollViewPosition.Begin(homeRanking.scrollView.gameObject, f, p);
					tweener_.method = UITweener.Method.EaseOut;
					phase++;
					break;
					
				case 1:
					// Waits, staying in phase 1, until the tween disables itself at the end.
					if( tweener_.enabled ){
						return;
					}
					
					homeRanking.centerOnChild.enabled = true;
					
					Done();
					break;
			}
		}
		
		/// <summary>
		/// Pushes badge counts into the lead and top buttons; a null payload changes nothing. The
		/// mini-menu count adds friend requests and new monsters together, and the mission reward
		/// mark shows only for a positive count.
		/// </summary>
		private void OnBadgeData(SimJsonBadgeData badgeData)
		{
			// ミッション
			if(badgeData == null)
			{
				return;
			}
			leadButtons.missionNo = badgeData.missionNo;

			// ミニメニュー
			topButtons.numberPresent = badgeData.gift;
			topButtons.numberMiniMenu = badgeData.friendRequest + badgeData.newMonster;
			leadButtons.markMissionReward = badgeData.missionReward > 0;
			leadButtons.MarkEventQuest(badgeData.eventQuest, badgeData.isFrog);				
		}
	}
}

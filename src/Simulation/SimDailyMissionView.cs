/*
 * Builds and runs a mission-list panel. cmdCreate works through a phase counter: it asks for eight
 * prefabs to load asynchronously, then returns early on each call until every request is finished.
 * After that it instantiates the tab bar, time-limit label, progress widget, item-detail dialog,
 * award button and scroll view, and issues cmdCreateCell. cmdCreateCell counts the entries for the
 * chosen mission type and fills the scroll view with up to eight cells. The time-limit label and
 * the progress widget take turns being visible: setting a time or message shows the label, and
 * RestMission shows progress instead. release_ destroys everything that was created and runs on
 * both cmdRelease and OnDestroy.
 */
namespace Simulation
{
	using DRAROTEC;
	using UnityEngine;

	public class SimDailyMissionView : SimPanelView
	{
#region member variable.
		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so the order here must match the
		/// path list; Num is the count (8) and sizes requests_.
		/// </summary>
		enum ResourceType {
			Tab,
			Time,
			Progress,
			Cell,
			ScrollView,
			GearIcon,
			GoogleAward,
			ItemDetail,
			Num,
		}
		SysResourceRequest[] requests_ = null;
		
		/// <summary>
		/// One path per ResourceType value, in the same order; adding a resource means adding an
		/// enum value before Num and a path at the matching position.
		/// </summary>
		string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimTabDailyMission.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimTimeLimit.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimMissionProgress.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellDailyMission.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimMenuSubGoogleAward.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetail.prefab",
		};
		
		SimUIDailyMissionTab tab_ = null;
		SimUITimeLimit time_ = null;
		SimUIMissionProgress progress_ = null;
		System.Collections.Generic.List<SimUICellDailyMission> cells_ = new System.Collections.Generic.List<SimUICellDailyMission>();
		SimUIButton buttonGoogleAward_ = null;
		UnityEngine.GameObject goScrollView_ = null;
		SimUIScrollView scrollView_ = null;
		MissionMode missionMode_;
		MissionType missionType_;
		SimUIEmptyMessage emptyMessage_ = null;
		/// <summary>
		/// Entry count for missionType_, set in phase 1 of cmdCreateCell and used in phase 2 to
		/// size the list.
		/// </summary>
		int missionNum_;
		SimUIItemDetail itemDetail_;

#endregion
		
		
#region public.
		public SimDailyMissionView() {
		}
		
		public SimUIDailyMissionTab tab { 
			get { return tab_; }
		}
		
		public System.Collections.Generic.List<SimUICellDailyMission> cells {
			get { return cells_; }
		}
		

		/// <summary>
		/// Write-only; TimeLimit divides the value by 60 twice, so 5400 becomes 90 and is shown as
		/// 1 and 30.
		/// </summary>
		public int timeLimit {
			set {
				TimeLimit(value);
			}
		}
		public string timeLabel {
			set {
				Message(value);
			}
		}
		
		public SimUIButton buttonGoogleAward 
		{
			get {
				return buttonGoogleAward_;
			}
		}
		
		public SimUIScrollView scrollView
		{
			get {
				return scrollView_;
			}
		}
		
		/// <summary>
		/// Does nothing until cmdCreate has built the widgets. For example, 5 missions with 3
		/// cleared give isChallenge true and SetNum(3, 5).
		/// </summary>
		public void RestMission(SimJsonNormalMissionData normal)
		{
			if(time_==null || progress_==null)return;
			
			progress_.gameObject.SetActive(true);
			time_.gameObject.SetActive(false);
			
			int num = normal.mission.Length;
			int clear = 0;

			for(int i=0; i<num; i++)
			{
				if(normal.mission[i].isClear)
				{
					clear++;
				}
			}

			// A nextMissionNo of 4 shows 3; a value of 0 or less falls back to the badge data's
			// mission number.
			progress_.missionNum = normal.nextMissionNo > 0 ? normal.nextMissionNo - 1 : SimParamManager.jsonBadgeData.missionNo;
			progress_.isChallenge = clear < num;
			progress_.SetNum(clear, num);				
		}
		
		public SimUIItemDetail itemDetail 
		{
			get {
				return itemDetail_;
			}
		}
#endregion

#region player command.
		public override void cmdCreate() {
			switch(phase) {
			case 0:
				// args[0] is unboxed as int before the enum cast, so the argument must be a boxed
				// int.
				missionType_ = (MissionType)(int)args[0];				
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				
				// リソースのロードをリクエストする.
				for(int i=0; i<(int)ResourceType.Num; i++) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}				
				++phase;
				break;
			case 1:
				for(int i=0; i<(int)ResourceType.Num; i++) {
					// Returns without advancing phase, so the next call checks all requests again.
					if(!requests_[i].isDone) {
						return;
					}
				}
				
				// The tab is created before the mission-data check, so with no data only the tab
				// exists and the other widgets stay null; the null guards in RestMission,
				// TimeLimit, Message and release_ handle that case.
				tab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIDailyMissionTab>();
				if(SimParamManager.jsonMission==null) {
					Done(null);
					return;
				}
				time_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Time].prefab).GetComponent<SimUITimeLimit>();
				progress_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Progress].prefab).GetComponent<SimUIMissionProgress>();

				// Goes on the Dialog panel rather than panelId, starting hidden with its open
				// animation stopped until it is used.
				itemDetail_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.ItemDetail].prefab).GetComponent<SimUIItemDetail>();
				itemDetail_.gameObject.SetActive(false);
				itemDetail_.animOpen.Stop();
				
				tab.tabText0 = SysTextData.GetText("mission_normal");
				tab.tabText1 = SysTextData.GetText("mission_daily");
				tab.tabText2 = SysTextData.GetText("mission_extra");
				tab.tabText3 = SysTextData.GetText("mission_limited");


				buttonGoogleAward_ = 
						SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, 
							requests_[(int)ResourceType.GoogleAward].prefab).GetComponent<SimUIButton>();

				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, 
														SysUIAnchorType.Center, 
														requests_[(int)ResourceType.ScrollView].prefab);

				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				
				// Builds the first list for the mission type passed to cmdCreate; phase 2 then
				// completes the create command.
				SelfCommand(cmdCreateCell, missionType_);
				++phase;
				break;
			case 2:
				
				Done(null);
				break;
			}
		}
		
		/// <summary>
		/// Can be issued again with another mission type to rebuild the list, because phase 2
		/// clears the old cells first.
		/// </summary>
		public void cmdCreateCell() {
			switch(phase) {
			case 0:
				phase = 0;
				missionType_ = (MissionType)(int)args[0];
				phase++;
				break;
			
			case 1:
				// A type not listed here leaves missionNum_ at its previous value.
				switch(missionType_) {
				case MissionType.Normal:
					missionNum_ = SimParamManager.jsonNormalMissionData.Length;
					break;
				case MissionType.Daily:
					missionNum_ = SimParamManager.jsonDailyMissionData.Length;
					break;
				case MissionType.Extra:
					missionNum_ = SimParamManager.jsonExtraMissionData.Length;
					break;
				case MissionType.Limited:
					missionNum_ = SimParamManager.jsonLimitedMissionData.Length;
					break;
				}
				phase++;
				break;
				
			case 2:
				// Pooled objects and old cells are cleared before rebuilding so the new list does
				// not stack on the old one.
				SimObjectPool.ReleaseAll();
				
				scrollView_.ClearCells(true);
				cells_.Clear();
				
				// The scroll view gets the full count, but at most eight cells are instantiated:
				// for 20 missions, 8 cells are built and WrapCell receives 20.
				scrollView_.WrapCell(true, missionNum_);
				{
					int max = System.Math.Min(8, missionNum_);
					for(int i=0; i<max; i++) {
						
						SimUICellDailyMission cell = SysUIPanelManager.Instantiate2d(panelId,
										SysUIAnchorType.Center, 
										requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellDailyMission>();
				

						cell.Setup(missionType_);

						// For Daily missions item keeps its freshly constructed defaults, so
						// SetRewardGroup gets an item with no id or count assigned.
						SimJsonRewardData reward = new SimJsonRewardData();
						SimJsonItemData item = new SimJsonItemData();
						
						switch(missionType_) {
						case MissionType.Normal:
							cell.SetupNormal(SimParamManager.jsonNormalMissionData[i], i);				
							reward = SimParamManager.jsonNormalMissionData[i].reward;
							item.id  = SimParamManager.jsonNormalMissionData[i].rewardItemGroupId;
							item.num = SimParamManager.jsonNormalMissionData[i].rewardItemGroupNum;
							break;
						case MissionType.Daily:
							cell.SetupGenelic(SimParamManager.jsonDailyMissionData[i], i, missionType_);
							reward = SimParamManager.jsonDailyMissionData[i].reward;
							break;
						case MissionType.Extra:
							cell.SetupEvent(SimParamManager.jsonExtraMissionData[i], i, missionType_);
							reward = SimParamManager.jsonExtraMissionData[i].reward;
							item.id  = SimParamManager.jsonExtraMissionData[i].rewardItemGroupId;
							item.num = SimParamManager.jsonExtraMissionData[i].rewardItemGroupNum;
							break;
						case MissionType.Limited:
							cell.SetupEvent(SimParamManager.jsonLimitedMissionData[i], i, missionType_);
							reward = SimParamManager.jsonLimitedMissionData[i].reward;
							item.id  = SimParamManager.jsonLimitedMissionData[i].rewardItemGroupId;
							item.num = SimParamManager.jsonLimitedMissionData[i].rewardItemGroupNum;
							break;
						}
						cell.SetReward(reward);
						cell.SetRewardGroup(item);
						
						scrollView_.AddCell(cell);
						cells_.Add(cell);
					}
				}
				
				// The empty message is added only once while the list is empty and is removed as
				// soon as a rebuild has entries, so switching tabs never stacks messages.
				if(missionNum_ == 0)
				{
					if(emptyMessage_ == null)
					{
						emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, SimEmptyMessageType.mission_list);
					}
				}
				else
				{
					if(emptyMessage_ != null)
					{
						SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
						emptyMessage_ = null;
					}
				}
				
				// Anchors to this panel's transform with the tab layout, then resets the scroll
				// position so a rebuilt list starts from its beginning.
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTab);
				scrollView_.ResetPosition(true);
				
				Done(null);
				break;
			}
		}
		
		/// <summary>
		/// Finishes in a single call, unlike the phased create commands.
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done(null);
		}
#endregion
		
#region data command.
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}
		
		/// <summary>
		/// Runs from both cmdRelease and OnDestroy; each field is nulled after it is destroyed, so
		/// a second run skips those fields.
		/// </summary>
		protected void release_() {
			foreach(SimUICellDailyMission cell in cells_) {
				cell.releaseData_();
			}
			cells_.Clear();
			
			if(tab_!=null) {
				GameObject.Destroy(tab_.gameObject);
				tab_ = null;
			}
			
			if(time_!=null) {
				GameObject.Destroy(time_.gameObject);
				time_ = null;
			}
			
			if(progress_!=null) {
				GameObject.Destroy(progress_.gameObject);
				progress_ = null;
			}
			
			if(goScrollView_!=null) {
				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			
			if(buttonGoogleAward_!=null) {
				GameObject.Destroy(buttonGoogleAward_.gameObject);
				buttonGoogleAward_ = null;
			}
			
			if(emptyMessage_ != null)
			{
				SimUIEmptyMessage.RemoveMessage(scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}
	

			if(itemDetail_!=null) {
				GameObject.Destroy(itemDetail_.gameObject);
				itemDetail_ = null;
			}
		}
		
		private void TimeLimit(int time)
		{
			if(time_==null || progress_==null)return;
			time_.gameObject.SetActive(true);
			progress_.gameObject.SetActive(false);
			
			// A negative time is clamped, so it displays as 0 and 0.
			if(time<0)
			{
				time = 0;
			}
		
			// time/60 here, then /60 and %60 below, split the value into two displayed parts; 3661
			// gives 61, shown as 1 and 1.
			int hour = time/60;
			time_.labelTimeLimit.text = SysTextData.GetText("mission_time_limit", 
															(hour / 60).ToString(),
															(hour % 60).ToString());
		}
		/// <summary>
		/// Shows arbitrary text in place of the countdown, hiding the progress widget the same way
		/// TimeLimit does.
		/// </summary>
		public void Message(string text)
		{
			if(time_==null || progress_==null)return;
			time_.gameObject.SetActive(true);
			progress_.gameObject.SetActive(false);
			
			time_.labelTimeLimit.text = text;
		}
#endregion
	}
}

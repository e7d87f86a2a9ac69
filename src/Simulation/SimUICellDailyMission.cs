/*
 * Fills one recyclable cell of a mission list from the mission arrays kept in SimParamManager.
 * Setup records which list the cell belongs to. WrapSetup is called with a list index; it reads
 * that entry from the matching array and fills labels and icons through the type-specific setup
 * method. It also stores the reward item, the reward group and the mission id for outside readers.
 * The reward icon is taken from SimObjectPool on first use and reused on later wraps until
 * releaseData_ returns it.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimUICellDailyMission : SimUICell
	{		
		SimUICommonIcon commonIcon_;
		/// <summary>
		/// Overwritten field by field in SetReward, so a caller holding this object sees the
		/// current reward after each wrap.
		/// </summary>
		SimJsonItemData itemData_ = new SimJsonItemData();
		/// <summary>
		/// Replaced by a new object on each WrapSetup, unlike itemData_.
		/// </summary>
		SimJsonItemData itemGroup_ = new SimJsonItemData();
		
		SimJsonNormalMissionItemData[] missionNormal_;
		SimJsonEventMissionItemData[] missionEvent_;
		SimJsonMissionData[] missionGenelic_;
		MissionType missionType_;
		
		/// <summary>
		/// Holds missionId for normal, extra and limited missions and missionUniqueId for daily
		/// ones; it is 0 when the type matches none of the cases.
		/// </summary>
		long missionId_;
		
		[SerializeField] UILabel _labelMissionTitle;
		[SerializeField] UILabel _labelMissionCaption;
		[SerializeField] UILabel _labelMissionProgress;
		[SerializeField] UILabel _labelMissionType;
		[SerializeField] SimUIButton _buttonMission;
		[SerializeField] SimUIButton _buttonReceive;
		[SerializeField] UISprite _sprIcon;
		[SerializeField] UISprite _sprClear;
		[SerializeField] UILabel _labelRewardName;
		[SerializeField] UISprite _sprRewardIcon;
		[SerializeField] UILabel _labelRewardNum;
		[SerializeField] Transform _transIconPos;
		[SerializeField] UILabel _labelLimit;
		[SerializeField] SimUIButton _buttonItem;
		
		public UILabel labelMissionTitle {
			get {
				return _labelMissionTitle;
			}
		}
		
		public UILabel labelMissionCaption {
			get {
				return _labelMissionCaption;
			}
		}
		
		public UILabel labelMissionProgress {
			get {
				return _labelMissionProgress;
			}
		}
		
		public UILabel labelMissionType {
			get {
				return _labelMissionType;
			}
		}
		
		public SimUIButton buttonMission {
			get {
				return _buttonMission;
			}
		}
		
		public SimUIButton buttonReceive {
			get {
				return _buttonReceive;
			}
		}
		
		public UISprite sprIcon {
			get {
				return _sprIcon;
			}
		}
		
		public UISprite sprClear {
			get {
				return _sprClear;
			}
		}
		
		public UILabel labelRewardName {
			get {
				return _labelRewardName;
			}
		}
		
		public UISprite sprRewardIcon {
			get {
				return _sprRewardIcon;
			}
		}
		
		public UILabel labelRewardNum {
			get {
				return _labelRewardNum;
			}
		}
		
		public Transform transIconPos {
			get {
				return _transIconPos;
			}
		}
		
		public UILabel labelLimit {
			get {
				return _labelLimit;
			}
		}
		
		public SimUIButton buttonItem
		{
			get { return _buttonItem; }
		}
		
		public SimJsonItemData itemData
		{
			get { return itemData_; }
		}
		public SimJsonItemData itemGroup
		{
			get { return itemGroup_; }
		}
		
		public long missionId {
			get {
				return missionId_;
			}
		}
		
		public void Setup(MissionType missionType)
		{
			missionType_ = missionType;
		}
		
		public void SetupNormal(SimJsonNormalMissionItemData mission, int listIndex)
		{
			_labelMissionTitle.text = mission.title;
			_labelMissionProgress.text = SysTextData.GetText ("mission_progress", mission.progress.ToString(), mission.progressBase.ToString());
			
			_sprIcon.spriteName = missionIconName(mission.category);
			
			_labelMissionType.text = SysTextData.GetText ("mission_type_normal");
			
			_labelMissionCaption.text = mission.content;
			
			// ミッションクリア、受け取り状況で表示
			setClearGet(mission.isClear, mission.isGet, listIndex);
		}
		
		/// <summary>
		/// Extra and limited missions share this layout; only the type label differs, and the limit
		/// label is hidden when limitMsg.IsNullOrEmpty() is true.
		/// </summary>
		public void SetupEvent(SimJsonEventMissionItemData mission, int listIndex, MissionType missionType)
		{
			_labelMissionTitle.text = mission.title;
			_labelMissionProgress.text = SysTextData.GetText ("mission_progress", mission.progress.ToString(), mission.progressBase.ToString());
			
			_sprIcon.spriteName = missionIconName(mission.category);
			
			_labelMissionType.text = (missionType == MissionType.Extra) ? SysTextData.GetText ("mission_type_extra") : SysTextData.GetText ("mission_type_limited");
			
			_labelMissionCaption.text = mission.content;
			
			// ミッションクリア、受け取り状況で表示
			setClearGet(mission.isClear, mission.isGet, listIndex);
			
			_labelLimit.gameObject.SetActive(!mission.limitMsg.IsNullOrEmpty());
			_labelLimit.text = mission.limitMsg;
		}
		
		public void SetupGenelic(SimJsonMissionData mission, int listIndex, MissionType missionType)
		{
			_labelMissionTitle.text = mission.title;
			_labelMissionProgress.text = SysTextData.GetText ("mission_progress", mission.progress.ToString(), mission.progressBase.ToString());
			
			// Daily and weekly missions take the icon suffix straight from the type as two digits,
			// so type 3 gives spr_icon_daily_mission_03, unlike the category mapping used for the
			// others.
			_sprIcon.spriteName = "spr_icon_daily_mission_" + mission.type.ToString("00");
			
			_labelMissionType.text = (missionType == MissionType.Daily) ? SysTextData.GetText ("mission_type_daily") : SysTextData.GetText ("mission_type_weekly");
			
			_labelMissionCaption.text = mission.content;
			
			// ミッションクリア、受け取り状況で表示
			setClearGet(mission.isClear, mission.isGet, listIndex);
		}
		
		/// <summary>
		/// アイコンを設定する
		/// </summary>
		/// <param name="itemId">アイテムID.</param>
		public void SetupIcon(int itemId, int level = 1)
		{
			// The icon is created once under _transIconPos and reused on later calls, so recycling
			// a cell re-runs Setup on the same icon rather than allocating another.
			if( commonIcon_ == null ) {
				commonIcon_ = SimObjectPool.CreateCommonIcon( _transIconPos );	
				commonIcon_.depth = 20;
				
			}
			commonIcon_.Setup( itemId, level, false, -1, 0 );
			if( commonIcon_.button != null ) {
				// The icon's collider is disabled so the icon does not take presses itself.
				commonIcon_.button.disableCollider = true;
			}
		}

		public override void WrapSetup( int cellNo, int listIndex )
		{
			base.WrapSetup( cellNo, listIndex );
			
			// For a mission type not listed below, these stay as an empty reward, a new group and
			// id 0.
			SimJsonRewardData reward = new SimJsonRewardData();
			SimJsonItemData group = new SimJsonItemData();
			long missionId = 0;
			switch( missionType_ ) {
				case MissionType.Normal:
					SetupNormal( SimParamManager.jsonNormalMissionData[listIndex], listIndex );
					reward = SimParamManager.jsonNormalMissionData[listIndex].reward;
					group.id = SimParamManager.jsonNormalMissionData[listIndex].rewardItemGroupId;
					group.num = SimParamManager.jsonNormalMissionData[listIndex].rewardItemGroupNum;
					missionId = SimParamManager.jsonNormalMissionData[listIndex].missionId;
					break;
				case MissionType.Daily:
					// Daily missions have no reward group fields, so group keeps its fresh
					// defaults.
					SetupGenelic( SimParamManager.jsonDailyMissionData[listIndex], listIndex, missionType_ );
					reward = SimParamManager.jsonDailyMissionData[listIndex].reward;
					missionId = SimParamManager.jsonDailyMissionData[listIndex].missionUniqueId;
					break;
				case MissionType.Extra:
					SetupEvent( SimParamManager.jsonExtraMissionData[listIndex], listIndex, missionType_ );
					reward = SimParamManager.jsonExtraMissionData[listIndex].reward;
					group.id = SimParamManager.jsonExtraMissionData[listIndex].rewardItemGroupId;
					group.num = SimParamManager.jsonExtraMissionData[listIndex].rewardItemGroupNum;
					missionId = SimParamManager.jsonExtraMissionData[listIndex].missionId;
					break;
				case MissionType.Limited:
					SetupEvent( SimParamManager.jsonLimitedMissionData[listIndex], listIndex, missionType_ );
					reward = SimParamManager.jsonLimitedMissionData[listIndex].reward;
					group.id = SimParamManager.jsonLimitedMissionData[listIndex].rewardItemGroupId;	
					group.num = SimParamManager.jsonLimitedMissionData[listIndex].rewardItemGroupNum;
					missionId = SimParamManager.jsonLimitedMissionData[listIndex].missionId;
					break;
			}
			
			// 報酬を設定
			SetReward (reward);
			SetRewardGroup(group);
			SetMissionId( missionId );
		}
		public void SetReward (SimJsonRewardData reward)
		{
			
			// Only rewards of item type show a count, formatted with thousands separators; under a
			// culture using commas, 12500 becomes 12,500.
			if (SimItemUtil.GetItemType(reward.itemId) == SimItemType.Item) {
				labelRewardNum.gameObject.SetActive(true);
				labelRewardNum.text = reward.num.ToString ("#,0");
			} 
			else {
				labelRewardNum.gameObject.SetActive(false);
			}
			
			// アイコン設定
			SetupIcon(reward.itemId, reward.itemParameter);
			itemData_.id = reward.itemId;
			itemData_.num = reward.num;
		}
		
		public void SetRewardGroup( SimJsonItemData group  )
		{
			itemGroup_ = group;
		}
		
		public void SetMissionId( long id  )
		{
			missionId_ = id;
		}
		
		/// <summary>
		/// Returns the pooled icon and clears the reference so that the next SetupIcon takes a new
		/// one from the pool.
		/// </summary>
		public void releaseData_()
		{
			if( commonIcon_ != null ) {
				SimObjectPool.ReleaseCommonIcon( commonIcon_ );
				commonIcon_ = null;
			}
		}
		
		/// <summary>
		/// Maps a mission category to a two-digit sprite suffix through the table below. Category 3
		/// gives index 2 and spr_icon_daily_mission_02, and an unlisted category keeps index 0 and
		/// gives suffix 00.
		/// </summary>
		string missionIconName(int num)
		{
			string str = "spr_icon_daily_mission_";
			int index = 0;
			switch( num )
			{
				case 1:
					index = 8;
					break;
				case 2:
					index = 9;
					break;
				case 3:
					index = 2;
					break;
				case 4:
					index = 3;
					break;
				case 5:
					index = 1;
					break;
				case 6:
					index = 4;
					break;
				case 7:
					index = 5;
					break;
				case 8:
					index = 10;
					break;
				case 9:
					index = 7;
					break;
			}
			
			return str + index.ToString("00");
		}
		
		/// <summary>
		/// Derives four display states from the two flags. Cleared but not received shows the clear
		/// mark and the receive button, hides the caption and the item button, and keeps the
		/// mission button enabled. Cleared and received disables the mission button and shows the
		/// caption again.
		/// </summary>
		void setClearGet(bool isClear, bool isGet, int index)
		{
			_sprClear.gameObject.SetActive(isClear);
						
			// クリアしていない もしくは 受け取っていない
			_buttonMission.isEnable = !isClear || !isGet;
			
			// クリアしている かつ 受け取っていない
			_buttonReceive.isDisplay = isClear && !isGet;
			
			// クリアしていない もしくは 受け取っているなら表示
			_labelMissionCaption.gameObject.SetActive(!isClear || isGet);
			
			// クリアしていないなら表示
			_buttonItem.isDisplay = !isClear;
		}
	}
}

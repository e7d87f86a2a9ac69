/*
 * Keeps state that screens share in one place. Each static property reads or writes a field on the
 * instance object exposed by SysSingletonBase, so a value set by one caller stays visible to every
 * later caller until it is replaced. Most fields are data objects that are stored and returned as
 * they are. A few members do more: the quest-data setter also picks the matching event entry, the
 * guild-member toggle is persisted through SysUserSaveData, and OnBadgeData raises the badge event
 * on demand. ClearGameParameters and ClearGameCallFrom reset part of this state, and everything
 * else lasts until it is overwritten.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;
using static DRAROTEC.InAppPurchaseControl;

namespace Simulation {
/// <summary>
/// Passes itself as the type argument of SysSingletonBase, and every static member below goes
/// through that base's instance, so none of them work without it.
/// </summary>
public class SimParamManager : SysSingletonBase<SimParamManager> {
    #region Working

    /// <summary>
    /// Reference fields in this region start null, and int and bool fields start at 0 and false,
    /// until a caller assigns them through the matching static property. Only the fields given
    /// initialisers further down begin non-null.
    /// </summary>
    private SimJsonHome jsonHome_;
    private SimJsonFriendRoom jsonFriendRoom_;
    private SimJsonPlayerData jsonPlayerData_;
    private SimJsonGameBaseData jsonGameBaseData_;
    private SimJsonQuestList jsonQuestList_;
    private SimJsonEventQuestList jsonEventQuestList_;
    private SimJsonQuestHelper jsonQuestHelper_;
    private SimJsonQuestMenu jsonQuestMenu_;
    private SimJsonQuestData jsonQuestData_;
    private SimJsonEventQuestData jsonEventQuestData_;
    private SimQuestRoomInfo questRoomInfo_;
    /// <summary>
    /// Typed as player data, not SimJsonQuestHelper, and kept apart from jsonQuestHelper_. The two
    /// are set and read independently.
    /// </summary>
    private SimJsonPlayerData questHelper_;
    private int questDeckId_;
    /// <summary>
    /// Exposed through the property spelled questFriendOnry.
    /// </summary>
    private bool questFriendOnly_;
    private bool questURLMulti_;
    private bool questRetry_;
    private SimJsonDeckData[] jsonDeckDatas_;
    private int mainDeckNo_;
    private SimJsonGachaLineup jsonGachaLineup_;
    private SimJsonGachaQuestList jsonGachaQuestList_;
    private SimJsonGetEquipData jsonEquipDatas_;
    private SimJsonCompeTop jsonCompeTop_;
    private SimJsonCompeHelper jsonCompeHelper_;
    private SimJsonCompeEntryPlayerData[] jsonCompeEntryPlayerData_;
    private SimJsonCompeResultData jsonCompeResultData_;
    private SimJsonQuestResultData jsonQuestResultData_;
    private SimJsonLogin loginParameter_;
    private SimJsonVersionCheck versionCheck_;
    private SimJsonShopList jsonShopList_;
    private SimJsonMission jsonMission_;
    private SimJsonNormalMissionItemData[] jsonNormalMissionData_;
    private SimJsonMissionData[] jsonDailyMissionData_;
    private SimJsonEventMissionItemData[] jsonExtraMissionData_;
    private SimJsonEventMissionItemData[] jsonLimitedMissionData_;
    private SimStrengthParameter strengthParameter_;
    private SimDeliveryParameter deliveryParameter_;
    private SimEvolutionParameter evolutionParameter_;
    private List<ProductInfo> jsonProductList_;
    private SimJsonGetBreedMonsterData jsonBreedMonsterDatas_;
    private bool assetbundleInitialized_;
    private SimJsonDegreeData[] newDegrees_;
    private SimJsonLoginBonusData loginBonus_;
    private SimJsonMultiRewardData[] premiumBonus_;
    private SimJsonRentalBonusData rentalBonus_;
    private SimJsonMonsterpediaRewardData[] monpediaRewards_;
    private SimJsonBadgeData jsonBadgeData_;
    /// <summary>
    /// Starts null and is only ever replaced as a whole array through isSelectMultiMission. Nothing
    /// here sizes it or fills it in.
    /// </summary>
    private bool[] isSelectMultiMission_;
    private bool info_;
    private bool isShopReload_;
    private bool isShopFail_;
    private bool isBuy_;
    private bool isOrbCreate_;
    private bool isOrbEquip_;
    private bool isEvolveAwake_;
    private int shortTimeType_;
    private string premiumDetailText_;
    private SimJsonAdventQuestList jsonAdventQuestList_;
    private SimJsonItemGet jsonItemGet_;
    private SimJsonGuildHome jsonGuildHome_;
    /// <summary>
    /// Backing store for the private showGuildMemberOnHome_ property. Start writes this field
    /// directly so that loading the saved value does not trigger the property's save-data write.
    /// </summary>
    private bool showGuildMemberOnHome__;
    private SimJsonBlacklistInfo jsonBlackList_;
    private SimJsonGvGRecord jsonGvgRecord_;
    private SimJsonGvGResultData gvgResultData_;
    private SimJsonPvPHome jsonPvPHome_;
    private SimJsonChapterScenarioList jsonScenarioList_;
    private SimJsonContestResultData contestResultData_;
    private SimJsonExploreList jsonExploreList_;
    private SimJsonExploreData jsonExploreData_;
    private int towerQuestId_;
    private int endingState_;
    private SimJsonAfterClose jsonAfterClose_;
    /// <summary>
    /// Exposed through a getter only. Callers add and remove entries in this one shared dictionary
    /// but cannot swap it for another, and ClearGameParameters does not empty it.
    /// </summary>
    private Dictionary<int,SimJsonQuestBaseData> jsonQuestBaseDatas_ = new Dictionary<int,SimJsonQuestBaseData>();
    /// <summary>
    /// Keyed by quest id. AddQuestKind fills it and GetQuestKind reads it.
    /// </summary>
    private Dictionary<int,SimQuestKind> questKind_ = new Dictionary<int,SimQuestKind>();
    /// <summary>
    /// These three objects are created when the instance is constructed, so they can be read before
    /// anyone assigns them. Their setters can still replace them, including with null.
    /// </summary>
    private SimBattleParameter battleParameter_ = new SimBattleParameter();
    private SimSoloBattleResult soloBattleResult_ = new SimSoloBattleResult();
    private SimCallOtherScene callOtherScene_ = new SimCallOtherScene();
    /// <summary>
    /// Both scenario lists start empty rather than null, so callers can add to them without
    /// creating them first.
    /// </summary>
    private List<string> eventMissionOpenScenario_ = new List<string>();
    private List<string> eventNewsScenario_ = new List<string>();
    /// <summary>
    /// Starts with a no-op handler that no subscriber can remove, because nobody else holds a
    /// reference to it. The delegate is therefore never null when OnBadgeData invokes it, even with
    /// no listeners.
    /// </summary>
    private event Action<SimJsonBadgeData> onBadgeData_ = p => { };

    #endregion
    #region Interface

    /// <summary>
    /// Forwards add and remove to the private event on the instance, so handlers attach to
    /// whichever object instance returns at the time of the call.
    /// </summary>
    public static event Action<SimJsonBadgeData> onBadgeData {
        add { instance.onBadgeData_ += value; }
        remove { instance.onBadgeData_ -= value; }
    }

    /// <summary>
    /// This accessor and most that follow just read and write the instance field, handing back the
    /// same reference with no checks. The exceptions are jsonQuestData, showGuildMemberOnHome and
    /// the getter-only jsonQuestBaseDatas.
    /// </summary>
    public static SimJsonHome jsonHome {
        get { return instance.jsonHome_; }
        set { instance.jsonHome_ = value; }
    }

    public static SimJsonFriendRoom jsonFriendRoom {
        get { return instance.jsonFriendRoom_; }
        set { instance.jsonFriendRoom_ = value; }
    }

    public static SimJsonPlayerData jsonPlayerData {
        get {
            return instance.jsonPlayerData_;
        }
        set {
            instance.jsonPlayerData_ = value;
        }
    }

    public static SimJsonGameBaseData jsonGameBaseData {
        get { return instance.jsonGameBaseData_; }
        set { instance.jsonGameBaseData_ = value; }
    }

    public static SimJsonQuestList jsonQuestList {
        get { return instance.jsonQuestList_; }
        set { instance.jsonQuestList_ = value; }
    }

    public static Dictionary<int,SimJsonQuestBaseData> jsonQuestBaseDatas {
        get { return instance.jsonQuestBaseDatas_; }
    }

    /// <summary>
    /// Uses the indexer rather than Add, so registering the same questId twice replaces the earlier
    /// kind instead of throwing.
    /// </summary>
    public static void AddQuestKind(int questId, SimQuestKind questKind) {
        instance.questKind_[questId] = questKind;
    }

    /// <summary>
    /// For an unknown id this returns a new object on every call and never stores it. Edits made to
    /// that object are lost, and a later AddQuestKind for the id still takes effect.
    /// </summary>
    public static SimQuestKind GetQuestKind(int questId) {
        SimQuestKind questKind;
        if (instance.questKind_.TryGetValue(questId, out questKind)) {
            return questKind;
        }
        // 無い場合は全部そろっていることがないので定義無し
        // 通常ｸｴｽﾄとする
        var retKind = new SimQuestKind();
        retKind.questType = (int)SimQuestType.Normal;
        return retKind;
    }

    /// <summary>
    /// Returns the largest argument, or 0 when called with no arguments. For example, Max(3, 7, 5)
    /// starts at 3, moves to 7 and keeps it against 5, returning 7. Max(-4, -2) returns -2, so the
    /// 0 appears only for an empty call and is not a lower bound.
    /// </summary>
    public static int Max(params int[] nums) {
        if (nums.Length == 0) return 0;
        int max = nums[0];
        for (int i = 1; i < nums.Length; ++i) {
            max = max > nums[i] ? max : nums[i];
        }
        return max;
    }

    public static SimJsonEventQuestList jsonEventQuestList {
        get { return instance.jsonEventQuestList_; }
        set { instance.jsonEventQuestList_ = value; }
    }

    public static SimJsonQuestHelper jsonQuestHelper {
        get { return instance.jsonQuestHelper_; }
        set { instance.jsonQuestHelper_ = value; }
    }

    public static SimJsonQuestMenu jsonQuestMenu {
        get { return instance.jsonQuestMenu_; }
        set { instance.jsonQuestMenu_ = value; }
    }

    /// <summary>
    /// Besides storing the quest, the setter recomputes jsonEventQuestData from jsonEventQuestList.
    /// That list therefore has to be assigned first; otherwise the quest is classed as a normal
    /// quest.
    /// </summary>
    public static SimJsonQuestData jsonQuestData {
        get { return instance.jsonQuestData_; }
        set {
            instance.jsonQuestData_ = value;
            //今クエストのIDを持ったクエストデータのイベントIDを持っていれば、イベントクエストとして保存し、Nullなら通常クエストと認識。
            SimJsonEventQuestData eventQuestData = null;
            // Scans every event entry and every quest inside it without stopping at a match, so
            // the last matching entry wins. If entries A and then B both list quest 120, B is
            // kept. Entries whose questData is null are skipped.
            if ( jsonEventQuestList != null && jsonEventQuestList.questData != null) {
                foreach ( var e in jsonEventQuestList.questData ) {
                    if ( e.questData == null ) continue;
                    foreach( var f in e.questData ) {
                        // Reads jsonQuestData through the static getter, which already returns the
                        // value stored at the start of this setter.
                        if ( f.questId == jsonQuestData.questId ) eventQuestData = e;
                    }
                }
            }
            // Assigned even when nothing matched, which sets it to null. That clears the event
            // data left over from a previous event quest.
            jsonEventQuestData = eventQuestData;
        }
    }

    public static SimJsonEventQuestData jsonEventQuestData {
        get { return instance.jsonEventQuestData_; }
        set { instance.jsonEventQuestData_ = value; }
    }

    public static SimQuestRoomInfo questRoomInfo {
        get { return instance.questRoomInfo_; }
        set { instance.questRoomInfo_ = value; }
    }

    public static SimJsonPlayerData questHelper {
        get { return instance.questHelper_; }
        set { instance.questHelper_ = value; }
    }

    public static int questDeckId {
        get { return instance.questDeckId_; }
        set { instance.questDeckId_ = value; }
    }

    public static bool questFriendOnry {
        get { return instance.questFriendOnly_;}
        set { instance.questFriendOnly_ = value; }
    }

    public static bool questURLMulti {
        get { return instance.questURLMulti_;}
        set { instance.questURLMulti_ = value; }
    }

    public static bool questRetry {
        get { return instance.questRetry_;}
        set { instance.questRetry_ = value; }
    }
     
    public static SimJsonDeckData[] jsonDeckDatas {
        get { return instance.jsonDeckDatas_; }
        set { instance.jsonDeckDatas_ = value; }
    }

    public static int mainDeckNo {
        get { return instance.mainDeckNo_; }
        set { instance.mainDeckNo_ = value; }
    }

    public static SimJsonGachaLineup jsonGachaLineup {
        get { return instance.jsonGachaLineup_; }
        set { instance.jsonGachaLineup_ = value; }
    }

    public static SimJsonGachaQuestList jsonGachaQuestList {
        get { return instance.jsonGachaQuestList_; }
        set { instance.jsonGachaQuestList_ = value; }
    }

    public static SimJsonGetEquipData jsonEquipDatas {
        get { return instance.jsonEquipDatas_; }
        set { instance.jsonEquipDatas_ = value; }
    }

    public static SimJsonCompeTop jsonCompeTop {
        get { return instance.jsonCompeTop_; }
        set { instance.jsonCompeTop_ = value; }
    }

    public static SimJsonCompeHelper jsonCompeHelper {
        get { return instance.jsonCompeHelper_; }
        set { instance.jsonCompeHelper_ = value; }
    }

    public static SimJsonCompeEntryPlayerData[] jsonCompeEntryPlayerData {
        get { return instance.jsonCompeEntryPlayerData_; }
        set { instance.jsonCompeEntryPlayerData_ = value; }
    }
    
    public static SimJsonCompeResultData jsonCompeResultData {
        get { return instance.jsonCompeResultData_; }
        set { instance.jsonCompeResultData_ = value; }
    }

    public static SimJsonQuestResultData jsonQuestResultData {
        get { return instance.jsonQuestResultData_; }
        set { instance.jsonQuestResultData_ = value; }
    }

    public static SimJsonLogin jsonLoginData {
        get { return instance.loginParameter_; }
        set { instance.loginParameter_ = value; }
    }

    public static SimJsonVersionCheck jsonVersionCheck {
        get { return instance.versionCheck_; }
        set { instance.versionCheck_ = value; }
    }

	public static SimJsonShopList jsonShopList {
		get { return instance.jsonShopList_; }
		set { instance.jsonShopList_ = value; }
	}

    public static SimJsonMission jsonMission {
        get { return instance.jsonMission_; }
        set { instance.jsonMission_ = value; }
    }

    public static SimJsonNormalMissionItemData[] jsonNormalMissionData {
        get { return instance.jsonNormalMissionData_; }
        set { instance.jsonNormalMissionData_ = value; }
    }

    public static SimJsonMissionData[] jsonDailyMissionData {
        get { return instance.jsonDailyMissionData_; }
        set { instance.jsonDailyMissionData_ = value; }
    }

    public static SimJsonEventMissionItemData[] jsonExtraMissionData {
        get { return instance.jsonExtraMissionData_; }
        set { instance.jsonExtraMissionData_ = value; }
    }

    public static SimJsonEventMissionItemData[] jsonLimitedMissionData {
        get { return instance.jsonLimitedMissionData_; }
        set { instance.jsonLimitedMissionData_ = value; }
    }

    public static SimBattleParameter battleParameter {
        get { return instance.battleParameter_; }
        set { instance.battleParameter_ = value; }
    }

    public static SimSoloBattleResult soloBattleResult {
        get { return instance.soloBattleResult_; }
        set { instance.soloBattleResult_ = value; }
    }

    public static SimCallOtherScene callOtherScene {
        get { return instance.callOtherScene_; }
        set { instance.callOtherScene_ = value; }
    }

    public static SimStrengthParameter strengthParameter {
        get { return instance.strengthParameter_; }
        set { instance.strengthParameter_ = value; }
    }

    public static SimDeliveryParameter deliveryParameter {
        get { return instance.deliveryParameter_; }
        set { instance.deliveryParameter_ = value; }
    }

    public static SimEvolutionParameter evolutionParameter {
        get { return instance.evolutionParameter_; }
        set { instance.evolutionParameter_ = value; }
    }

    public static List<ProductInfo> jsonProductList {
        get { return instance.jsonProductList_; }
        set { instance.jsonProductList_ = value; }
    }
    public static SimJsonGetBreedMonsterData jsonBreedMonsterDatas {
        get { return instance.jsonBreedMonsterDatas_; }
        set { instance.jsonBreedMonsterDatas_ = value; }
    }
	
    public static bool assetbundleInitialized {
        get { return instance.assetbundleInitialized_; }
        set { instance.assetbundleInitialized_ = value; }
    }

	public static SimJsonDegreeData[] newDegrees {
		get { return instance.newDegrees_; }
		set { instance.newDegrees_ = value; }
	}

	public static SimJsonLoginBonusData loginBonus {
		get { return instance.loginBonus_; }
		set { instance.loginBonus_ = value; }
	}
    
	public static SimJsonMultiRewardData[] premiumBonus { 
		get { return instance.premiumBonus_;}
		set { instance.premiumBonus_ = value;}
	}

    public static SimJsonRentalBonusData rentalBonus { 
        get { return instance.rentalBonus_;}
        set { instance.rentalBonus_ = value;}
    }

	public static SimJsonMonsterpediaRewardData[] monpediaReward {
		get { return instance.monpediaRewards_;}
		set { instance.monpediaRewards_ = value;}
    }
	
	public static SimJsonBadgeData jsonBadgeData {
		get { return instance.jsonBadgeData_;}
		set { instance.jsonBadgeData_ = value; } 
	}

    /// <summary>
    /// Sends the current jsonBadgeData, which may be null if it was never set, to every subscriber.
    /// Assigning jsonBadgeData does not notify anyone by itself, so callers must call this after
    /// setting it.
    /// </summary>
    public static void OnBadgeData() {
        instance.onBadgeData_(jsonBadgeData);
    }
    
	public static bool[] isSelectMultiMission {
		get { return instance.isSelectMultiMission_; }
		set { instance.isSelectMultiMission_ = value; }
	}

    public static List<string> eventMissionOpenScenario {
        get { return instance.eventMissionOpenScenario_;}
        set { instance.eventMissionOpenScenario_ = value;}
    }

    public static bool info {
        get { return instance.info_;}
        set { instance.info_ = value;}
    }

    public static bool isShopReload {
        get { return instance.isShopReload_;}
        set { instance.isShopReload_ = value;}
    }

    public static bool isShopFail {
        get { return instance.isShopFail_;}
        set { instance.isShopFail_ = value;}
    }

    public static bool isBuy {
        get { return instance.isBuy_;}
        set { instance.isBuy_ = value;}
    }

    public static bool isOrbCreate {
        get { return instance.isOrbCreate_;}
        set { instance.isOrbCreate_ = value;}
    }

    public static bool isOrbEquip {
        get { return instance.isOrbEquip_;}
        set { instance.isOrbEquip_ = value;}
    }

    public static bool isEvolveAwake {
        get { return instance.isEvolveAwake_;}
        set { instance.isEvolveAwake_ = value;}
    }
    
    public static int shortTimeType {
        get { return instance.shortTimeType_;}
        set { instance.shortTimeType_ = value;}
    }

    public static string premiumDetailText {
        get { return instance.premiumDetailText_;}
        set { instance.premiumDetailText_ = value;}
    }

    public static List<string> eventNewsScenario {
        get { return instance.eventNewsScenario_;}
        set { instance.eventNewsScenario_ = value;}
    }

    public static SimJsonAdventQuestList jsonAdventQuestList {
        get { return instance.jsonAdventQuestList_; }
        set { instance.jsonAdventQuestList_ = value; }
    }

    public static SimJsonItemGet jsonItemGet {
        get { return instance.jsonItemGet_; }
        set { instance.jsonItemGet_ = value; }
    }

    public static SimJsonGuildHome jsonGuildHome {
        get { return instance.jsonGuildHome_; }
        set { instance.jsonGuildHome_ = value; }
    }

    /// <summary>
    /// Writes to save data only when the value actually changes, storing 1 for true and 0 for
    /// false. Setting the same value again neither touches storage nor changes the field.
    /// </summary>
    private bool showGuildMemberOnHome_ {
        get { return showGuildMemberOnHome__; }
        set {
            if (showGuildMemberOnHome__ != value) {
                DRAROTEC.SysUserSaveData.SetInt("showGuildMemberOnHome", value ? 1 : 0);
                showGuildMemberOnHome__ = value;
            }
        }
    }
    /// <summary>
    /// Public static entry to the persisting property above, so any assignment from outside goes
    /// through the change check and the save write.
    /// </summary>
    public static bool showGuildMemberOnHome {
        get { return instance.showGuildMemberOnHome_; }
        set { instance.showGuildMemberOnHome_ = value; }
    }

    public static SimJsonBlacklistInfo jsonBlackList {
        get { return instance.jsonBlackList_; }
        set { instance.jsonBlackList_ = value; }
    }

    public static SimJsonGvGRecord jsonGvgRecord {
        get { return instance.jsonGvgRecord_; }
        set { instance.jsonGvgRecord_ = value; }
	}

	public static SimJsonGvGResultData gvgResultData {
		get { return instance.gvgResultData_; }
		set { instance.gvgResultData_ = value; }
	}

    public static SimJsonPvPHome jsonPvPHome {
        get { return instance.jsonPvPHome_; }
        set { instance.jsonPvPHome_ = value; }
    }

    public static SimJsonChapterScenarioList jsonScenarioList {
        get { return instance.jsonScenarioList_; }
        set { instance.jsonScenarioList_ = value; }
    }

    public static SimJsonContestResultData contestResultData {
        get { return instance.contestResultData_; }
        set { instance.contestResultData_ = value; }
    }

    public static SimJsonExploreList jsonExploreList {
        get { return instance.jsonExploreList_; }
        set { instance.jsonExploreList_ = value; }
    }

    public static SimJsonExploreData jsonExploreData {
        get { return instance.jsonExploreData_; }
        set { instance.jsonExploreData_ = value; }
    }

    public static int towerQuestId {
        get { return instance.towerQuestId_; }
        set { instance.towerQuestId_ = value; }
    }

    public static int endingState {
        get { return instance.endingState_; }
        set { instance.endingState_ = value; }
    }

    public static SimJsonAfterClose jsonAfterClose {
        get { return instance.jsonAfterClose_; }
        set { instance.jsonAfterClose_ = value; }
    }

    /// <summary>
    /// Nulls only the cached screen data listed here. Player data, game base data, the quest menu,
    /// current quest and event quest data, login and version-check data, the mission arrays, flags,
    /// the guild and PvP data, the quest-kind and quest-base dictionaries, and the objects created
    /// at construction all keep their values.
    /// </summary>
    public static void ClearGameParameters() {
        jsonHome = null;
        jsonFriendRoom = null; 
        jsonQuestList = null;
        jsonEventQuestList = null;
        jsonQuestHelper = null;
        jsonDeckDatas = null;
        jsonGachaLineup = null;
        jsonGachaQuestList = null; 
        jsonEquipDatas = null;
        jsonCompeTop = null;
        jsonCompeHelper = null;
        jsonCompeEntryPlayerData = null;
        jsonCompeResultData = null;
        jsonProductList = null;
        jsonShopList = null;
        jsonMission = null;
        jsonAdventQuestList = null;
        jsonItemGet = null;
        jsonBreedMonsterDatas = null;
    }
    /// <summary>
    /// Resets only the callFrom value on the existing callOtherScene object, leaving its other
    /// state as it was. This relies on callOtherScene not having been set to null.
    /// </summary>
    public static void ClearGameCallFrom()
    {
        callOtherScene.callFrom = SimCallFrom.Title;
    }
    #endregion

    /// <summary>
    /// Loads the saved toggle. A missing key yields the default 0, and any stored value other than
    /// 1 reads as false, so only an explicit 1 turns it on. Until this runs, the flag reads false.
    /// </summary>
    void Start() {
        showGuildMemberOnHome__ = SysUserSaveData.GetInt("showGuildMemberOnHome", 0) == 1;
    }
}
}

/*
 * Declares the value sets that the simulation screens use for tabs, cells, dialogs, sorting and
 * filters. Most enums count up from 0, and many end in Num, whose value equals the number of
 * members declared before it. Several are bit-flag sets made of powers of two, with All or Checked
 * members that hold precomputed unions. Such filters combine with | and are tested with &. Some
 * members share a value with another member, and ToString on a shared value may print either name.
 */
namespace Simulation
{
	public enum DeliveryWindowType
	{
		Gear,
		Orb,
		/// <summary>
		/// Num is 2 here, the count of Gear and Orb, which gives a bound for indexing by this enum.
		/// </summary>
		Num
	}
	public enum EquipChangeWindowType
	{
		Gear,
		Orb,
		Num
	}
	public enum ExploreSuccessRate
	{
		Ultra,
		Super,
		Normal,
		/// <summary>
		/// Max is 3, one past Normal.
		/// </summary>
		Max
	}
	public enum GvgRuleListType
	{
		All,
		Reward,
		Bonus,
		Regulation
	}
	public enum LobiRecordingType
	{
		None,
		Quest,
		Compe,
		Gacha
	}
	public enum LobiSettingType
	{
		UseRecord,
		RecordQuest,
		RecordGacha,
		UseMic,
		UseWipe,
		Preview,
		Confirm,
		/// <summary>
		/// Num is 7, the number of settings above it.
		/// </summary>
		Num
	}
	public enum MissionMode
	{
		FullOpen,
		DailyOff,
		NormalOff,
		Num
	}
	public enum MissionType
	{
		Normal,
		Daily,
		Extra,
		Limited,
		Num
	}
	public enum OrbCellButtonType
	{
		Generate,
		Equip,
		Remove,
		None,
		Num
	}
	/// <summary>
	/// Being internal, this enum is visible only inside its own assembly.
	/// </summary>
	internal enum OrbViewType
	{
		Generate,
		Sell,
		Change,
		Box,
		Strength,
		Evolution,
		Material,
		Search,
		Num
	}
	internal enum PlusType
	{
		Normal,
		Ability,
		Orb,
		Moncore,
		Num
	}
	public enum PvpRankingCellType
	{
		Pvp,
		Contest,
		/// <summary>
		/// Default is 0, the same value as Pvp.
		/// </summary>
		Default = 0
	}
	public enum RankingButtonType
	{
		Top3,
		Self
	}
	public enum RankingMemberButtonType
	{
		Friend,
		Guild
	}
	public enum SimBGType
	{
		/// <summary>
		/// BgGacha01 is 5, so BgGachaNN equals 4 + NN (BgGacha19 is 23) and CompeBg is 24.
		/// Inserting a member shifts every later value.
		/// </summary>
		None,
		Bg,
		BgEquip,
		BgShop,
		BgGachaTop,
		BgGacha01,
		BgGacha02,
		BgGacha03,
		BgGacha04,
		BgGacha05,
		BgGacha06,
		BgGacha07,
		BgGacha08,
		BgGacha09,
		BgGacha10,
		BgGacha11,
		BgGacha12,
		BgGacha13,
		BgGacha14,
		BgGacha15,
		BgGacha16,
		BgGacha17,
		BgGacha18,
		BgGacha19,
		CompeBg,
		BgResult,
		BgMedalExchange,
		BgReference,
		BgAlchemy,
		BgRuins,
		BgGuild,
		BgBreed,
		BgGVGQuest,
		BgQuestEvent,
		BgQuestTower,
		BgPvp,
		BgBlack
	}
	public enum SimBlackListAddCellType
	{
		Friend,
		Helper,
		Num
	}
	public enum SimBlackListTopCellType
	{
		List,
		Add,
		Num
	}
	public enum SimBreedLevelParamType
	{
		None,
		Power,
		Critical,
		HP
	}
	public enum SimBreedRocordType
	{
		General,
		Guard,
		Soldier,
		Num
	}
	public enum SimBreedTabType
	{
		Ability,
		Record,
		Info,
		Skill,
		PvPRecord,
		Num
	}
	public enum SimCallFrom
	{
		Title,
		Bootstrap,
		Battle,
		QuestMap,
		Home,
		EventQuest,
		RegionQuest,
		GachaQuest,
		MonsterGuide,
		Competition,
		TutorialBattle,
		SNSMulti,
		AdventQuest,
		GvG,
		BreedMonster,
		Tower,
		Contest,
		FriendQuest
	}
	public enum SimCellTextIconType
	{
		Information,
		Tutorial,
		Help,
		User,
		Scenario,
		Catalog,
		Friend,
		Black,
		Change,
		Caller_settings,
		Option,
		Book,
		Invite,
		History,
		License,
		Dl,
		Aup,
		Inquiry,
		None
	}
	public enum SimCompeTabType
	{
		Competition,
		Tournament,
		Num
	}
	public enum SimConsumeType
	{
		/// <summary>
		/// Counting starts at 1 (Stamina 1, Competition 2, GuildPoint 3), so a default-initialised
		/// field holds 0, which is not a member.
		/// </summary>
		Stamina = 1,
		Competition,
		GuildPoint
	}
	public enum SimContestDialogType
	{
		Reward,
		Bonus,
		Regulation
	}
	public enum SimDegreeType
	{
		All,
		Battle,
		Hunt,
		Guild,
		Others,
		Num
	}
	public enum SimDetailHunterPosition
	{
		Hunter,
		Weapon,
		Helmet,
		Armor,
		Gauntlet
	}
	public enum SimDialogButtonColor
	{
		Invalid,
		Green,
		Red,
		Yellow,
		Blue
	}
	public enum SimEmptyMessageType
	{
		Invalid,
		room_select,
		friend_list,
		friend_request,
		friend_require,
		helper_list,
		present_box,
		gear_quest,
		gear_list,
		orb_create,
		orb_list,
		soul_list,
		mission_list,
		item_list,
		support_item,
		guild_scout,
		guild_apply,
		guild_offer,
		guild_my_apply,
		ranking_top,
		black_list,
		no_location,
		breed_list,
		room_select_gvg,
		guild_member,
		pvp_ranking,
		contest_ranking,
		gem_list,
		shop_rainbow_sale_end,
		shop_premium_sale_end
	}
	public enum SimEquipAutoSelectAttribute
	{
		/// <summary>
		/// The elements are bits 2 through 32, and value 1 is unused. All = 2 + 4 + 8 + 16 + 32 =
		/// 62.
		/// </summary>
		None,
		Fire = 2,
		Water = 4,
		Wood = 8,
		Light = 16,
		Dark = 32,
		All = 62
	}
	public enum SimEquipAutoSelectHunter
	{
		/// <summary>
		/// All = 2 + 4 + 8 = 14, which covers the three hunters. SimEquipCopyHunter below uses the
		/// same numbers.
		/// </summary>
		None,
		Leader = 2,
		SubOne = 4,
		SubTwo = 8,
		All = 14
	}
	public enum SimEquipAutoSelectStyle
	{
		None,
		GearPower,
		Power,
		HP
	}
	public enum SimEquipAutoSelectWeapon
	{
		None,
		/// <summary>
		/// The weapons take the seven bits from 32768 to 2097152. All = 4194304 - 32768 = 4161536,
		/// their sum.
		/// </summary>
		LSword = 32768,
		Lance = 65536,
		Hammer = 131072,
		TSword = 262144,
		Bow = 524288,
		Cannon = 1048576,
		Rod = 2097152,
		All = 4161536
	}
	public enum SimEquipCellTextIconType
	{
		Equip,
		Strength,
		Gear,
		Breed,
		Orb,
		Soul,
		Book,
		Gem,
		None
	}
	public enum SimEquipCellType
	{
		Gear_Equip,
		Gear_Strengs,
		Gear_Menu,
		Monster_Breed,
		Orb_Menu,
		Soul_Menu,
		Monster_Dictionary,
		Moncore,
		Num
	}
	public enum SimEquipCopyHunter
	{
		None,
		Leader = 2,
		SubOne = 4,
		SubTwo = 8,
		All = 14
	}
	public enum SimEquipGearCellType
	{
		Gear_Arousal,
		Gear_Evolution,
		Gear_Delivery,
		Gear_Box,
		Gear_OrbSlot,
		Moncore_Strength,
		Num
	}
	public enum SimEquipGearSelectViewParam
	{
		None,
		StrengthMaterial,
		EvolutionMaterial,
		Delivery,
		OrbSlotMaterial,
		MonsterStrengthMaterial,
		Moncore,
		EquipMoncoreView
	}
	public enum SimEquipGearType
	{
		All,
		Weapon,
		helmet,
		Armor,
		Gauntlet,
		Num
	}
	public enum SimEquipTabType
	{
		/// <summary>
		/// Select, Active and Dark are 0, 1 and 2, and All below is also 0. A selectedTab of 0
		/// therefore matches both Select and All.
		/// </summary>
		Select,
		Active,
		Dark,
		// 選択タブ (SimSortInfo.selectedTab: 0 は全て、他は武具種別)
		All = 0,
		Weapon = GameDef.GEAR_TYPE_W_ALL,
		Fhelmet = GameDef.GEAR_TYPE_G_HEAD,
		Body = GameDef.GEAR_TYPE_G_BODY,
		Hand = GameDef.GEAR_TYPE_G_ARM
	}
	/// <summary>
	/// モンスターの大分類 (classis)。番号はコードからは分からず、I から VI の順に振った
	/// </summary>
	public enum SimLargeClassis
	{
		MONSTER_CLASSIS_ID_IC = 1,
		MONSTER_CLASSIS_ID_IIC,
		MONSTER_CLASSIS_ID_IIIC,
		MONSTER_CLASSIS_ID_IVC,
		MONSTER_CLASSIS_ID_VC,
		MONSTER_CLASSIS_ID_VIC
	}
	/// <summary>
	/// サーバー応答の res / resCode (0: 成功)
	/// </summary>
	public enum SimHttpResflag
	{
		SUCCESS = 0
	}
	/// <summary>
	/// サーバーに送るプラットフォーム番号 (SimSeqUpdateVersionCheck.GetPlatform と同じ番号)
	/// </summary>
	public enum Platform
	{
		iOS = 1
	}
	/// <summary>
	/// SimMoncoreGemSelectWindow の mode (2: ジェムボックスとして詳細を開く)
	/// </summary>
	public enum SimSelectType
	{
		GemGrind = 2
	}
	/// <summary>
	/// 宝玉錬成一覧のタブ 2..4 (SimUIEquipSimTab5.SetupOrb: ボタン 2..4 が武具種別 101..103)
	/// </summary>
	public enum EquipPart
	{
		Head = GameDef.GEAR_TYPE_G_HEAD,
		Accessory = GameDef.GEAR_TYPE_G_BODY,
		Weapon = GameDef.GEAR_TYPE_G_ARM
	}
	/// <summary>
	/// 武具一覧のタブ (SimSortInfo.selectedTab: 0 は全て、他は武具種別)
	/// </summary>
	public enum SimSortGearTab
	{
		All = 0,
		Weapon = GameDef.GEAR_TYPE_W_ALL,
		Head = GameDef.GEAR_TYPE_G_HEAD,
		Body = GameDef.GEAR_TYPE_G_BODY,
		Hand = GameDef.GEAR_TYPE_G_ARM
	}
	/// <summary>
	/// 宝玉一覧のタブ (SimSortInfo.selectedTab: 0 は全て、他は装着する武具種別)
	/// </summary>
	public enum SimSortOrbTab
	{
		All = 0,
		Attack = GameDef.GEAR_TYPE_W_ALL,
		Hp = GameDef.GEAR_TYPE_G_HEAD,
		Def = GameDef.GEAR_TYPE_G_BODY,
		Recover = GameDef.GEAR_TYPE_G_ARM
	}
	public enum SimEventQuestRankingRange
	{
		/// <summary>
		/// Default is 3, the same value as Rival.
		/// </summary>
		All,
		Friend,
		Guild,
		Rival,
		Default = 3
	}
	public enum SimExploreDialogType
	{
		Reward,
		Bonus
	}
	public enum SimFriendOfferedButton
	{
		Request,
		Confirm,
		Pending,
		RequestCancel,
		Cancel,
		Accept,
		Num
	}
	public enum SimFriendOfferedListType
	{
		Decide,
		Cancel,
		Num
	}
	public enum SimFriendSearchTopCellType
	{
		Search,
		Guild,
		Helper,
		Num
	}
	public enum SimFriendTopCellType
	{
		SuguFure,
		FriendList,
		Offered,
		Search,
		Num
	}
	public enum SimGachaQuestLineup
	{
		All,
		Event,
		Normal,
		/// <summary>
		/// WorldBegin jumps to 100, leaving a gap after Normal (2) for values that carry no name.
		/// </summary>
		WorldBegin = 100
	}
	public enum SimGearCellTextIconType
	{
		Awakening,
		Evolve,
		Delivery,
		Gearbox,
		OrbSlot,
		Gem_Strength,
		None
	}
	public enum SimGearLevelParamType
	{
		None,
		Power,
		Critical,
		HP,
		Fire,
		Water,
		Wood,
		Light,
		Dark
	}
	public enum SimGearQuestTabType
	{
		All,
		RarityLow,
		Rarity3,
		Rarity4,
		Rarity5,
		Num
	}
	public enum SimGuildBoardType
	{
		Normal,
		GvG
	}
	public enum SimGuildFormationType
	{
		Normal,
		GvG
	}
	public enum SimGuildHallCellType
	{
		Config,
		Member,
		Scout,
		Offer,
		Secede,
		Num
	}
	public enum SimGuildHallLodgeWindowType
	{
		PostAppoint,
		TactistAppoint,
		Expulsion
	}
	public enum SimGuildHallMembarCellType
	{
		Personnel,
		Tactist,
		Transfer,
		Expulsion,
		Dissolution,
		Num
	}
	public enum SimGuildHallOfferListType
	{
		Scout,
		Apply,
		Num
	}
	public enum SimGuildHomeTabType
	{
		Home,
		Close,
		Open,
		Num
	}
	public enum SimGuildMonsterPosition
	{
		Soldier,
		Guard,
		General
	}
	public enum SimGuildScoutTopCellType
	{
		Friend,
		Helper,
		Search,
		Num
	}
	public enum SimGuildSetupDialogType
	{
		None,
		ActiveTime,
		Policy,
		Join,
		Scale,
		Level,
		Rank
	}
	/// <summary>
	/// アイテム一覧のタブ (SimOptionItemWindow: ボタン 0..4 がタブ 1..5、SimJsonItemBaseData.tab)
	/// </summary>
	public enum SchemeOrderType
	{
		Monster = 1,
		Octopus,
		Bat,
		Treant,
		Witch
	}
	/// <summary>
	/// ダイアログの結果 (押されたボタンの番号: 「いいえ」「はい」は 1, 2、確認は 1、おたからBOX拡張の決定は 3)
	/// </summary>
	public enum SimDialogButtonType
	{
		NO = 1,
		OK1 = 1,
		YES = 2,
		YES1 = 3
	}
	/// <summary>
	/// SimUIGuildTab2 のタブ (番号が選択されるボタンの番号)
	/// </summary>
	public enum GuildTabType
	{
		Lodge,
		Search
	}
	public enum SimGuildTabType
	{
		Scout,
		Join,
		Num
	}
	public enum SimGuildWinodwType
	{
		Home,
		Request,
		Scout,
		Browse,
		Cancel
	}
	public enum SimGvgBonusDialogTabType
	{
		Hunter,
		Monster,
		All,
		Num
	}
	public enum SimGvgPositionType
	{
		Soldier,
		Guard,
		General,
		Num
	}
	public enum SimGvgQuestType
	{
		Association,
		Defense,
		Core,
		Num
	}
	public enum SimGvgRewardDialogTabType
	{
		Guild,
		Person,
		Mvp,
		Num
	}
	public enum SimHomeOptionCellType
	{
		Information,
		Tutorial,
		Help,
		Profile,
		Scenario,
		Item,
		Friend,
		BlackList,
		ChangePlatform,
		Notice,
		Option,
		Dictionary,
		History,
		License,
		Download,
		Policy,
		Support,
		Num
	}
	/// <summary>
	/// Numbered in order: the values are not known from the code.
	/// </summary>
	public enum SimHomeTabType
	{
		Ranking2,
		Detail
	}
	public enum SimItemTabType
	{
		Item,
		Key,
		Ticket,
		Advent,
		Event,
		Num
	}
	public enum SimItemType
	{
		None,
		Item,
		Gear,
		Monster,
		Orb,
		Soul,
		Recipe,
		GearSet,
		BreedMonster,
		Degree,
		Gem,
		Default	// the number of Default is not known from the code: it follows the others
	}
	public enum SimLoadingTipsType
	{
		Tips,
		License
	}
	public enum SimLoadingType
	{
		Tips,
		Movie,
		License
	}
	public enum SimLobiRecDialogResult
	{
		None,
		Cancel,
		Record,
		RecordMic
	}
	public enum SimMenuButtonSelect
	{
		/// <summary>
		/// None is -1 and NotChange is 0. Home follows at 1, and Quest is set to 1 explicitly, so
		/// Home and Quest are equal. The rest run on: Pvp 2, Equip 3, Guild 4, Gacha 5, Shop 6.
		/// </summary>
		None = -1,
		NotChange,
		Home,
		Quest = 1,
		Pvp,
		Equip,
		Guild,
		Gacha,
		Shop
	}
	public enum SimMoncoreCellTextIconType
	{
		Gem_Wear,
		Gem_Strength,
		Gembox,
		Gem_delivery,
		None
	}
	public enum SimMoncoreCelltype
	{
		Moncore_Equip,
		Moncore_Strength,
		Gem_Box,
		Num
	}
	public enum SimMoncoreSelectViewParam
	{
		None,
		StrengthMaterial,
		EvolutionMaterial,
		Delivery,
		OrbSlotMaterial,
		MonsterStrengthMaterial
	}
	/// <summary>
	/// Rare3..Rare6 are bits 2..16; All = 2+4+8+16 = 30.
	/// Blessing, Combat and Funtional (the memorized default) follow the flags in order; their numbers are not known from the code.
	/// </summary>
	public enum SimMoncoreStrengthDialogCondition
	{
		None,
		Rare3 = 2,
		Rare4 = 4,
		Rare5 = 8,
		Rare6 = 16,
		All = 30,
		Blessing = 32,
		Combat = 64,
		Funtional = 128
	}
	public enum SimMonsterKind
	{
		/// <summary>
		/// drgn is 131, and each following kind adds one up to stay at 143. logo jumps to 169.
		/// </summary>
		drgn = 131,
		fleg,
		gdrg,
		grla,
		shmp,
		inct,
		bird,
		trex,
		arma,
		fish,
		boar,
		odrg,
		stay,
		logo = 169
	}
	public enum SimNoticeSetupButton
	{
		On,
		Off
	}
	public enum SimNoticeSetupType
	{
		None,
		Stamina,
		Compe,
		Friend,
		GvG,
		Contest,
		Explore
	}
	public enum SimOptionScenarioEventCellType
	{
		Prologue,
		Mission,
		Num
	}
	public enum SimOptionScenarioTopCellType
	{
		Event,
		Chapter,
		Num
	}
	public enum SimOptionScenarioViewType
	{
		Top,
		Event,
		Chapter,
		World,
		Prologue,
		Mission,
		Num
	}
	public enum SimOrbCellTextIconType
	{
		Orb_generate,
		Orb_wear,
		Orb_strength,
		Orb_evolve,
		Orb_delivery,
		Orb_search,
		Orbbox,
		None
	}
	public enum SimOrbCelltype
	{
		Orb_Generation,
		Orb_Equip,
		Orb_Strength,
		Orb_Evolution,
		Orb_Delivery,
		Orb_Search,
		Orb_Box,
		Num
	}
	public enum SimOrbEvoCellType
	{
		Orb_Evo_Cell_Gear,
		Orb_Evo_Cell_Orb,
		Num
	}
	public enum SimOrbEvolutionCellTextIconType
	{
		Orb_evolve_01,
		Orb_evolve_02,
		None
	}
	public enum SimOrbStrCellType
	{
		Cell_Gear,
		Cell_Orb,
		Num
	}
	public enum SimOrbStrengthCellTextIconType
	{
		Orb_strength_join,
		Orb_strength_nothing,
		None
	}
	public enum SimPackageDeliveryCondition
	{
		None,
		/// <summary>
		/// FrogExp (256) is declared out of order, between Frog and Commmon, but its bit sits just
		/// below Normal (512).
		/// </summary>
		Frog = 2,
		FrogExp = 256,
		Commmon = 4,
		UnCommmon = 8,
		Rare = 16,
		RareMedal = 32,
		SRare = 64,
		SRareMedal = 128,
		Normal = 512,
		Legend = 1024,
		EightHero = 2048,
		SuperLegend = 4096,
		Genesis = 8192,
		Usually = 16384,
		Strengthen = 32768,
		Sale = 65536,
		Evolution = 131072,
		Training = 262144,
		Gold = 524288,
		Medal = 1048576,
		Piece = 2097152,
		Rarity1 = 4194304,
		Rarity2 = 8388608,
		Rarity3 = 16777216,
		Rarity4 = 33554432,
		Rarity5 = 67108864,
		Rarity6 = 134217728,
		/// <summary>
		/// The flags cover bits 2 through 134217728, which sum to 268435454. All is 510 less: it
		/// keeps Normal through Rarity6 and leaves out the eight lowest flags (Frog, Commmon,
		/// UnCommmon, Rare, RareMedal, SRare, SRareMedal, FrogExp).
		/// </summary>
		All = 268434944
	}
	public enum SimPvPResultLogTabType
	{
		Attack,
		Defense,
		Num
	}
	public enum SimPvpRankingRange
	{
		All,
		Friend,
		Guild,
		Rival,
		Default = 3
	}
	public enum SimPvpRankingRound
	{
		Now,
		Last,
		Default = 0
	}
	public enum SimQuestIconType
	{
		None,
		Normal,
		Gacha,
		WorldPrev,
		WorldNext
	}
	public enum SimQuestKeywordInputType
	{
		Host = 1,
		Guest
	}
	public enum SimQuestMapStartType
	{
		Normal,
		QuestClear,
		WorldClear
	}
	public enum SimQuestType
	{
		None,
		Normal,
		Gacha,
		Event,
		Tutorial,
		Compe,
		Advent,
		GvG,
		Tower,
		Region
	}
	public enum SimScrollDirection
	{
		Horizontal = 1,
		Vertical
	}
	public enum SimShopTabType
	{
		Rainbow,
		Premium,
		Item,
		Num
	}
	public enum SimShortTimeCategory
	{
		Evolution,
		Arousal,
		Strength,
		OrbCreate,
		OrbStrength,
		OrbEvolution
	}
	public enum SimShortTimeType
	{
		None,
		Rainbow,
		Item,
		RainbowItem
	}
	/// <summary>
	/// With Flags, ToString on a combination prints the member names joined by commas.
	/// </summary>
	[System.Flags]
	public enum SimSortAttribute
	{
		None = 0,
		/// <summary>
		/// Fire through Genesis use the same bit values as in SimSortItem, so a cast between the
		/// two keeps those filters.
		/// </summary>
		Fire = 2,
		Water = 4,
		Wood = 8,
		Light = 16,
		Dark = 32,
		Normal = 512,
		Exp = 1024,
		Sell = 2048,
		Evolve = 4096,
		Breed = 8192,
		Beast = 131072,
		Insect = 262144,
		Aquatic = 524288,
		GodBeast = 1048576,
		Dragon = 2097152,
		Genesis = 4194304,
		FirstBreed = 536870912,
		/// <summary>
		/// Checked is 62 + 15872 + 8257536 = 8273470, the union of every single-bit member except
		/// FirstBreed.
		/// </summary>
		Checked = 8273470,
		/// <summary>
		/// int.MaxValue sets every bit except the sign bit, so x &amp; All keeps any non-negative
		/// combination unchanged.
		/// </summary>
		All = int.MaxValue
	}
	public enum SimSortDialogType
	{
		None,
		Monster,
		Gear,
		GearExceedLimit,
		Orb,
		Soul,
		OrbGenerator,
		Monpedia,
		GearQuest,
		SellGear,
		Degree,
		Breed,
		Items,
		GearSlot
	}
	[System.Flags]
	public enum SimSortItem
	{
		None = 0,
		/// <summary>
		/// ExceptGear takes bit 1, which the attribute enums leave unused. Head and limbs use 64
		/// and 128, and Body and Weapon use 16384 and 32768.
		/// </summary>
		ExceptGear = 1,
		Fire = 2,
		Water = 4,
		Wood = 8,
		Light = 16,
		Dark = 32,
		Normal = 512,
		Exp = 1024,
		Sell = 2048,
		Evolve = 4096,
		Breed = 8192,
		Beast = 131072,
		Insect = 262144,
		Aquatic = 524288,
		GodBeast = 1048576,
		Dragon = 2097152,
		Genesis = 4194304,
		Rarity_1 = 16777216,
		Rarity_2 = 33554432,
		Rarity_3 = 67108864,
		Rarity_4 = 134217728,
		Rarity_5 = 268435456,
		Rarity_6 = 536870912,
		Rarity_7 = 1073741824,
		Head = 64,
		limbs = 128,
		Body = 16384,
		Weapon = 32768,
		/// <summary>
		/// Rarity_1_2 = 16777216 + 33554432 = 50331648, Rarity_1 and Rarity_2 together.
		/// </summary>
		Rarity_1_2 = 50331648,
		/// <summary>
		/// Checked is int.MaxValue with 256, 65536 and 8388608 cleared. None of those three is a
		/// member, so Checked is exactly the union of every single-bit member.
		/// </summary>
		Checked = 2139029247,
		All = int.MaxValue
	}
	[System.Flags]
	public enum SimSortItemBackUp
	{
		None = 0,
		ExceptGear = 1,
		Normal = 512,
		Exp = 1024,
		Sell = 2048,
		Evolve = 4096,
		Breed = 8192,
		/// <summary>
		/// These rarity bits differ from SimSortItem's: 131072 is Rarity_1 here but Beast there. A
		/// raw value moved between the two enums changes its meaning.
		/// </summary>
		Rarity_1 = 131072,
		Rarity_2 = 262144,
		Rarity_3 = 524288,
		Rarity_4 = 1048576,
		Rarity_5 = 2097152,
		Rarity_6 = 4194304,
		Rarity_7 = 8388608,
		Rarity_8 = 16777216,
		Rarity_9 = 33554432,
		/// <summary>
		/// Rarity_1_2 = 131072 + 262144 = 393216.
		/// </summary>
		Rarity_1_2 = 393216,
		/// <summary>
		/// Checked = 1 + 15872 (Normal through Breed) + 66977792 (Rarity_1 through Rarity_9) =
		/// 66993665, the union of every single-bit member.
		/// </summary>
		Checked = 66993665,
		All = int.MaxValue
	}
	public enum SimSortOccasion
	{
		GachaQuest,
		EquipGearSelect,
		GearSelect,
		ArousalGearSelect,
		DeliverySelect,
		OrbChangeSelect,
		OrbChange,
		OrbGenerateSelect,
		OrbSelect,
		OrbSellWindow,
		OrbStrength,
		OrbStrengthGearSelect,
		OrbSerch,
		OrbSerchGearSelect,
		OrbEvolutionSelect,
		OrbEvolutionMaterialSelect,
		OrbGearSelect,
		OrbSlotGearSelect,
		OrbEvoGearSelect,
		SoulSelect,
		SoulSellSelect,
		StrengthGearSelect,
		StrengthMaterialSelect,
		AlchemyMaterialSelect,
		EvolutionGearSelect,
		EvolutionMaterialSelect,
		Present,
		Reference,
		Degree,
		BreedSelect,
		BreedMaterialSelect,
		OrbSlotMaterialSelect
	}
	public enum SimSortOrder
	{
		/// <summary>
		/// Decending is 0, so a SimSortOrder field that was never set sorts descending.
		/// </summary>
		Decending,
		Ascending
	}
	public enum SimSortRule
	{
		/// <summary>
		/// None is 0, the value of a SimSortRule field that was never assigned.
		/// </summary>
		None,
		Rarity,
		GetOrder,
		Event,
		AttributeAttack,
		AttributeDefence,
		Critical,
		HP,
		Power,
		GearKind,
		NumPossession,
		Gear,
		Orb,
		Soul,
		Gold,
		SilverWheel,
		RainbowWheel,
		HunterMedal,
		KeyGold,
		KeyPlatinum,
		Ticket,
		ReLicense,
		StaminaMeat,
		ALL,
		Numerical,
		Beast,
		Aquatic,
		Dragon,
		GodBeast,
		Insect,
		Genesis,
		NewArrival,
		Level,
		NotClear,
		Generate,
		GearParts,
		EvolutionMaterial,
		OrbRecipe,
		OrbEquip,
		OrbRemover,
		KeyAdvent,
		AlchemyMaterial,
		AlchemyResetter,
		Frog,
		GachaQuest,
		NonGear,
		ExceedLimitMaterial,
		Pieces,
		ExceedLimitNum,
		SuccessRate,
		ID
	}
	public enum SimSoulCellTextIconType
	{
		Soul_delivery,
		Soulbox,
		None
	}
	public enum SimSoulCelltype
	{
		Soul_Delivery,
		/// <summary>
		/// Num is 2, the count of Soul_Delivery and Soul_Box.
		/// </summary>
		Soul_Box,
		Num
	}
	/// <summary>
	/// All = 2+4+8+16 = 30; None is 0, so an empty selection equals None.
	/// Blessing, Combat and Funtional (the memorized default) follow the flags in order; their numbers are not known from the code.
	/// </summary>
	public enum SimStrengthDialogCondition
	{
		None,
		Frog = 2,
		Commmon = 4,
		UnCommmon = 8,
		Rare = 16,
		All = 30,
		Blessing = 32,
		Combat = 64,
		Funtional = 128
	}
	public enum SimTalkBalloonType
	{
		None,
		Normal,
		Accent,
		Thinking,
		Monologue
	}
}

/// <summary>
/// Screen IDs for help tickers; new screens have been added at the end, so the values are not
/// grouped by section.
/// </summary>
public class TickerDef
{
	/// HOME
	public const int HOME_FRIEND_DETAIL				= 10000;		/// フレンドの詳細表示
	public const int HOME_EVENT_DETAIL				= 10001;		/// イベント(案内)の詳細表示

	/// オプション
	public const int OPTION_TOP						= 10002;		/// オプショントップ
	public const int OPTION_INFORMATION				= 10003;		///		インフォメーショントップ
	public const int OPTION_MISSION					= 10004;		///		ツタヌマ課題
	public const int OPTION_HELP					= 10005;		///		ゼムゼム隠居部屋
	public const int OPTION_OPTION					= 10006;		///		オプション設定
	// 【オプション (オプション設定)】
	public const int OPTION_PROFILE					= 10007;		///			ハンタープロフィール
	/// <summary>
	/// 10071 is placed with the profile screens even though it was added after 10070.
	/// </summary>
	public const int OPTION_PROFILE_DEGREE			= 10071;		///			ハンタープロフィール 度数
	public const int OPTION_CHANGE					= 10008;		///			装束コレクション
	public const int OPTION_FRIEND					= 10009;		///			フレンドトップ
	public const int OPTION_FRIEND_FAST				= 10010;		///				最初の一人
	public const int OPTION_FRIEND_LIST				= 10011;		///				フレンドリスト
	public const int OPTION_FRIEND_REQUEST			= 10012;		///				申請中リスト
	public const int OPTION_FRIEND_SEARCH			= 10013;		///				フレンド検索
	public const int OPTION_FRIEND_INVITE			= 10014;		///				招待機能
	public const int OPTION_PICTURE					= 10015;		///			代わりの写影 顔変換
	public const int OPTION_SNS						= 10016;		///			ニテサンサマターレ SNS連携
	public const int OPTION_INVITE					= 10017;		///			招待機能
	public const int OPTION_CODE					= 10018;		///			ハンターコード
	// 【オプション (その他)】
	public const int GIFT_BOX						= 10019;		///		プレゼントボックス
	public const int HUNTER_PROFILE					= 10020;		///		ハンタープロフィール
	public const int EQUIP_DETAIL					= 10021;		///		装備の詳細
	/// <summary>
	/// 10080 sits in the options block but comes later numerically than the alchemy IDs 10076 to
	/// 10079.
	/// </summary>
	public const int OPTION_ITEM					= 10080;		///		アイテム

	/// クエスト
	public const int QUEST_MAP						= 10022;		///		マップ一覧
	public const int QUEST_GEAR						= 10023;		///		エリアクエスト一覧
	public const int QUEST_DETAIL					= 10024;		///		クエスト詳細
	public const int QUEST_FRIEND					= 10025;		///		フレンドとペア選択
	public const int QUEST_DECK						= 10026;		///		装備選択
	public const int QUEST_ROOM						= 10027;		///		マルチ部屋一覧
	public const int QUEST_ROOM_SEARCH				= 10028;		///		検索コード
	/// <summary>
	/// 10070 belongs to the quest screens but follows the equip-evolve IDs numerically.
	/// </summary>
	public const int QUEST_URL_MULTI				= 10070;		/// 陰陽師のお札

	/// コンペ
	public const int COMPE_TOP						= 10029;		///		トップ

	/// 装備
	public const int EQUIP_TOP						= 10030;		///		トップ
	public const int EQUIP_GEAR						= 10031;		///		武器屋
	public const int EQUIP_GEAR_CHANGE				= 10032;		///		武器屋【武器交換】武器選択
	public const int EQUIP_GEAR_CHANGE_SELECT		= 10033;		///		武器屋【武器交換】武器選択時の武器選択
	public const int EQUIP_STRENGTH					= 10034;		///		武器屋【強化】武器選択
	public const int EQUIP_STRENGTH_CHECK			= 10035;		///		武器屋【強化】確認
	public const int EQUIP_STRENGTH_CHECK_MATERIAL	= 10036;		///		武器屋【強化】確認の素材追加(2)
	public const int EQUIP_STRENGTH_RESULT			= 10037;		///		武器屋【強化】結果
	public const int EQUIP_AROUSAL					= 10038;		///		武器屋【覚醒】武器選択
	public const int EQUIP_AROUSAL_CHECK			= 10039;		///		武器屋【覚醒】確認
	public const int EQUIP_AROUSAL_CHECK_MATERIAL	= 10040;		///		武器屋【覚醒】確認の素材追加(2)
	public const int EQUIP_AROUSAL_RESULT			= 10041;		///		武器屋【覚醒】結果
	public const int EQUIP_SELL_GEAR				= 10042;		///		武器屋【装備売却】
	public const int EQUIP_GENERATE_ORB				= 10043;		///		武器屋【玉作成】武器選択
	public const int EQUIP_GENERATE_ORB_CHECK		= 10044;		///		武器屋【玉作成】確認
	public const int EQUIP_ATTACH_ORB				= 10045;		///		武器屋【玉装着】武器選択
	public const int EQUIP_ATTACH_ORB_SELECT		= 10046;		///		武器屋【玉装着】武器選択時の武器選択
	/// <summary>
	/// The orb-strength IDs (10072 to 10075) fall between the evolve and alchemy numbers.
	/// </summary>
	public const int EQUIP_ORB_STRENGTH_ATTACHED	= 10072;		///		武器屋【玉强化-装着済み】
	public const int EQUIP_ORB_STRENGTH_ATTACHED_SELECT	= 10073;		///		武器屋【玉强化-装着済み】武器選択時の武器選択
	public const int EQUIP_ORB_STRENGTH_NON_ATTACHED	= 10074;		///		武器屋【玉强化-未装着】
	public const int EQUIP_ORB_STRENGTH_CHECK						= 10075;		///		武器屋【玉强化-未装着】確認
	/// <summary>
	/// The orb-evolve IDs 10123 to 10126 come after the gear-slot IDs 10118 to 10122 numerically.
	/// </summary>
	public const int EQUIP_ORB_EVOLVE_ATTACHED              = 10123;        ///     武器屋【玉進化-装着済み】
    public const int EQUIP_ORB_EVOLVE_NON_ATTACHED          = 10124;        ///     武器屋【玉進化-未装着】
    public const int EQUIP_ORB_EVOLVE_ATTACHED_SELECT       = 10125;        ///     武器屋【玉進化-装着済み】武器選択
    public const int EQUIP_ORB_EVOLVE_ATTACHED_SELECT_CHECK = 10126;        ///     武器屋【玉進化-装着済み】武器選択確認
	/// <summary>
	/// The sell and box screens return to the earlier 10047 to 10055 sequence, skipping 10050.
	/// </summary>
	public const int EQUIP_SELL_ORB					= 10047;		///		武器屋【玉売却】
	public const int EQUIP_SELL_SOUL				= 10048;		///		武器屋【装備売却 武器魂】
	public const int EQUIP_GEAR_BOX					= 10049;		///		武器庫【武器庫】
	/// <summary>
	/// 10050 is not used; the soul box continues from 10051.
	/// </summary>
	public const int EQUIP_SOUL_BOX					= 10051;		///		武器庫【武器魂】
	public const int EQUIP_SOUL_BOX_PROFILE			= 10052;		///		武器庫【武器魂】プロフィール
	public const int EQUIP_ORB_BOX					= 10053;		///		武器庫【玉】
	public const int EQUIP_ORB_BOX_PROFILE			= 10054;		///		武器庫【玉】
	public const int EQUIP_MONSTER					= 10055;		/// 	モンスター図鑑
	/// <summary>
	/// The weapon-evolve screens use 10066 to 10069, which sit just after the tutorial IDs.
	/// </summary>
	public const int EQUIP_EVOLVE					= 10066;		///		武器進化
	public const int EQUIP_EVOLVE_CHECK				= 10067;		///		武器進化確認
	public const int EQUIP_EVOLVE_CHECK_MATERIAL	= 10068;		///		武器屋【進化】確認の素材追加(2)
	public const int EQUIP_EVOLVE_RESULT			= 10069;		///		武器進化結果
	public const int EQUIP_GEAR_SLOT                = 10118;        ///     [ 武器屋【武器配置】                    ]
	public const int EQUIP_GEAR_SLOT_SELECT         = 10119;        ///     [ 武器屋【武器配置】武器選択            ]
	public const int EQUIP_GEAR_SLOT_SELECT_CHECK   = 10120;        ///     [ 武器屋【武器配置】武器選択確認        ]
	public const int EQUIP_GEAR_SLOT_SELECT_CHECK_SELECT   = 10121;        ///     [ 武器屋【武器配置】武器選択確認 配置確認      ]
	public const int EQUIP_GEAR_SLOT_SELECT_CHECK_SELECT_RESULT   = 10122;        ///     [ 武器屋【武器配置】武器選択確認 配置結果      ]

	/// <summary>
	/// The orb-search IDs 10127 and 10128 fall just before the PvP block.
	/// </summary>
	public const int EQUIP_ORB_SEARCH				= 10127;        ///     [ 武器屋【玉検索】            ]
	public const int EQUIP_ORB_SEARCH_RESULT		= 10128;        ///     [ 武器屋【玉検索】結果        ]
   	/// <summary>
   	/// 10140 to 10142 are the highest equip IDs and come after the explore screens.
   	/// </summary>
   	public const int EQUIP_GEM_BOX					= 10140;        ///     [ 武器庫【レベルキット】        ]
	public const int EQUIP_MONCORE_STRENGTH_SELECT	= 10141;        ///     [ 武器屋【モンコア強化素材】        ]
	public const int EQUIP_MONCORE_SHOW_STRENGTH		= 10142;        ///     [ 武器屋【モンコアカード愛着度】        ]

	/// 錬金術
	public const int ALCHEMY_TOP					= 10076;		///		トップ
	public const int ALCHEMY_SELECT					= 10077;		///		選択
	public const int ALCHEMY_CREATE					= 10078;		///		作成
	public const int ALCHEMY_MATERIAL				= 10079;		///		素材
	
	/// ガチャ
	public const int GACHA_MEDAL					= 10057;		///		ガチャメダル交換
	/// <summary>
	/// The gacha lineup 10097 lies far from the medal screen at 10057.
	/// </summary>
	public const int GACHA_LINEUP					= 10097;		///		召喚ラインアップ一覧


	/// ショップ
	public const int SHOP_TOP						= 10058;		///		ショップ



	/// チュートリアル
	public const int OPTION_TUTORIAL				= 10059;		///			チュートリアル
	public const int TUTORIAL_FACE					= 10063;		///				顔選択
	public const int TUTORIAL_NAME					= 10064;		///				名前入力
	public const int TUTORIAL_GEAR					= 10065;		///				武器選択


	/// <summary>
	/// 10060 to 10062 and 10098 to 10105 are option screens listed after the tutorial group.
	/// </summary>
	public const int OPTION_REC						= 10060;		///			録音機能
	public const int OPTION_NOTICE					= 10061;		///			ニュータンサ
	public const int OPTION_BUY_HISTORY				= 10062;		///			購入履歴
	public const int OPTION_DOWNLOAD				= 10098;		///			楔機能
	public const int OPTION_POLICY					= 10099;		///			プライバシーポリシー
	public const int OPTION_CONTACT					= 10100;		///			ご案内
	public const int OPTION_BLACKLIST				= 10101;		///			鬼影拒否リスト登録確認
	public const int OPTION_BLACKLIST_ALL			= 10102;		///				鬼影拒否リスト
	public const int OPTION_BLACKLIST_ADD			= 10103;		///				リスト追加
	public const int OPTION_BLACKLIST_FRIEND		= 10104;		///				フレンド
	public const int OPTION_BLACKLIST_HELPER		= 10105;		///				ヘルパー
	/// <summary>
	/// 10137 is the scenario screen, placed between the PvP IDs and the explore IDs.
	/// </summary>
	public const int OPTION_SCENARIO				= 10137;		///			シナリオ


	/// ギルド
	public const int GUILD_HOME						= 10081;		///		アジト
	public const int GUILD_LODGE					= 10082;		///		鼓
	public const int GUILD_HALL						= 10083;		///		呪術法廷
	public const int GUILD_HALL_CONFIG				= 10084;		///			ギルド長指揮所
	public const int GUILD_HALL_MEMBER				= 10085;		///			ギルドメンバー名簿
	public const int GUILD_HALL_MEMBER_APPOINT		= 10086;		///				ギルド構成員指名鍵付 役職変更
	public const int GUILD_HALL_MEMBER_OUSTER		= 10087;		///				ギルド構成員追放鍵付 確認
	public const int GUILD_HALL_SCOUT				= 10088;		///			強請異形
	public const int GUILD_HALL_OFFER				= 10089;		///			供物台

	public const int GUILD_BOARD					= 10090;		///		恐怖符
	public const int GUILD_INFO						= 10091;		///		禁録
	public const int GUILD_INFO_MAKE				= 10092;		///			禁呪結譜
	public const int GUILD_INFO_SEARCH				= 10093;		///			禁呪検索
	public const int GUILD_INFO_SEARCH_RESULT		= 10094;		///				禁呪検索結果
	public const int GUILD_INFO_OFFER				= 10095;		///			禁呪入力

	/// ランキング
	public const int RANKING						= 10096;		///		夜天巡り



	/// ギルド
	public const int GVG_RESULT_LOG					= 10108;		///	ギルド対抗返録
	public const int GVG_RESULT_DETAIL				= 10109;		///	ギルド対抗返録 詳細
	
	/// ギルド対抗
	public const int GVG_FORMATION					= 10110;		///	トップ
	public const int GVG_BREED_TOP					= 10111;		///	編成
	public const int GVG_BREED_SELECT				= 10112;		///	編成 変更
	public const int GVG_RANKING_LIST				= 10113;		///	編成 禁呪化鍵付
	/// ギルド対抗クエスト
	public const int GVG_QUEST_SELECT				= 10114;		///	マップ一覧
	public const int GVG_QUEST_DETAIL				= 10115;		///	クエスト詳細
	public const int GVG_BREED_MATERIAL_SELECT		= 10116;		///	編成 素材
	
	/// 塔クエスト
	public const int TOWER_QUEST					= 10117;		///	マップ一覧

	/// PVP
	public const int PVP							= 10129;		///	PVPトップ
	public const int PVP_FORMATION					= 10130;		///	PVP編成
	public const int PVP_RANKING					= 10131;		///	PVPランキング
	public const int PVP_MATCHING					= 10132;		///	PVPリアルタイムマッチング
	public const int PVP_MATCHING_DETAIL			= 10133;		///	PVPリアルタイムマッチング結果
	public const int PVP_CONTEST					= 10134;		///	PVPシーズンマッチング
	public const int PVP_CONTEST_DETAIL				= 10135;		///	PVPシーズンマッチング結果
	public const int PVP_CONTEST_RANKING			= 10136;		///	PVPシーズンマッチングランキング
	
	/// <summary>
	/// The explore screens 10138 and 10139 come after the scenario ID 10137.
	/// </summary>
	public const int EXPLORE_1 						= 10138;		/// エリア情報 編成画面
	public const int EXPLORE_2 						= 10139;		/// エリア情報 クエスト画面

	/// <summary>
	/// The number of the support screen is not known from the code; it follows the highest ID in use (10140).
	/// </summary>
	public const int OPTION_SUPPORT					= 10141;		///			サポート
}

/// <summary>
/// The startup tutorial steps 1 to 12 run in play order.
/// </summary>
public class TutorialDef
{
	/// <summary>
	/// The first-run steps are consecutive, so a step can be compared against the next step by
	/// adding one.
	/// </summary>
	public const int START_HUNTER_TEST				= 1;	//ハンターテスト
	public const int START_DATA_DOWNLOAD			= 2;	//データダウンロード
	public const int START_SELECT_FACE				= 3;	//顔の選択
	public const int START_REGIST_NAME				= 4;	//名前の登録
	public const int START_SELECT_GEAR				= 5;	//武器の選択
	public const int START_HOME_1					= 6;	//ホームの合流まで
	public const int START_MISSION_CLEAR			= 7;	//課題１の合流まで
	public const int START_EQUIP					= 8;	//武器強化の合流まで
	public const int START_QUEST_ZAKO				= 9;	//雑魚クエストの合流まで
	public const int START_QUEST_BOSS				= 10;	//ボスクエストの合流まで
	public const int START_GACHA					= 11;	//ガチャの合流まで
	public const int START_HOME_2					= 12;	//ホームの合流まで(クエストガチャ後のアニメ招待)
	/// <summary>
	/// Feature-unlock tutorials start at 100, so they never overlap with the startup steps 1 to 12.
	/// </summary>
	public const int OPTION_COMPE					= 100;	///コンペ 合流1回目
	public const int OPTION_EQUIP_CHANGE			= 101;	///武器屋【武器交換解放】合流1回目
	public const int OPTION_GEAR_MERGE				= 102;	///武器屋【強化】合流1回目
	public const int OPTION_GEAR_AWAKE				= 103;	///武器屋【覚醒解放】合流1回目
	public const int OPTION_GEAR_SELL				= 104;	///武器屋【装備売却】合流1回目
	public const int OPTION_ORB_CREATE				= 105;	///武器屋【玉作成】合流1回目
	public const int OPTION_ORB_EQUIP				= 106;	///武器屋【玉装着】合流1回目
	public const int OPTION_ORB_SELL				= 107;	///武器屋【玉売却】合流1回目
	public const int OPTION_SOUL_SELL				= 108;	///武器屋【装備売却 武器魂】合流1回目
	public const int OPTION_TRADE					= 109;	///ガチャメダル交換【メダル交換解放】合流1回目
	public const int OPTION_SUGU					= 110;	///召喚 合流1回目
	public const int OPTION_GEAR_QUEST				= 111;	///武器クエスト
	public const int OPTION_GEAR_EVOLVE				= 112;	///武器進化解放 合流1回目
	/// <summary>
	/// Entries 113 and 114 are two separate orb-growth tutorials.
	/// </summary>
	public const int OPTION_ORB_GROW				= 113;	///スロットルクエスト
	public const int OPTION_ORB_GROW2				= 114;	///オーブロストッコ
	public const int OPTION_ALCHEMY					= 115;	///錬金解放
	public const int OPTION_ADVENT_QUEST			= 116;	///アドベントクエスト
	public const int OPTION_GUILD_GUIDE				= 117;	///ギルド勧誘【ギルド合流1回目】
	public const int OPTION_GUILD_HOME				= 118;	///ギルド解放【ギルド2回目】
	public const int OPTION_GUILD_BREED				= 119;	///ギルド対抗【ギルド活動解放】
	public const int OPTION_GVG_CLOSE				= 120;	///ギルド対抗終了【ゲリラ認定】
	/// <summary>
	/// GVG_CLOSE (120) is numbered before GVG_OPEN (121).
	/// </summary>
	public const int OPTION_GVG_OPEN				= 121;	///ギルド対抗開始【ギルド対抗解放】一度合流
	public const int OPTION_TOWER_QUEST				= 122;	///鏡装備ターゲットクエスト
	public const int OPTION_ORB_EVOLVE				= 123;	///玉成長解放
	public const int OPTION_ORB_EVOLVE2				= 124;	///玉成長秘技解放
	public const int OPTION_SLOT_GROW				= 125;	///配置
	public const int OPTION_SHOP					= 126;	///ショップ
	public const int OPTION_PVP_HOME				= 127;	///PVP解放【チュートリアル4】一度合流
	public const int OPTION_ORB_SEARCH				= 128;	///玉検索解放
	public const int OPTION_CONTEST					= 129;	///ギルド対抗制覇【制覇挑戦解放】
	/// <summary>
	/// 130 is the highest tutorial ID in this class.
	/// </summary>
	public const int OPTION_EXPLORE					= 130;	///探索年代明認 合流1回目
}

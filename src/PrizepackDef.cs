/// <summary>
/// Defines prize pack IDs as integer constants, and next to nearly every ID a matching NAME_NUM
/// constant holds a small positive integer from 1 to 70. The IDs fall into separate numeric bands:
/// 10000, 20001 to 20093, 30001 to 30905, 40001 to 40152 and 91000 to 92001. Within a band the
/// values mostly rise by one in declaration order, but a few blocks are declared away from their
/// numeric neighbours. No two ID constants here share a value, so each value maps back to at most
/// one name. The class has no state and no methods, and callers read the values through the type
/// name. Because these are const fields, their values are fixed at compile time in every assembly
/// that uses them, so a changed value reaches another assembly only when that assembly is rebuilt.
/// </summary>
public class PrizepackDef
{
	// ======================================================================
	// 定数宣言
	// ======================================================================

	// プライズID定義
	public const int CP_BONUS_1            = 10000;	//招待ボーナス
	/// <summary>
	/// Only the names link an ID to its count: each ID is tied to the NAME_NUM constant that shares
	/// its name. Nothing in the language connects the two, so renaming one of a pair without the
	/// other breaks the pairing without any error. CP_BONUS_1 is the only value in the 10000 band,
	/// and every other CP_BONUS ID lies between 20001 and 20093.
	/// </summary>
	public const int CP_BONUS_1_NUM		   = 1;

	/// <summary>
	/// CP_BONUS_0001 to 0003 start the 20000 band at 20001 to 20003. CP_BONUS_0004 continues that
	/// sequence at 20004 but is declared much further down, after the whole 40000 band.
	/// </summary>
	public const int CP_BONUS_0001         = 20001;	//PR定期オファー
	public const int CP_BONUS_0001_NUM	   = 1;

	public const int CP_BONUS_0002         = 20002;	//楽園ガチャボーナス１
	/// <summary>
	/// Counts are not derived from the ID. Here 20002 pairs with 2 and 20003 with 3, while most
	/// other entries in the class pair with 1.
	/// </summary>
	public const int CP_BONUS_0002_NUM	   = 2;
	
	public const int CP_BONUS_0003         = 20003;	//楽園ガチャボーナス２
	public const int CP_BONUS_0003_NUM	   = 3;

	// ガールズアンテナ用プライズ
	public const int ATOM_CAMPAIGN        	= 30001;
	/// <summary>
	/// The 30000 band starts at 30001. From here up to 30100, each new constant takes the next free
	/// integer in declaration order.
	/// </summary>
	public const int ATOM_CAMPAIGN_NUM		= 1;

	// ファミ通記者枠
	public const int ATOM_CAMPAIGN_FAMITSU_20150528        	= 30002;
	/// <summary>
	/// The numeric suffix in a name has no arithmetic link to the ID. This name ends in a long
	/// number, yet its value is simply 30002, the next slot after 30001.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSU_20150528_NUM		= 1;

	// ファミ通応援団枠
	public const int ATOM_CAMPAIGN_FAMITSUAPP_AND20150528        	= 30003;
	/// <summary>
	/// Two entries share one header but have distinct IDs, 30003 and 30004, and separate count
	/// constants, so either count can change without touching the other.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSUAPP_AND20150528_NUM		= 1;
	public const int ATOM_CAMPAIGN_FAMITSUAPP_20150528        	= 30004;
	public const int ATOM_CAMPAIGN_FAMITSUAPP_20150528_NUM		= 1;

	// キャンペーン用プライズ
	public const int ATOM_CAMPAIGN_PR        	= 30005;
	public const int ATOM_CAMPAIGN_PR_NUM		= 1;

	// ニコチャンエクスプレス用プライズ
	public const int ATOM_NICOLABO_PRE        	= 30006;
	/// <summary>
	/// 30006 to 30008 form a trio split under two headers. Each has its own value and each pairs
	/// with 1.
	/// </summary>
	public const int ATOM_NICOLABO_PRE_NUM		= 1;
	public const int ATOM_NICO3_Z        		= 30007;
	public const int ATOM_NICO3_Z_NUM			= 1;

	// ニコ超３運用予告用プライズ
	public const int ATOM_NICO3_PRE        		= 30008;
	public const int ATOM_NICO3_PRE_NUM			= 1;

	// アトムが配信1周年記念用プライズ
	public const int ATOM_100DL        		= 30009;
	/// <summary>
	/// ATOM_100DL at 30009 is an ordinary slot in the run. Its name gives no hint of its place
	/// among the values around it.
	/// </summary>
	public const int ATOM_100DL_NUM			= 1;

	// ファミ通応援団枠用（めぐろんバージョン）
	public const int ATOM_CAMPAIGN_FAMITSUAPP_MEGURO        	= 30010;
	public const int ATOM_CAMPAIGN_FAMITSUAPP_MEGURO_NUM		= 1;

	// ファミ通記者枠（７月１日以前時間帯変更）
	public const int ATOM_CAMPAIGN_FAMITSU_20150625        	= 30011;
	/// <summary>
	/// This name reuses the tag of 30002 with a different suffix. It gets a fresh ID, 30011,
	/// instead of reusing the older one, so the earlier pack keeps its value.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSU_20150625_NUM		= 1;

	// 解説実況枠_6月（導入編）２巻発売記念
	public const int ATOM_CAMPAIGN_KAISETSU_20150619        = 30012;
	/// <summary>
	/// 30012 to 30014 each pair with 1 and are declared in value order, as is every entry from
	/// 30001 to 30064.
	/// </summary>
	public const int ATOM_CAMPAIGN_KAISETSU_20150619_NUM    = 1;

	// セガ公式アプリ枠_6月（導入編）２巻発売記念
	public const int ATOM_CAMPAIGN_SEGAAPP_20150629        	= 30013;
	public const int ATOM_CAMPAIGN_SEGAAPP_20150629_NUM    	= 1;

	// セガ公式アプリ枠（予告ページ）_6月（導入編）２巻発売記念
	public const int ATOM_CAMPAIGN_SEGAAPPPRE_20150630      = 30014;
	public const int ATOM_CAMPAIGN_SEGAAPPPRE_20150630_NUM  = 1;

	// VJUMP枠
	public const int ATOM_CAMPAIGN_VJUMP_20150718			= 30015;
	public const int ATOM_CAMPAIGN_VJUMP_20150718_NUM		= 1;

	// ファミ通応援団枠（iOSユーザー用）
	public const int ATOM_CAMPAIGN_FAMITSUAPP_IOS_20150624        	= 30016;
	/// <summary>
	/// This name repeats the tag of 30003 and 30004 and adds another word. Its value, 30016, just
	/// continues after 30015, whatever tag a name carries.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSUAPP_IOS_20150624_NUM		= 1;

	// キング学生Book枠
	public const int ATOM_CAMPAIGN_GAKUSEIBOOK_20150730  			= 30017;
	public const int ATOM_CAMPAIGN_GAKUSEIBOOK_20150730_NUM   		= 1;

	// GIRLS★LEAGUE対応　2015/06/22更新
	public const int ATOM_CAMPAIGN_GIRLS_20150622        = 30018;
	/// <summary>
	/// A group under one header starts here and covers 30018 to 30021, with counts 1, 1, 4 and 4.
	/// </summary>
	public const int ATOM_CAMPAIGN_GIRLS_20150622_NUM    = 1;

	public const int ATOM_CAMPAIGN_GIRLS_NICO_20150622        	= 30019;
	public const int ATOM_CAMPAIGN_GIRLS_NICO_20150622_NUM    	= 1;

	public const int ATOM_CAMPAIGN_GIRLS_SYOTAI_A_20150622        	= 30020;
	/// <summary>
	/// The variants marked A and B get separate IDs, 30020 and 30021, even though both pair with 4.
	/// Keeping them apart lets each count change on its own.
	/// </summary>
	public const int ATOM_CAMPAIGN_GIRLS_SYOTAI_A_20150622_NUM    	= 4;
	
	
	public const int ATOM_CAMPAIGN_GIRLS_SYOTAI_B_20150622        	= 30021;
	public const int ATOM_CAMPAIGN_GIRLS_SYOTAI_B_20150622_NUM    	= 4;

	
	public const int ATOM_CAMPAIGN_FAMITSUAPP_20150626        	= 30022;
	/// <summary>
	/// 30022 has no header of its own and follows the group above after blank lines. The tag in its
	/// name matches 30003 and 30004, not the group it sits next to.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSUAPP_20150626_NUM    	= 1;
	
	// ハンティン特別記事向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_01_20150630        	= 30023;
	/// <summary>
	/// Six numbered entries, 01 to 06, map to 30023 to 30028. The two-digit index equals the ID
	/// minus 30022, so 03 gives 30025, and every one of the six pairs with 2.
	/// </summary>
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_01_20150630_NUM    	= 2;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_02_20150630        	= 30024;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_02_20150630_NUM    	= 2;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_03_20150630        	= 30025;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_03_20150630_NUM    	= 2;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_04_20150630        	= 30026;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_04_20150630_NUM    	= 2;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_05_20150630        	= 30027;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_05_20150630_NUM    	= 2;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_06_20150630        	= 30028;
	public const int ATOM_CAMPAIGN_HUNTING_HONNIN_06_20150630_NUM    	= 2;

	// ハンティン記念動画向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_01_20150630        	= 30029;
	/// <summary>
	/// The next three numbered entries, 01 to 03, continue at 30029 to 30031, which is the index
	/// plus 30028. Each pairs with 7.
	/// </summary>
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_01_20150630_NUM    	= 7;
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_02_20150630        	= 30030;
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_02_20150630_NUM    	= 7;
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_03_20150630        	= 30031;
	public const int ATOM_CAMPAIGN_HUNTING_FRIEND_03_20150630_NUM    	= 7;

	// ハンティン応援団枠
	public const int ATOM_CAMPAIGN_HUNTING_SENDAI_20150704        		= 30032;
	public const int ATOM_CAMPAIGN_HUNTING_SENDAI_20150704_NUM    		= 1;

	// ハンティン広島ツリー観戦向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_HIROSHIMA_20150711        	= 30033;
	/// <summary>
	/// Five one-off entries of one kind lie at 30033, 30034, 30035, 30041 and 30042, mixed in among
	/// other campaigns. Entries of the same kind are not always contiguous, so a value range cannot
	/// stand in for a kind.
	/// </summary>
	public const int ATOM_CAMPAIGN_HUNTING_HIROSHIMA_20150711_NUM    	= 1;

	// ハンティン静岡ツリー観戦向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_SHIZUOKA_20150718			= 30034;
	public const int ATOM_CAMPAIGN_HUNTING_SHIZUOKA_20150718_NUM		= 1;

	// ハンティン熊本ツリー観戦向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_KUMAMOTO_20150725			= 30035;
	public const int ATOM_CAMPAIGN_HUNTING_KUMAMOTO_20150725_NUM		= 1;
	
	// 電撃バズーカ枠
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150717			= 30036;
	/// <summary>
	/// Entries with this tag appear at 30036, 30046 and 30061, each pairing with 1, and other
	/// campaigns lie between them.
	/// </summary>
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150717_NUM		= 1;

	// 戦国共創記念配信
	public const int ATOM_CAMPAIGN_SENGOKU_20150715					= 30037;
	public const int ATOM_CAMPAIGN_SENGOKU_20150715_NUM				= 1;

	// アトムが配信２周年記念用プライズ
	public const int ATOM_CAMPAIGN_200DL        		= 30038;
	public const int ATOM_CAMPAIGN_200DL_NUM			= 1;

	// ファミ通記者枠（７月２９日はファミ通社休日）
	public const int ATOM_CAMPAIGN_FAMITSU_20150730		= 30039;
	/// <summary>
	/// The tag first used at 30002 recurs at 30011, 30039, 30047, 30062 and 30611. All of these
	/// pair with 1 except 30611, which pairs with 2.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSU_20150730_NUM	= 1;

	// セガ公式アプリ枠（抜け漏れ）
	public const int ATOM_CAMPAIGN_SEGAAPP_20150728		= 30040;
	public const int ATOM_CAMPAIGN_SEGAAPP_20150728_NUM	= 1;

	// ハンティン東京ツリー観戦向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_TOKYO_20150803				= 30041;
	public const int ATOM_CAMPAIGN_HUNTING_TOKYO_20150803_NUM			= 1;

	// ハンティン大阪ツリー観戦向けプライズ
	public const int ATOM_CAMPAIGN_HUNTING_OSAKA_20150808				= 30042;
	public const int ATOM_CAMPAIGN_HUNTING_OSAKA_20150808_NUM			= 1;
	
	// GIRLS★LEAGUE２ｎｄ最終回記念配信のための専用プライズ
	// ●ツイート計測式
	public const int ATOM_CAMPAIGN_TIME_SUCCESS1_20150803        	= 30043;
	/// <summary>
	/// 30043 to 30045 all pair with 4. 30045 sits under a different header from the first two, yet
	/// its name continues their SUCCESS numbering, so here the grouping by header and the grouping
	/// by name differ.
	/// </summary>
	public const int ATOM_CAMPAIGN_TIME_SUCCESS1_20150803_NUM    	= 4;
	
	public const int ATOM_CAMPAIGN_TIME_FAILURE_20150803        	= 30044;
	public const int ATOM_CAMPAIGN_TIME_FAILURE_20150803_NUM    	= 4;

	// ファミ通応援団枠（めぐろんintermission）
	public const int ATOM_CAMPAIGN_TIME_SUCCESS2_20150803        	= 30045;
	public const int ATOM_CAMPAIGN_TIME_SUCCESS2_20150803_NUM    	= 4;

	// 電撃バズーカ枠（８月１６日」（試合「第一京浜」ＶＳ「北関東 」）
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150821				= 30046;
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150821_NUM			= 1;

	// ファミ通記者枠（８月２７日時間調整）
	public const int ATOM_CAMPAIGN_FAMITSU_20150827		= 30047;
	public const int ATOM_CAMPAIGN_FAMITSU_20150827_NUM	= 1;

	// ファミ通応援団枠（８月中回収日）
	public const int ATOM_CAMPAIGN_FAMITSUAPP_AND20150827        	= 30048;
	/// <summary>
	/// 9 is the largest count among IDs 30001 to 30064. The other entries in that run use 1, 2, 4
	/// or 7.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSUAPP_AND20150827_NUM		= 9;

	// セガ公式アプリ枠（抜け漏れ）２
	public const int ATOM_CAMPAIGN_SEGAAPP_20150828		= 30049;
	public const int ATOM_CAMPAIGN_SEGAAPP_20150828_NUM	= 1;

	// VJUMP枠（抜け漏れ）
	public const int ATOM_CAMPAIGN_VJUMP_20150821		= 30050;
	/// <summary>
	/// An earlier entry with the same tag pairs with 1, but this one pairs with 4, so entries that
	/// share a tag do not share a count.
	/// </summary>
	public const int ATOM_CAMPAIGN_VJUMP_20150821_NUM	= 4;

	// アトムが３回アップデート記念配信用記念プライズ
	public const int ATOM_CAMPAIGN_VERUP_20150824       = 30051;
	public const int ATOM_CAMPAIGN_VERUP_20150824_NUM   = 1;

	// アトム配信記念グループ用プライズ
	public const int ED_BONUS_0001_01        		= 30052;	// プレミアム召喚コドモ
	public const int ED_BONUS_0001_01_NUM			= 1;
	public const int ED_BONUS_0001_02        		= 30053;	// プレミアム召喚わが子
	public const int ED_BONUS_0001_02_NUM			= 1;
	public const int ED_BONUS_0001_03        		= 30054;	// プレミアム召喚おとな
	public const int ED_BONUS_0001_03_NUM			= 1;
	public const int ED_BONUS_0001_04        		= 30055;	// 召喚ポイント２００
	public const int ED_BONUS_0001_04_NUM			= 2;
	public const int ED_BONUS_0001_05        		= 30056;	// キャラ制限解除チケット
	public const int ED_BONUS_0001_05_NUM			= 4;

	// KFC配信記念グループ用プライズ
	public const int ATOM_CAMPAIGN_KFC_01_20150918       = 30057;
	public const int ATOM_CAMPAIGN_KFC_01_20150918_NUM   = 4;
	public const int ATOM_CAMPAIGN_KFC_02_20150918       = 30058;
	public const int ATOM_CAMPAIGN_KFC_02_20150918_NUM   = 4;
	public const int ATOM_CAMPAIGN_KFC_03_20150918       = 30059;
	public const int ATOM_CAMPAIGN_KFC_03_20150918_NUM   = 1;

	// VJUMP枠(9月19日放送vジャンプ第8弾)
	public const int ATOM_CAMPAIGN_VJUMP_20150919		= 30060;
	public const int ATOM_CAMPAIGN_VJUMP_20150919_NUM	= 1;

	// 電撃バズーカ枠（9月20日」試合「第一京浜」ＶＳ「北関東 」）
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150919				= 30061;
	public const int ATOM_CAMPAIGN_DENGEKI_BAZOOKA_20150919_NUM			= 1;

	// ファミ通記者枠（９月25日時間調整）
	public const int ATOM_CAMPAIGN_FAMITSU_20150924		= 30062;
	public const int ATOM_CAMPAIGN_FAMITSU_20150924_NUM	= 1;
	
	// Burstキャンペーンプライズ用記念配信枠
	public const int ATOM_CAMPAIGN_REVOLUTION_20150917		= 30063;
	/// <summary>
	/// 30063 pairs with 4. The next ID, 30064, is the last single campaign entry before the first
	/// ranking series takes over the run.
	/// </summary>
	public const int ATOM_CAMPAIGN_REVOLUTION_20150917_NUM	= 4;
	
	// セガ公式アプリ枠（9月29追加）
	public const int ATOM_CAMPAIGN_SEGAAPP0929				= 30064;
	public const int ATOM_CAMPAIGN_SEGAAPP0929_NUM			= 1;

	// # ランキング報酬（トレジャーハント）
	// ## 個人戦
	// ### 常設ランキング（日間）
	public const int RANK_PRIZE_0001_01				= 30065;
	/// <summary>
	/// Counts in this series mostly fall as the index rises, from 23 for the first two entries to 1
	/// for the last five.
	/// </summary>
	public const int RANK_PRIZE_0001_01_NUM			= 23;
	
	// ### 常設ランキング（週間）
	public const int RANK_PRIZE_0001_02				= 30066;
	public const int RANK_PRIZE_0001_02_NUM			= 23;

	// ### 常設ランキング（月間）
	public const int RANK_PRIZE_0001_03				= 30067;
	public const int RANK_PRIZE_0001_03_NUM			= 19;

	// ### 常設ランキング（総合）
	public const int RANK_PRIZE_0001_04				= 30068;
	public const int RANK_PRIZE_0001_04_NUM			= 15;

	// ### 常設ランキング（クエ１位）
	public const int RANK_PRIZE_0001_05				= 30069;
	public const int RANK_PRIZE_0001_05_NUM			= 15;

	// ### 常設ランキング（クエ２位）
	public const int RANK_PRIZE_0001_06				= 30070;
	public const int RANK_PRIZE_0001_06_NUM			= 11;

	// ### 常設ランキング（クエ３位）
	public const int RANK_PRIZE_0001_07				= 30071;
	/// <summary>
	/// Index 07 is 30064 + 7 = 30071 and pairs with 10. Indexes 05 to 07 give 15, 11 and 10.
	/// </summary>
	public const int RANK_PRIZE_0001_07_NUM			= 10;

	// ### 常設ランキング（絆レベル１位）
	public const int RANK_PRIZE_0001_08				= 30072;
	public const int RANK_PRIZE_0001_08_NUM			= 8;

	// ### 常設ランキング（絆レベル２位）
	public const int RANK_PRIZE_0001_09				= 30073;
	public const int RANK_PRIZE_0001_09_NUM			= 6;

	// ### 常設ランキング（絆レベル３位）
	public const int RANK_PRIZE_0001_10				= 30074;
	public const int RANK_PRIZE_0001_10_NUM			= 6;

	// ### 常設ランキング（ガチャ切替１位）
	public const int RANK_PRIZE_0001_11				= 30075;
	/// <summary>
	/// Indexes 11 to 15 pair with 4, 4, 3, 2 and 1.
	/// </summary>
	public const int RANK_PRIZE_0001_11_NUM			= 4;

	// ### 常設ランキング（ガチャ切替２位）
	public const int RANK_PRIZE_0001_12				= 30076;
	public const int RANK_PRIZE_0001_12_NUM			= 4;

	// ### 常設ランキング（ガチャ切替３位）
	public const int RANK_PRIZE_0001_13				= 30077;
	public const int RANK_PRIZE_0001_13_NUM			= 3;

	// ### 常設ランキング（ガチャ切替４位）
	public const int RANK_PRIZE_0001_14				= 30078;
	public const int RANK_PRIZE_0001_14_NUM			= 2;

	// ### 常設ランキング（ガチャ切替５位）
	public const int RANK_PRIZE_0001_15				= 30079;
	public const int RANK_PRIZE_0001_15_NUM			= 1;

	// ### 常設ランキング（ユーザープレイ向上１位）
	public const int RANK_PRIZE_0001_16				= 30080;
	/// <summary>
	/// Index 16 pairs with 4 right after index 15 pairs with 1, so the counts are not ordered by
	/// index and must be read entry by entry.
	/// </summary>
	public const int RANK_PRIZE_0001_16_NUM			= 4;

	// ### 常設ランキング（パンゲア１位）
	public const int RANK_PRIZE_0001_17				= 30081;
	public const int RANK_PRIZE_0001_17_NUM			= 1;

	// ### 常設ランキング（ニコ超３）
	public const int RANK_PRIZE_0001_18				= 30082;
	public const int RANK_PRIZE_0001_18_NUM			= 1;

	// ### 常設ランキング（ガールズァ１位）
	public const int RANK_PRIZE_0001_19				= 30083;
	/// <summary>
	/// Indexes 17 to 21 all pair with 1, so the series ends with five single-count packs at 30081
	/// to 30085.
	/// </summary>
	public const int RANK_PRIZE_0001_19_NUM			= 1;

	// ### 常設ランキング（ガールズア２位）
	public const int RANK_PRIZE_0001_20				= 30084;
	public const int RANK_PRIZE_0001_20_NUM			= 1;

	// ### 常設ランキング（ガールズア３位）
	public const int RANK_PRIZE_0001_21				= 30085;
	public const int RANK_PRIZE_0001_21_NUM			= 1;

	// Revolutionキャンペーンツイート記念配信
	public const int ATOM_CAMPAIGN_TWITTER_1_20151023				= 30086;
	public const int ATOM_CAMPAIGN_TWITTER_1_20151023_NUM			= 1;

	//  ## 団体戦
	// ### レギュラーランキング（週間）
	public const int RANK_PRIZE_0002_01				= 30087;
	public const int RANK_PRIZE_0002_01_NUM			= 1;

	// ### レギュラーランキング（総合）
	public const int RANK_PRIZE_0002_02				= 30088;
	/// <summary>
	/// Right after entry 02 of this series, 30089 to 30092 go to unrelated entries before the third
	/// series begins.
	/// </summary>
	public const int RANK_PRIZE_0002_02_NUM			= 1;
	
	// バーストファンミーティング記念配信枠
	public const int ATOM_CAMPAIGN_SEGAAPP1027				= 30089;
	public const int ATOM_CAMPAIGN_SEGAAPP1027_NUM			= 1;
	
	// 「どこでも」プライズパック
	public const int PRIZEPACK_EVENT_0001				= 30090;
	public const int PRIZEPACK_EVENT_0001_NUM			= 1;
	
	// ファミ通応援団枠記念配信枠10/29　revolution配信
	public const int ATOM_CAMPAIGN_REVOLUTION_20151029		= 30091;
	/// <summary>
	/// 30091 and 30092 appear under headers with the same wording and both pair with 1. Only the
	/// middle word of the name and the value tell them apart.
	/// </summary>
	public const int ATOM_CAMPAIGN_REVOLUTION_20151029_NUM	= 1;
	
	// ファミ通応援団枠記念配信枠10/29　revolutionプライズ配信
	public const int ATOM_CAMPAIGN_PRIZE_20151029		= 30092;
	public const int ATOM_CAMPAIGN_PRIZE_20151029_NUM	= 1;

	// # ランキング報酬（セブンチャレンジ）
	// ## 個人戦
	// ### 常設ランキング（日間）
	public const int RANK_PRIZE_0003_01				= 30093;
	/// <summary>
	/// This series opens with counts 28, 28, 24 and 19, each higher than the first series' 23, 23,
	/// 19 and 15 for the same positions.
	/// </summary>
	public const int RANK_PRIZE_0003_01_NUM			= 28;
	
	// ### 常設ランキング（週間）
	public const int RANK_PRIZE_0003_02				= 30094;
	public const int RANK_PRIZE_0003_02_NUM			= 28;

	// ### 常設ランキング（月間）
	public const int RANK_PRIZE_0003_03				= 30095;
	public const int RANK_PRIZE_0003_03_NUM			= 24;

	// ### 常設ランキング（総合）
	public const int RANK_PRIZE_0003_04				= 30096;
	public const int RANK_PRIZE_0003_04_NUM			= 19;

	// ### 常設ランキング（クエ１位）
	public const int RANK_PRIZE_0003_05				= 30097;
	public const int RANK_PRIZE_0003_05_NUM			= 15;

	// ### 常設ランキング（クエ２位）
	public const int RANK_PRIZE_0003_06				= 30098;
	public const int RANK_PRIZE_0003_06_NUM			= 11;

	// ### 常設ランキング（クエ３位）
	public const int RANK_PRIZE_0003_07				= 30099;
	public const int RANK_PRIZE_0003_07_NUM			= 7;

	// ### 常設ランキング（絆レベル１位）
	public const int RANK_PRIZE_0003_08				= 30100;
	public const int RANK_PRIZE_0003_08_NUM			= 6;

	// ### 常設ランキング（絆レベル２位）
	public const int RANK_PRIZE_0003_09				= 30102;
	public const int RANK_PRIZE_0003_09_NUM			= 5;

	// ### 常設ランキング（絆レベル３位）
	public const int RANK_PRIZE_0003_10				= 30103;
	public const int RANK_PRIZE_0003_10_NUM			= 4;

	// ### 常設ランキング（ガチャ切替１位）
	public const int RANK_PRIZE_0003_11				= 30104;
	public const int RANK_PRIZE_0003_11_NUM			= 3;

	// ### 常設ランキング（ガチャ切替２位）
	public const int RANK_PRIZE_0003_12				= 30105;
	public const int RANK_PRIZE_0003_12_NUM			= 3;

	// ### 常設ランキング（ガチャ切替３位）
	public const int RANK_PRIZE_0003_13				= 30106;
	/// <summary>
	/// Index 13 at 30106 pairs with 2, the smallest count in this series. The series ends one below
	/// the next block at 30107.
	/// </summary>
	public const int RANK_PRIZE_0003_13_NUM			= 2;

	// ハッチ配布の春ガチャ参加者プライズパック１等
	public const int PRIZEPACK_BHC2016_HARUGATTU_SANKA		= 30107;
	public const int PRIZEPACK_BHC2016_HARUGATTU_SANKA_NUM	= 4;

	// ハッチ配布の春ガチャ到達プライズパック１等
	public const int PRIZEPACK_BHC2016_HARUGATTU_DOU		= 30108;
	public const int PRIZEPACK_BHC2016_HARUGATTU_DOU_NUM	= 4;

	// ハッチ配布の春ガチャ到達プライズパック２等
	public const int PRIZEPACK_BHC2016_HARUGATTU_GIN		= 30109;
	public const int PRIZEPACK_BHC2016_HARUGATTU_GIN_NUM	= 4;

	// ハッチ配布の春ガチャ到達プライズパック３等
	public const int PRIZEPACK_BHC2016_HARUGATTU_KIN		= 30110;
	public const int PRIZEPACK_BHC2016_HARUGATTU_KIN_NUM	= 4;
	
	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_RUIN		= 30111;
	/// <summary>
	/// Every entry in these six blocks pairs with 1.
	/// </summary>
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_TORISU		= 30112;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_KITI		= 30113;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_IGUNI		= 30114;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_KAGURA		= 30115;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_RUNA		= 30116;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151115_RUNA_NUM	= 1;
	
	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_RUIN		= 30117;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_TORISU		= 30118;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_KITI		= 30119;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_IGUNI		= 30120;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_KAGURA		= 30121;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_RUNA		= 30122;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151119_RUNA_NUM	= 1;
	
	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_RUIN		= 30123;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_TORISU		= 30124;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_KITI		= 30125;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_IGUNI		= 30126;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_KAGURA		= 30127;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_RUNA		= 30128;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151201_RUNA_NUM	= 1;

	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_RUIN		= 30129;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_TORISU		= 30130;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_KITI		= 30131;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_IGUNI		= 30132;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_KAGURA		= 30133;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_RUNA		= 30134;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151208_RUNA_NUM	= 1;

	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_RUIN		= 30135;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_TORISU		= 30136;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_KITI		= 30137;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_IGUNI		= 30138;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_KAGURA		= 30139;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_RUNA		= 30140;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151215_RUNA_NUM	= 1;

	// 都会の戦い配信
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_RUIN		= 30141;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_RUIN_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_TORISU		= 30142;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_TORISU_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_KITI		= 30143;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_KITI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_IGUNI		= 30144;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_IGUNI_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_KAGURA		= 30145;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_KAGURA_NUM	= 1;
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_RUNA		= 30146;
	/// <summary>
	/// The last member of the sixth block is 30111 + 6 × 5 + 5 = 30146, which closes the repeated
	/// structure.
	/// </summary>
	public const int ATOM_CAMPAIGN_TOKAIGI_20151222_RUNA_NUM	= 1;

	// 暗闇レシピ配信
	public const int ATOM_KURAYAMIRECIPE        		= 30147;
	/// <summary>
	/// After the blocks the run continues at 30147 and climbs one by one with single entries up to
	/// 30156.
	/// </summary>
	public const int ATOM_KURAYAMIRECIPE_NUM			= 1;

	// セガ公式アプリ枠（12月2日末尾漏れ）
	public const int ATOM_CAMPAIGN_SEGAAPP1130		= 30148;
	public const int ATOM_CAMPAIGN_SEGAAPP1130_NUM	= 1;

	// セガインディーズフェア向けプライズ
	public const int ATOM_CAMPAIGN_SGN_FANNICO_20151206        		= 30149;
	/// <summary>
	/// 30149 and 30150 differ only in the middle word of their names, and each pairs with 1.
	/// </summary>
	public const int ATOM_CAMPAIGN_SGN_FANNICO_20151206_NUM			= 1;
	public const int ATOM_CAMPAIGN_SGN_FANPAN_20151206        		= 30150;
	public const int ATOM_CAMPAIGN_SGN_FANPAN_20151206_NUM			= 1;

	// BURSTキャンペーンプライズ
	public const int ATOM_CAMPAIGN_BURST_20151215        		= 30151;
	/// <summary>
	/// 5 here is the only count of 5 among the single campaign entries of the 30000 band. The
	/// ATOM_GACHA_OMAKE block further down uses 5 throughout.
	/// </summary>
	public const int ATOM_CAMPAIGN_BURST_20151215_NUM			= 5;

	// セガ公式アプリ枠配信(2月27日）
	public const int ATOM_CAMPAIGN_SEGAAPP20160126		= 30152;
	public const int ATOM_CAMPAIGN_SEGAAPP20160126_NUM	= 1;

	// カリフレプライズ配信
	public const int ATOM_CAMPAIGN_KARIFURE_20160130		= 30153;
	public const int ATOM_CAMPAIGN_KARIFURE_20160130_NUM	= 1;

	// バースト幕張ニコちゃん観戦プライズ配信
	public const int ATOM_CAMPAIGN_BHCNICO_20160130		= 30154;
	public const int ATOM_CAMPAIGN_BHCNICO_20160130_NUM	= 1;

	// セガ公式アプリ枠配信(2月24日）
	public const int ATOM_CAMPAIGN_SEGAAPP20160224		= 30155;
	public const int ATOM_CAMPAIGN_SEGAAPP20160224_NUM	= 1;

	// セガ公式アプリ枠配信(2月24日）
	public const int ATOM_CAMPAIGN_SEGAAPP20160329		= 30156;
	public const int ATOM_CAMPAIGN_SEGAAPP20160329_NUM	= 1;

	// プロモーション系
	// アトム配信予告ページ枠
	public const int ATOM_CAMPAIGN_PRE        			= 30101;
	public const int ATOM_CAMPAIGN_PRE_NUM				= 1;

	/// <summary>
	/// 30201 opens its own hundred block and is its only member. From here each group starts at a
	/// multiple of 100 plus 1: 30201, 30301, 30401, 30501, 30601, 30701, 30801 and 30901.
	/// </summary>
	public const int ATOM_INVITE			      		= 30201;
	public const int ATOM_INVITE_NUM					= 1;

	// 招待報酬			      		No.	ID
	public const int ATOM_INVITER_1						= 30301;	//	「あなたはチュートリアルを終えたアトムちゃんを「はじめてタウン」に招待した。」	1
	public const int ATOM_INVITER_1_NUM					= 1;	
	public const int ATOM_INVITER_2						= 30302;	//	「あなたはタウンレベル２になったアトムちゃんを招待した。」	2
	public const int ATOM_INVITER_2_NUM					= 2;	
	public const int ATOM_INVITER_3						= 30303;	//	「あなたはタウンレベル３になったアトムちゃんを招待した。」	3
	public const int ATOM_INVITER_3_NUM					= 2;	
	public const int ATOM_INVITER_4						= 30304;	//	「あなたはタウンレベル４になったアトムちゃんを招待した。」	4
	public const int ATOM_INVITER_4_NUM					= 2;	
	public const int ATOM_INVITER_5						= 30305;	//	「あなたはタウンレベル５になったアトムちゃんを招待した。」	5
	/// <summary>
	/// Level 5 closes the first inviter set at 30305. The second set from 30801 covers the same
	/// levels and adds two more, so a level maps to 30300 + n or 30800 + n depending on the set.
	/// </summary>
	public const int ATOM_INVITER_5_NUM					= 2;	

	// ガチャ招待			ガチャ数	「んもーのぉぉぉおお！アトムちゃんにガチャ券を送っちゃうぞ。アトムちゃんはアンタのこと忘れられないからね」
	public const int ATOM_GACHA_1						= 30401;	//	1	5回
	public const int ATOM_GACHA_1_NUM					= 4;	
	public const int ATOM_GACHA_2						= 30402;	//	2	10回
	public const int ATOM_GACHA_2_NUM					= 4;	
	public const int ATOM_GACHA_3						= 30403;	//	3	15回
	public const int ATOM_GACHA_3_NUM					= 4;	
	public const int ATOM_GACHA_4						= 30404;	//	4	20回
	public const int ATOM_GACHA_4_NUM					= 4;	
	public const int ATOM_GACHA_5						= 30405;	//	5	25回
	public const int ATOM_GACHA_5_NUM					= 4;	
	public const int ATOM_GACHA_6						= 30406;	//	6	30回
	public const int ATOM_GACHA_6_NUM					= 4;	
	public const int ATOM_GACHA_7						= 30407;	//	7	35回
	public const int ATOM_GACHA_7_NUM					= 4;	
	public const int ATOM_GACHA_8						= 30408;	//	8	40回
	public const int ATOM_GACHA_8_NUM					= 4;	
	public const int ATOM_GACHA_9						= 30409;	//	9	45回
	public const int ATOM_GACHA_9_NUM					= 4;	
	public const int ATOM_GACHA_10						= 30410;	//	10	50回
	/// <summary>
	/// Entry 10 is 30410 and its trailing label is 50, which is 10 × 5. The ×5 relation between
	/// index and label holds only up to entry 20.
	/// </summary>
	public const int ATOM_GACHA_10_NUM					= 4;	
	public const int ATOM_GACHA_11						= 30411;	//	11	55回
	public const int ATOM_GACHA_11_NUM					= 4;	
	public const int ATOM_GACHA_12						= 30412;	//	12	60回
	public const int ATOM_GACHA_12_NUM					= 4;	
	public const int ATOM_GACHA_13						= 30413;	//	13	65回
	public const int ATOM_GACHA_13_NUM					= 4;	
	public const int ATOM_GACHA_14						= 30414;	//	14	70回
	public const int ATOM_GACHA_14_NUM					= 4;	
	public const int ATOM_GACHA_15						= 30415;	//	15	75回
	public const int ATOM_GACHA_15_NUM					= 4;	
	public const int ATOM_GACHA_16						= 30416;	//	16	80回
	public const int ATOM_GACHA_16_NUM					= 4;	
	public const int ATOM_GACHA_17						= 30417;	//	17	85回
	public const int ATOM_GACHA_17_NUM					= 4;	
	public const int ATOM_GACHA_18						= 30418;	//	18	90回
	public const int ATOM_GACHA_18_NUM					= 4;	
	public const int ATOM_GACHA_19						= 30419;	//	19	95回
	public const int ATOM_GACHA_19_NUM					= 4;	
	public const int ATOM_GACHA_20						= 30420;	//	20	100回
	public const int ATOM_GACHA_20_NUM					= 4;	
	/// <summary>
	/// The step in the trailing labels comes between entries 20 and 21, yet the ID still rises by
	/// one. Labels and IDs do not follow one formula.
	/// </summary>
	public const int ATOM_GACHA_21						= 30421;	//	21	150回
	public const int ATOM_GACHA_21_NUM					= 4;	
	public const int ATOM_GACHA_22						= 30422;	//	22	200回
	public const int ATOM_GACHA_22_NUM					= 4;	
	public const int ATOM_GACHA_23						= 30423;	//	23	250回
	public const int ATOM_GACHA_23_NUM					= 4;	
	public const int ATOM_GACHA_24						= 30424;	//	24	300回
	public const int ATOM_GACHA_24_NUM					= 4;	
	public const int ATOM_GACHA_25						= 30425;	//	25	350回
	public const int ATOM_GACHA_25_NUM					= 4;	
	public const int ATOM_GACHA_26						= 30426;	//	26	400回
	public const int ATOM_GACHA_26_NUM					= 4;	
	public const int ATOM_GACHA_27						= 30427;	//	27	450回
	public const int ATOM_GACHA_27_NUM					= 4;	
	public const int ATOM_GACHA_28						= 30428;	//	28	500回
	/// <summary>
	/// Entry 28 at 30428 closes this block, and no constant here uses 30429 to 30500.
	/// </summary>
	public const int ATOM_GACHA_28_NUM					= 4;	

	// 新設ガチャ招待報酬	招待数	「ゆうくんのドキドキキラキラ」	「イェェェアアア！ゆうくんありがとう。そしてお・め・で・と・う。ちょっとご褒美あげちゃうね					
	public const int ATOM_GACHA_OMAKE_1				    = 30501;	//	1	1
	public const int ATOM_GACHA_OMAKE_1_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_2				    = 30502;	//	2	2
	public const int ATOM_GACHA_OMAKE_2_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_3				    = 30503;	//	3	3
	public const int ATOM_GACHA_OMAKE_3_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_4				    = 30504;	//	4	4
	public const int ATOM_GACHA_OMAKE_4_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_5				    = 30505;	//	5	5
	public const int ATOM_GACHA_OMAKE_5_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_6				    = 30506;	//	6	6
	public const int ATOM_GACHA_OMAKE_6_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_7				    = 30507;	//	7	7
	public const int ATOM_GACHA_OMAKE_7_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_8				    = 30508;	//	8	8
	public const int ATOM_GACHA_OMAKE_8_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_9				    = 30509;	//	9	9
	public const int ATOM_GACHA_OMAKE_9_NUM				= 5;	
	public const int ATOM_GACHA_OMAKE_10				= 30510;	//	10	10
	public const int ATOM_GACHA_OMAKE_10_NUM			= 5;	
	/// <summary>
	/// Entry 11 is where the second column jumps from 10 to 15, and n = 11 gives ID 30511.
	/// </summary>
	public const int ATOM_GACHA_OMAKE_11				= 30511;	//	11	15
	public const int ATOM_GACHA_OMAKE_11_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_12				= 30512;	//	12	20
	public const int ATOM_GACHA_OMAKE_12_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_13				= 30513;	//	13	25
	public const int ATOM_GACHA_OMAKE_13_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_14				= 30514;	//	14	30
	public const int ATOM_GACHA_OMAKE_14_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_15				= 30515;	//	15	35
	public const int ATOM_GACHA_OMAKE_15_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_16				= 30516;	//	16	40
	public const int ATOM_GACHA_OMAKE_16_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_17				= 30517;	//	17	45
	public const int ATOM_GACHA_OMAKE_17_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_18				= 30518;	//	18	50
	public const int ATOM_GACHA_OMAKE_18_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_19				= 30519;	//	19	55
	public const int ATOM_GACHA_OMAKE_19_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_20				= 30520;	//	20	60
	public const int ATOM_GACHA_OMAKE_20_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_21				= 30521;	//	21	65
	public const int ATOM_GACHA_OMAKE_21_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_22				= 30522;	//	22	70
	public const int ATOM_GACHA_OMAKE_22_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_23				= 30523;	//	23	75
	public const int ATOM_GACHA_OMAKE_23_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_24				= 30524;	//	24	80
	public const int ATOM_GACHA_OMAKE_24_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_25				= 30525;	//	25	85		
	public const int ATOM_GACHA_OMAKE_25_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_26				= 30526;	//	26	90
	public const int ATOM_GACHA_OMAKE_26_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_27				= 30527;	//	27	95
	public const int ATOM_GACHA_OMAKE_27_NUM			= 5;	
	public const int ATOM_GACHA_OMAKE_28				= 30528;	//	28	100
	public const int ATOM_GACHA_OMAKE_28_NUM			= 5;	

	// 誕生日祝い
	public const int ATOM_MAIL_0						= 30601;	// 11/28    ゆうくん
	public const int ATOM_MAIL_0_NUM					= 1;	
	public const int ATOM_MAIL_1						= 30602;	// 11/29    がりん
	public const int ATOM_MAIL_1_NUM					= 1;	
	public const int ATOM_MAIL_2						= 30603;	// 11/30    アトムちゃん
	public const int ATOM_MAIL_2_NUM					= 1;	
	public const int ATOM_MAIL_3						= 30604;	// アトムが配信６周年
	public const int ATOM_MAIL_3_NUM					= 1;

	/// <summary>
	/// 30611 lies in the 30600 block, seven above 30604, and no constant here takes 30605 to 30610.
	/// It pairs with 2.
	/// </summary>
	public const int ATOM_CAMPAIGN_FAMITSU_20151210     = 30611;	// 12/10 ファミ通時間調整
	public const int ATOM_CAMPAIGN_FAMITSU_20151210_NUM = 2;	// 12/10 ファミ通時間調整

	// 新招待！紹介報酬
	public const int ATOM_INVITE_2_0					= 30701;
	public const int ATOM_INVITE_2_0_NUM				= 1;

	// 新招待！招待報酬
	public const int ATOM_INVITER_2_1					= 30801;	//	「あなたはチュートリアルを終えたアトムちゃんを「はじめてタウン」に招待した。」	1
	public const int ATOM_INVITER_2_1_NUM				= 1;	
	public const int ATOM_INVITER_2_2					= 30802;	//	「あなたはタウンレベル２になったアトムちゃんを招待した。」	2
	public const int ATOM_INVITER_2_2_NUM				= 2;	
	public const int ATOM_INVITER_2_3					= 30803;	//	「あなたはタウンレベル３になったアトムちゃんを招待した。」	3
	public const int ATOM_INVITER_2_3_NUM				= 2;	
	public const int ATOM_INVITER_2_4					= 30804;	//	「あなたはタウンレベル４になったアトムちゃんを招待した。」	4
	public const int ATOM_INVITER_2_4_NUM				= 2;	
	public const int ATOM_INVITER_2_5					= 30805;	//	「あなたはタウンレベル５になったアトムちゃんを招待した。」	5
	public const int ATOM_INVITER_2_5_NUM				= 2;	
	public const int ATOM_INVITER_2_6					= 30806;	//	「あなたはタウンレベル６になったアトムちゃんを招待した。」	6
	public const int ATOM_INVITER_2_6_NUM				= 2;	
	public const int ATOM_INVITER_2_7					= 30807;	//	「あなたはタウンレベル７になったアトムちゃんを招待した。」	7
	public const int ATOM_INVITER_2_7_NUM				= 2;	

	// Eden配信記念！配信記念報酬
	public const int ATOM_EDEN_01						= 30901;	// エデン目当てプレゼント	プレミアム召喚	これをどこで手に入れたか気になる？　もっとガチャにぶっこんでいいのよ？
	public const int ATOM_EDEN_01_NUM					= 4;

	public const int ATOM_EDEN_02						= 30902;	// プレゼント	ガチャが欲しくなったら、素直に言ってくれてもいいのよ？
	public const int ATOM_EDEN_02_NUM					= 4;

	public const int ATOM_EDEN_03						= 30903;	// ガチャ機能アンロック
	public const int ATOM_EDEN_03_NUM					= 1;

	public const int ATOM_EDEN_04						= 30904;	// おまけ機能アンロック
	public const int ATOM_EDEN_04_NUM					= 1;

	public const int ATOM_EDEN_05						= 30905;	// ガールズチャレンジアンロック
	public const int ATOM_EDEN_05_NUM					= 1;

	// New! ホテン記念プレミアム
	public const int HOTEN_0							= 40001; // 古代かさ「むし・オブ・あき」
	/// <summary>
	/// Most HOTEN counts are 1. Others include 4, 5 and a few far larger values further down.
	/// </summary>
	public const int HOTEN_0_NUM						= 1;

	public const int HOTEN_1							= 40002; // プシェーニチカ
	public const int HOTEN_1_NUM						= 1;

	public const int HOTEN_2							= 40003; // エリカ
	public const int HOTEN_2_NUM						= 1;

	public const int HOTEN_3							= 40004; // ハカセ
	public const int HOTEN_3_NUM						= 1;

	public const int HOTEN_4							= 40005; // 主婦「こにこに〜」
	public const int HOTEN_4_NUM						= 1;

	public const int HOTEN_5							= 40006; // グンタ
	public const int HOTEN_5_NUM						= 1;

	public const int HOTEN_6							= 40007; // こてつ12歳
	public const int HOTEN_6_NUM						= 1;

	public const int HOTEN_7							= 40008; // やぐら
	public const int HOTEN_7_NUM						= 1;

	public const int HOTEN_8							= 40009; // オーロラ
	public const int HOTEN_8_NUM						= 1;

	public const int HOTEN_9							= 40010; // ツースター
	public const int HOTEN_9_NUM						= 1;

	public const int HOTEN_10							= 40011; // ムラサメ
	public const int HOTEN_10_NUM						= 1;

	public const int HOTEN_11							= 40012; // ヒメル
	public const int HOTEN_11_NUM						= 1;

	public const int HOTEN_12							= 40013; // イナズマ
	public const int HOTEN_12_NUM						= 1;

	public const int HOTEN_13							= 40014; // おねこ
	public const int HOTEN_13_NUM						= 1;

	public const int HOTEN_14							= 40015; // もぐら
	public const int HOTEN_14_NUM						= 1;

	public const int HOTEN_15							= 40016; // クリィ
	public const int HOTEN_15_NUM						= 1;

	public const int HOTEN_16							= 40017; // スネちゃんkun
	public const int HOTEN_16_NUM						= 1;

	public const int HOTEN_17							= 40018; // Lovje杉
	public const int HOTEN_17_NUM						= 1;

	public const int HOTEN_18							= 40019; // テスラ
	public const int HOTEN_18_NUM						= 1;

	public const int HOTEN_19							= 40020; // SASUKE
	public const int HOTEN_19_NUM						= 1;

	public const int HOTEN_20							= 40021; // 駅長ちゃん
	public const int HOTEN_20_NUM						= 1;

	public const int HOTEN_21							= 40022; // さつき＆メイ
	public const int HOTEN_21_NUM						= 1;

	public const int HOTEN_22							= 40023; // みにすか
	/// <summary>
	/// HOTEN_22 pairs with 5, and HOTEN_50 is the only other HOTEN entry with that count.
	/// </summary>
	public const int HOTEN_22_NUM						= 5;

	public const int HOTEN_23							= 40024; // ニーチャン
	public const int HOTEN_23_NUM						= 1;

	public const int HOTEN_24							= 40025; // まっくω
	public const int HOTEN_24_NUM						= 1;

	public const int HOTEN_25							= 40026; // ジャフ君
	public const int HOTEN_25_NUM						= 1;

	public const int HOTEN_26							= 40027; // 街ねこ
	public const int HOTEN_26_NUM						= 1;

	public const int HOTEN_27							= 40028; // おねこ【神獣】
	/// <summary>
	/// HOTEN_27 pairs with 4, and its trailing label returns on several later entries that have
	/// other IDs.
	/// </summary>
	public const int HOTEN_27_NUM						= 4;

	public const int HOTEN_28							= 40029; // もぐら【神獣】
	public const int HOTEN_28_NUM						= 1;

	public const int HOTEN_29							= 40030; // クリィ【神獣】
	public const int HOTEN_29_NUM						= 1;

	public const int HOTEN_30							= 40031; // なないろ色だ！
	public const int HOTEN_30_NUM						= 4;

	public const int HOTEN_31							= 40032; // Ch.風
	public const int HOTEN_31_NUM						= 1;

	public const int HOTEN_32							= 40033; // Ch.雪
	public const int HOTEN_32_NUM						= 1;

	public const int HOTEN_33							= 40034; // Ch.雷
	public const int HOTEN_33_NUM						= 1;

	public const int HOTEN_34							= 40035; // 虫
	public const int HOTEN_34_NUM						= 1;

	public const int HOTEN_35							= 40036; // 竜
	public const int HOTEN_35_NUM						= 1;

	public const int HOTEN_36							= 40037; // 妖
	public const int HOTEN_36_NUM						= 1;

	public const int HOTEN_37							= 40038; // 獣
	public const int HOTEN_37_NUM						= 1;

	public const int HOTEN_38							= 40039; // 植物
	public const int HOTEN_38_NUM						= 1;

	public const int HOTEN_39							= 40040; // 昆虫
	public const int HOTEN_39_NUM						= 1;

	public const int HOTEN_40							= 40041; // 地上
	public const int HOTEN_40_NUM						= 1;

	public const int HOTEN_41							= 40042; // 人造
	public const int HOTEN_41_NUM						= 1;

	public const int HOTEN_42							= 40043; // 発電
	public const int HOTEN_42_NUM						= 1;

	public const int HOTEN_43							= 40044; // 水中
	public const int HOTEN_43_NUM						= 1;

	public const int HOTEN_44							= 40045; // 鉱石
	public const int HOTEN_44_NUM						= 1;

	public const int HOTEN_45							= 40046; // 宇宙
	public const int HOTEN_45_NUM						= 1;

	public const int HOTEN_46							= 40047; // にこちょー
	public const int HOTEN_46_NUM						= 1;

	public const int HOTEN_47							= 40048; // 空飛ぶ置物
	public const int HOTEN_47_NUM						= 4;

	public const int HOTEN_48							= 40049; // まいちゃん
	public const int HOTEN_48_NUM						= 1;

	public const int HOTEN_49							= 40050; // めぐろん
	public const int HOTEN_49_NUM						= 1;

	public const int HOTEN_50							= 40051; // 黒
	/// <summary>
	/// HOTEN_50 is 40001 + 50 = 40051 and pairs with 5.
	/// </summary>
	public const int HOTEN_50_NUM						= 5;

	public const int HOTEN_51							= 40052; // ヤチ＆バアル
	public const int HOTEN_51_NUM						= 1;

	/// <summary>
	/// HOTEN_52 to HOTEN_69 cycle through the same four trailing labels and each pairs with 4, yet
	/// every one has its own ID from 40053 to 40070. Only the ID tells these packs apart.
	/// </summary>
	public const int HOTEN_52							= 40053; // 空飛ぶ置物
	public const int HOTEN_52_NUM						= 4;

	public const int HOTEN_53							= 40054; // おねこ【神獣】
	public const int HOTEN_53_NUM						= 4;

	public const int HOTEN_54							= 40055; // もぐら【神獣】
	public const int HOTEN_54_NUM						= 4;

	public const int HOTEN_55							= 40056; // クリィ【神獣】
	public const int HOTEN_55_NUM						= 4;

	public const int HOTEN_56							= 40057; // 空飛ぶ置物
	public const int HOTEN_56_NUM						= 4;

	public const int HOTEN_57							= 40058; // おねこ【神獣】
	public const int HOTEN_57_NUM						= 4;

	public const int HOTEN_58							= 40059; // もぐら【神獣】
	public const int HOTEN_58_NUM						= 4;

	public const int HOTEN_59							= 40060; // クリィ【神獣】
	public const int HOTEN_59_NUM						= 4;

	public const int HOTEN_60							= 40061; // 空飛ぶ置物
	public const int HOTEN_60_NUM						= 4;

	public const int HOTEN_61							= 40062; // おねこ【神獣】
	public const int HOTEN_61_NUM						= 4;

	public const int HOTEN_62							= 40063; // もぐら【神獣】
	public const int HOTEN_62_NUM						= 4;

	public const int HOTEN_63							= 40064; // クリィ【神獣】
	public const int HOTEN_63_NUM						= 4;

	public const int HOTEN_64							= 40065; // 空飛ぶ置物
	public const int HOTEN_64_NUM						= 4;

	public const int HOTEN_65							= 40066; // おねこ【神獣】
	public const int HOTEN_65_NUM						= 4;

	public const int HOTEN_66							= 40067; // もぐら【神獣】
	public const int HOTEN_66_NUM						= 4;

	public const int HOTEN_67							= 40068; // クリィ【神獣】
	public const int HOTEN_67_NUM						= 4;

	public const int HOTEN_68							= 40069; // 空飛ぶ置物
	public const int HOTEN_68_NUM						= 4;

	public const int HOTEN_69							= 40070; // おねこ【神獣】
	public const int HOTEN_69_NUM						= 4;

	/// <summary>
	/// From HOTEN_70 the counts drop back to 1 and stay there until HOTEN_101.
	/// </summary>
	public const int HOTEN_70							= 40071; // スノーストーム【神獣】
	public const int HOTEN_70_NUM						= 1;

	public const int HOTEN_71							= 40072; // レオン【神獣】
	public const int HOTEN_71_NUM						= 1;

	public const int HOTEN_72							= 40073; // とら子二世【神獣】
	public const int HOTEN_72_NUM						= 1;

	public const int HOTEN_73							= 40074; // もぐら【神獣】
	/// <summary>
	/// HOTEN_73 reuses a label from the 52 to 69 cycle but pairs with 1, not 4, so a label says
	/// nothing about the count.
	/// </summary>
	public const int HOTEN_73_NUM						= 1;

	public const int HOTEN_74							= 40075; // 野守【神獣】
	public const int HOTEN_74_NUM						= 1;

	public const int HOTEN_75							= 40076; // エスト【神獣】
	public const int HOTEN_75_NUM						= 1;

	public const int HOTEN_76							= 40077; // アンナ【神獣】
	public const int HOTEN_76_NUM						= 1;

	public const int HOTEN_77							= 40078; // ノワール【神獣】
	public const int HOTEN_77_NUM						= 1;

	public const int HOTEN_78							= 40079; // マンガカネーヨ【神獣】
	public const int HOTEN_78_NUM						= 1;

	public const int HOTEN_79							= 40080; // ミェール【神獣】
	public const int HOTEN_79_NUM						= 1;

	public const int HOTEN_80							= 40081; // リロイ【神獣】
	public const int HOTEN_80_NUM						= 1;

	public const int HOTEN_81							= 40082; // キオ【神獣】
	public const int HOTEN_81_NUM						= 1;

	public const int HOTEN_82							= 40083; // クリィ【神獣】
	public const int HOTEN_82_NUM						= 1;

	public const int HOTEN_83							= 40084; // もけ【神獣】
	public const int HOTEN_83_NUM						= 1;

	public const int HOTEN_84							= 40085; // あくびーﾅ【神獣】
	public const int HOTEN_84_NUM						= 1;

	public const int HOTEN_85							= 40086; // スケッチ【神獣】
	public const int HOTEN_85_NUM						= 1;

	public const int HOTEN_86							= 40087; // オルト【神獣】
	public const int HOTEN_86_NUM						= 1;

	public const int HOTEN_87							= 40088; // サルトビ子【神獣】
	public const int HOTEN_87_NUM						= 1;

	public const int HOTEN_88							= 40089; // ゲンジ【神獣】
	public const int HOTEN_88_NUM						= 1;

	public const int HOTEN_89							= 40090; // タロ【神獣】
	public const int HOTEN_89_NUM						= 1;

	public const int HOTEN_90							= 40091; // カイ【神獣】
	public const int HOTEN_90_NUM						= 1;

	public const int HOTEN_91							= 40092; // トカキ【神獣】
	/// <summary>
	/// HOTEN_91 at 40092 is the last entry where the value equals 40001 + n. The next four values
	/// go to another prefix.
	/// </summary>
	public const int HOTEN_91_NUM						= 1;

	// bhc協賛向けプライズ
	public const int PRIZEPACK_BHC2016_TOKAIGI_SANKA		= 40093;
	public const int PRIZEPACK_BHC2016_TOKAIGI_SANKA_NUM	= 4;

	public const int PRIZEPACK_BHC2016_TOKAIGI_DOU			= 40094;
	public const int PRIZEPACK_BHC2016_TOKAIGI_DOU_NUM		= 4;

	public const int PRIZEPACK_BHC2016_TOKAIGI_GIN			= 40095;
	public const int PRIZEPACK_BHC2016_TOKAIGI_GIN_NUM		= 4;

	public const int PRIZEPACK_BHC2016_TOKAIGI_KIN			= 40096;
	public const int PRIZEPACK_BHC2016_TOKAIGI_KIN_NUM		= 4;

	/// <summary>
	/// With 40093 to 40096 taken, HOTEN_92 is 40097, so from here on HOTEN_n equals 40005 + n.
	/// HOTEN_147 gives 40005 + 147 = 40152, the top of the band.
	/// </summary>
	public const int HOTEN_92							= 40097; // ナーギラーノ【繁栄】
	public const int HOTEN_92_NUM						= 1;

	public const int HOTEN_93							= 40098; // 貴族【繁栄】
	public const int HOTEN_93_NUM						= 1;

	public const int HOTEN_94							= 40099; // 発掘家【繁栄】
	public const int HOTEN_94_NUM						= 1;

	public const int HOTEN_95							= 40100; // 商人【繁栄】
	public const int HOTEN_95_NUM						= 1;

	public const int HOTEN_96							= 40101; // 文官【繁栄】
	public const int HOTEN_96_NUM						= 1;

	public const int HOTEN_97							= 40102; // 秘書見習い【繁栄】
	public const int HOTEN_97_NUM						= 1;

	public const int HOTEN_98							= 40103; // 給仕【繁栄】
	public const int HOTEN_98_NUM						= 1;

	public const int HOTEN_99							= 40104; // 通訳【繁栄】
	/// <summary>
	/// HOTEN_92 to HOTEN_100 share one trailing tag and each pairs with 1. For example, HOTEN_100
	/// is 40005 + 100 = 40105.
	/// </summary>
	public const int HOTEN_99_NUM						= 1;

	public const int HOTEN_100							= 40105; // 楽師【繁栄】
	public const int HOTEN_100_NUM						= 1;

	/// <summary>
	/// HOTEN_101 pairs with 4 and repeats a trailing label already used several times above, but
	/// its ID 40106 is still unique.
	/// </summary>
	public const int HOTEN_101							= 40106; // おねこ【神獣】
	public const int HOTEN_101_NUM						= 4;

	public const int HOTEN_102							= 40107; // サーベル【神獣】
	public const int HOTEN_102_NUM						= 1;

	public const int HOTEN_103							= 40108; // ブロ【神獣】
	public const int HOTEN_103_NUM						= 1;

	public const int HOTEN_104							= 40109; // 犬っポ【神獣】
	public const int HOTEN_104_NUM						= 1;

	public const int HOTEN_105							= 40110; // 鬼太郎【神獣】
	public const int HOTEN_105_NUM						= 1;

	public const int HOTEN_106							= 40111; // たんたん【神獣】
	public const int HOTEN_106_NUM						= 1;

	public const int HOTEN_107							= 40112; // こぐーど【神獣】
	public const int HOTEN_107_NUM						= 1;

	public const int HOTEN_108							= 40113; // からす堂【神獣】
	public const int HOTEN_108_NUM						= 1;

	public const int HOTEN_109							= 40114; // ツヲマツ【神獣】
	public const int HOTEN_109_NUM						= 1;

	public const int HOTEN_110							= 40115; // うだちゃん【神獣】
	public const int HOTEN_110_NUM						= 1;

	public const int HOTEN_111							= 40116; // クラチ【神獣】
	public const int HOTEN_111_NUM						= 1;

	/// <summary>
	/// HOTEN_112 to HOTEN_115 carry the largest counts in the class, 54, 70, 66 and 43, while
	/// nearly every neighbour pairs with 1. The overall maximum is the 70 of HOTEN_113.
	/// </summary>
	public const int HOTEN_112							= 40117; // アルト城太歳【神獣】
	public const int HOTEN_112_NUM						= 54;

	public const int HOTEN_113							= 40118; // 結城城太冠者【神獣】
	public const int HOTEN_113_NUM						= 70;

	public const int HOTEN_114							= 40119; // 冨士見城太郎【神獣】
	public const int HOTEN_114_NUM						= 66;

	public const int HOTEN_115							= 40120; // 水原城太宗【神獣】
	public const int HOTEN_115_NUM						= 43;

	public const int HOTEN_116							= 40121; // マタローネ【神獣】
	public const int HOTEN_116_NUM						= 1;

	public const int HOTEN_117							= 40122; // ガンタラ【神獣】
	public const int HOTEN_117_NUM						= 1;

	/// <summary>
	/// HOTEN_118 and HOTEN_120 both pair with 13, with HOTEN_119 at 4 between them.
	/// </summary>
	public const int HOTEN_118							= 40123; // 謎の巨大生物【神獣】
	public const int HOTEN_118_NUM						= 13;

	public const int HOTEN_119							= 40124; // 魔獣【繁栄】
	public const int HOTEN_119_NUM						= 4;

	public const int HOTEN_120							= 40125; // 謎の小型生物（当たらず）【神獣】
	public const int HOTEN_120_NUM						= 13;

	public const int HOTEN_121							= 40126; // ししゃも学部長【神獣】
	public const int HOTEN_121_NUM						= 1;

	public const int HOTEN_122							= 40127; // ハマー【神獣】
	public const int HOTEN_122_NUM						= 1;

	public const int HOTEN_123							= 40128; // ゆんゆん【神獣】
	public const int HOTEN_123_NUM						= 1;

	public const int HOTEN_124							= 40129; // 高飛車ハクトウ【神獣】
	public const int HOTEN_124_NUM						= 1;

	public const int HOTEN_125							= 40130; // 高嶺のハナコ【神獣】
	public const int HOTEN_125_NUM						= 1;

	public const int HOTEN_126							= 40131; // よ志ちゃん【神獣】
	public const int HOTEN_126_NUM						= 1;

	public const int HOTEN_127							= 40132; // バー作【神獣】
	public const int HOTEN_127_NUM						= 1;

	/// <summary>
	/// HOTEN_128 is 40005 + 128 = 40133, so the shifted offset still holds this far down.
	/// </summary>
	public const int HOTEN_128							= 40133; // チロチロヘビ【繁栄】
	public const int HOTEN_128_NUM						= 1;

	public const int HOTEN_129							= 40134; // 先代ねこクリィ【神獣】
	public const int HOTEN_129_NUM						= 1;

	public const int HOTEN_130							= 40135; // メガねこクリィ【神獣】
	public const int HOTEN_130_NUM						= 1;

	public const int HOTEN_131							= 40136; // タマオ【神獣】
	public const int HOTEN_131_NUM						= 1;

	public const int HOTEN_132							= 40137; // ブリ5号【神獣】
	public const int HOTEN_132_NUM						= 1;

	public const int HOTEN_133							= 40138; // たたら【神獣】
	public const int HOTEN_133_NUM						= 1;

	public const int HOTEN_134							= 40139; // こうさんだい【神獣】
	public const int HOTEN_134_NUM						= 1;

	public const int HOTEN_135							= 40140; // たまたま【神獣】
	public const int HOTEN_135_NUM						= 1;

	public const int HOTEN_136							= 40141; // アルマ【神獣】
	public const int HOTEN_136_NUM						= 1;

	public const int HOTEN_137							= 40142; // シャム【神獣】
	public const int HOTEN_137_NUM						= 1;

	public const int HOTEN_138							= 40143; // ガート【神獣】
	public const int HOTEN_138_NUM						= 1;

	public const int HOTEN_139							= 40144; // マドリーン【神獣】
	public const int HOTEN_139_NUM						= 1;

	public const int HOTEN_140							= 40145; // クレール【神獣】
	public const int HOTEN_140_NUM						= 1;

	public const int HOTEN_141							= 40146; // ニーキチ【神獣】
	public const int HOTEN_141_NUM						= 1;

	public const int HOTEN_142							= 40147; // スノーシューズー【神獣】
	public const int HOTEN_142_NUM						= 1;

	public const int HOTEN_143							= 40148; // デューク【神獣】
	public const int HOTEN_143_NUM						= 1;

	public const int HOTEN_144							= 40149; // パカル【神獣】
	public const int HOTEN_144_NUM						= 1;

	public const int HOTEN_145							= 40150; // タマゲロウ【神獣】
	public const int HOTEN_145_NUM						= 1;

	public const int HOTEN_146							= 40151; // バキューくん【神獣】
	public const int HOTEN_146_NUM						= 1;

	/// <summary>
	/// HOTEN_147 at 40152 is the highest value in the 40000 band, and 40153 is the first value
	/// above it.
	/// </summary>
	public const int HOTEN_147							= 40152; // ドスオン【神獣】
	public const int HOTEN_147_NUM						= 1;

	// ボーナス
	public const int CP_BONUS_0004        	           	= 20004;
	public const int CP_BONUS_0004_NUM		       	    = 1;

	public const int CP_BONUS_0005        	           	= 20005;
	public const int CP_BONUS_0005_NUM		       	    = 1;

	public const int CP_BONUS_0006        	           	= 20006;
	public const int CP_BONUS_0006_NUM		       	    = 1;

	public const int CP_BONUS_0007        	           	= 20007;
	public const int CP_BONUS_0007_NUM		       	    = 1;

	public const int CP_BONUS_0008        	           	= 20008;
	public const int CP_BONUS_0008_NUM		       	    = 1;

	public const int CP_BONUS_0009        	           	= 20009;
	public const int CP_BONUS_0009_NUM		       	    = 1;

	public const int CP_BONUS_0010        	           	= 20010;
	public const int CP_BONUS_0010_NUM		       	    = 1;

	/// <summary>
	/// From CP_BONUS_0011 on, the suffix and the value differ by one: 0011 is 20012, no constant
	/// takes 20011, and the shift holds up to CP_BONUS_0021 at 20022.
	/// </summary>
	public const int CP_BONUS_0011        	           	= 20012;
	public const int CP_BONUS_0011_NUM		       	    = 1;

	public const int CP_BONUS_0012        	           	= 20013;
	public const int CP_BONUS_0012_NUM		       	    = 1;

	public const int CP_BONUS_0013        	           	= 20014;
	public const int CP_BONUS_0013_NUM		       	    = 1;

	public const int CP_BONUS_0014        	           	= 20015;
	public const int CP_BONUS_0014_NUM		       	    = 1;

	public const int CP_BONUS_0015        	           	= 20016;
	/// <summary>
	/// CP_BONUS_0015 is the first of the later bonuses to pair with more than 1. 0016 pairs with 4,
	/// and 0017 to 0025 pair with 2.
	/// </summary>
	public const int CP_BONUS_0015_NUM		       	    = 2;

	public const int CP_BONUS_0016        	           	= 20017;
	public const int CP_BONUS_0016_NUM		       	    = 4;

	public const int CP_BONUS_0017        	           	= 20018;
	public const int CP_BONUS_0017_NUM		       	    = 2;

	public const int CP_BONUS_0018        	           	= 20019;
	public const int CP_BONUS_0018_NUM		       	    = 2;

	public const int CP_BONUS_0019        	           	= 20020;
	public const int CP_BONUS_0019_NUM		       	    = 2;

	public const int CP_BONUS_0020        	           	= 20021;
	public const int CP_BONUS_0020_NUM		       	    = 2;

	public const int CP_BONUS_0021        	           	= 20022;
	public const int CP_BONUS_0021_NUM		       	    = 2;

	/// <summary>
	/// The suffix jumps from 0021 to 0023 while the value steps from 20022 to 20023, which brings
	/// suffix and value back into line. They stay aligned up to CP_BONUS_0093 at 20093.
	/// </summary>
	public const int CP_BONUS_0023        	           	= 20023;
	public const int CP_BONUS_0023_NUM		       	    = 2;

	public const int CP_BONUS_0024        	           	= 20024;
	public const int CP_BONUS_0024_NUM		       	    = 2;

	public const int CP_BONUS_0025        	           	= 20025;
	public const int CP_BONUS_0025_NUM		       	    = 2;

	public const int CP_BONUS_0026        	           	= 20026;
	/// <summary>
	/// From CP_BONUS_0026 to 0039 every count is 1.
	/// </summary>
	public const int CP_BONUS_0026_NUM		       	    = 1;

	public const int CP_BONUS_0027        	           	= 20027;
	public const int CP_BONUS_0027_NUM		       	    = 1;

	public const int CP_BONUS_0028        	           	= 20028;
	public const int CP_BONUS_0028_NUM		       	    = 1;

	public const int CP_BONUS_0029        	           	= 20029;
	public const int CP_BONUS_0029_NUM		       	    = 1;

	public const int CP_BONUS_0030        	           	= 20030;
	public const int CP_BONUS_0030_NUM		       	    = 1;

	public const int CP_BONUS_0031        	           	= 20031;
	public const int CP_BONUS_0031_NUM		       	    = 1;

	public const int CP_BONUS_0032        	           	= 20032;
	public const int CP_BONUS_0032_NUM		       	    = 1;

	public const int CP_BONUS_0033        	           	= 20033;
	public const int CP_BONUS_0033_NUM		       	    = 1;

	public const int CP_BONUS_0034        	           	= 20034;
	public const int CP_BONUS_0034_NUM		       	    = 1;

	public const int CP_BONUS_0035        	           	= 20035;
	public const int CP_BONUS_0035_NUM		       	    = 1;

	public const int CP_BONUS_0036        	           	= 20036;
	public const int CP_BONUS_0036_NUM		       	    = 1;

	public const int CP_BONUS_0037        	           	= 20037;
	public const int CP_BONUS_0037_NUM		       	    = 1;

	public const int CP_BONUS_0038        	           	= 20038;
	public const int CP_BONUS_0038_NUM		       	    = 1;

	public const int CP_BONUS_0039        	           	= 20039;
	public const int CP_BONUS_0039_NUM		       	    = 1;

	public const int CP_BONUS_0040        	           	= 20040;
	/// <summary>
	/// CP_BONUS_0040 pairs with 3 and 0041 with 5. 5 appears nowhere else in the 20000 band, and 3
	/// appears otherwise only at CP_BONUS_0003.
	/// </summary>
	public const int CP_BONUS_0040_NUM		       	    = 3;

	public const int CP_BONUS_0041        	           	= 20041;
	public const int CP_BONUS_0041_NUM		       	    = 5;

	public const int CP_BONUS_0042        	           	= 20042;
	public const int CP_BONUS_0042_NUM		       	    = 1;

	public const int CP_BONUS_0043        	           	= 20043;
	public const int CP_BONUS_0043_NUM		       	    = 1;

	public const int CP_BONUS_0044        	           	= 20044;
	public const int CP_BONUS_0044_NUM		       	    = 1;

	public const int CP_BONUS_0045        	           	= 20045;
	public const int CP_BONUS_0045_NUM		       	    = 1;

	public const int CP_BONUS_0046        	           	= 20046;
	public const int CP_BONUS_0046_NUM		       	    = 1;

	public const int CP_BONUS_0047        	           	= 20047;
	public const int CP_BONUS_0047_NUM		       	    = 1;

	public const int CP_BONUS_0048        	           	= 20048;
	public const int CP_BONUS_0048_NUM		       	    = 1;

	public const int CP_BONUS_0049        	           	= 20049;
	public const int CP_BONUS_0049_NUM		       	    = 1;

	public const int CP_BONUS_0050        	           	= 20050;
	public const int CP_BONUS_0050_NUM		       	    = 1;

	public const int CP_BONUS_0051        	           	= 20051;
	public const int CP_BONUS_0051_NUM		       	    = 1;

	public const int CP_BONUS_0052        	           	= 20052;
	public const int CP_BONUS_0052_NUM		       	    = 1;

	public const int CP_BONUS_0053        	           	= 20053;
	public const int CP_BONUS_0053_NUM		       	    = 1;

	public const int CP_BONUS_0054        	           	= 20054;
	public const int CP_BONUS_0054_NUM		       	    = 1;

	public const int CP_BONUS_0055        	           	= 20055;
	public const int CP_BONUS_0055_NUM		       	    = 1;

	public const int CP_BONUS_0056        	           	= 20056;
	public const int CP_BONUS_0056_NUM		       	    = 1;

	public const int CP_BONUS_0057        	           	= 20057;
	public const int CP_BONUS_0057_NUM		       	    = 1;

	public const int CP_BONUS_0058        	           	= 20058;
	/// <summary>
	/// Counts in this stretch switch between 1 and 2 in short runs: 0058 and 0059 pair with 2, then
	/// 0060 to 0063 with 1. Each count must be read from its own constant.
	/// </summary>
	public const int CP_BONUS_0058_NUM		       	    = 2;

	public const int CP_BONUS_0059        	           	= 20059;
	public const int CP_BONUS_0059_NUM		       	    = 2;

	public const int CP_BONUS_0060        	           	= 20060;
	public const int CP_BONUS_0060_NUM		       	    = 1;

	public const int CP_BONUS_0061        	           	= 20061;
	public const int CP_BONUS_0061_NUM		       	    = 1;

	public const int CP_BONUS_0062        	           	= 20062;
	public const int CP_BONUS_0062_NUM		       	    = 1;

	public const int CP_BONUS_0063        	           	= 20063;
	public const int CP_BONUS_0063_NUM		       	    = 1;

	public const int CP_BONUS_0064        	           	= 20064;
	public const int CP_BONUS_0064_NUM		       	    = 2;

	public const int CP_BONUS_0065        	           	= 20065;
	public const int CP_BONUS_0065_NUM		       	    = 2;

	public const int CP_BONUS_0066        	           	= 20066;
	public const int CP_BONUS_0066_NUM		       	    = 2;

	public const int CP_BONUS_0067        	           	= 20067;
	public const int CP_BONUS_0067_NUM		       	    = 2;

	public const int CP_BONUS_0068        	           	= 20068;
	public const int CP_BONUS_0068_NUM		       	    = 2;

	public const int CP_BONUS_0069        	           	= 20069;
	public const int CP_BONUS_0069_NUM		       	    = 1;

	public const int CP_BONUS_0070        	           	= 20070;
	public const int CP_BONUS_0070_NUM		       	    = 2;

	public const int CP_BONUS_0071        	           	= 20071;
	public const int CP_BONUS_0071_NUM		       	    = 1;

	public const int CP_BONUS_0072        	           	= 20072;
	public const int CP_BONUS_0072_NUM		       	    = 1;

	public const int CP_BONUS_0073        	           	= 20073;
	public const int CP_BONUS_0073_NUM		       	    = 1;

	public const int CP_BONUS_0074        	           	= 20074;
	public const int CP_BONUS_0074_NUM		       	    = 1;

	public const int CP_BONUS_0075        	           	= 20075;
	public const int CP_BONUS_0075_NUM		       	    = 1;

	public const int CP_BONUS_0076        	           	= 20076;
	public const int CP_BONUS_0076_NUM		       	    = 1;

	public const int CP_BONUS_0077        	           	= 20077;
	public const int CP_BONUS_0077_NUM		       	    = 2;

	public const int CP_BONUS_0078        	           	= 20078;
	/// <summary>
	/// CP_BONUS_0078 to 0085 form an unbroken run of counts of 1.
	/// </summary>
	public const int CP_BONUS_0078_NUM		       	    = 1;

	public const int CP_BONUS_0079        	           	= 20079;
	public const int CP_BONUS_0079_NUM		       	    = 1;

	public const int CP_BONUS_0080        	           	= 20080;
	public const int CP_BONUS_0080_NUM		       	    = 1;

	public const int CP_BONUS_0081        	           	= 20081;
	public const int CP_BONUS_0081_NUM		       	    = 1;

	public const int CP_BONUS_0082        	           	= 20082;
	public const int CP_BONUS_0082_NUM		       	    = 1;

	public const int CP_BONUS_0083        	           	= 20083;
	public const int CP_BONUS_0083_NUM		       	    = 1;

	public const int CP_BONUS_0084        	           	= 20084;
	public const int CP_BONUS_0084_NUM		       	    = 1;

	public const int CP_BONUS_0085        	           	= 20085;
	public const int CP_BONUS_0085_NUM		       	    = 1;

	public const int CP_BONUS_0086        	           	= 20086;
	public const int CP_BONUS_0086_NUM		       	    = 2;

	public const int CP_BONUS_0087        	           	= 20087;
	public const int CP_BONUS_0087_NUM		       	    = 2;

	public const int CP_BONUS_0088        	           	= 20088;
	/// <summary>
	/// CP_BONUS_0088 pairs with 4, the highest count from 0077 to 0093. Every other entry in that
	/// range pairs with 1 or 2.
	/// </summary>
	public const int CP_BONUS_0088_NUM		       	    = 4;

	public const int CP_BONUS_0089        	           	= 20089;
	public const int CP_BONUS_0089_NUM		       	    = 2;

	public const int CP_BONUS_0090        	           	= 20090;
	public const int CP_BONUS_0090_NUM		       	    = 2;

	public const int CP_BONUS_0091        	           	= 20091;
	public const int CP_BONUS_0091_NUM		       	    = 2;

	public const int CP_BONUS_0092        	           	= 20092;
	public const int CP_BONUS_0092_NUM		       	    = 2;

	/// <summary>
	/// CP_BONUS_0093 at 20093 is the top of the 20000 band, and 20094 is the first value above it.
	/// </summary>
	public const int CP_BONUS_0093        	           	= 20093;
	public const int CP_BONUS_0093_NUM		       	    = 2;

	// プレミアム招待
	public const int PREMIUM_BONUS_0010        	       	= 91000;
	public const int PREMIUM_BONUS_0010_NUM		       	= 1;

	public const int PREMIUM_BONUS_0011        	       	= 91001;
	/// <summary>
	/// PREMIUM_BONUS_0011 and PREMIUM_BONUS_0020 pair with 2, while PREMIUM_BONUS_0010 pairs with
	/// 1.
	/// </summary>
	public const int PREMIUM_BONUS_0011_NUM		       	= 2;

	public const int PREMIUM_BONUS_0020        	       	= 92000;
	public const int PREMIUM_BONUS_0020_NUM		       	= 2;

	/// <summary>
	/// 92001 is the highest ID value in the class.
	/// </summary>
	public const int PREMIUM_BONUS_0021        	       	= 92001;
}

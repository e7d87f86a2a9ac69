/// <summary>
/// Declares integer result codes as const fields grouped by feature, with the leading digits of
/// each value marking its group: 10000 to 10202 for common and user errors, 30000 to 31000 for
/// quests, and 190000 to 190002 for feature bans. The class holds no state and no methods. Because
/// the members are const, C# copies their values into each referencing assembly, so a changed
/// number takes effect only after those assemblies are rebuilt. Every value in the class is
/// distinct, so one code stands for one case.
/// </summary>
public class ResCode
{
	/// <summary>1000x : 共通エラー</summary>

	/// <summary>不正なリクエスト</summary>
	public const int ILLEGAL_ARGUMENT						= 10000 ;

	
	/// <summary>1010x : ユーザ情報エラー</summary>

	/// <summary>CP不足</summary>
	public const int LESS_CP								= 10100 ;
	/// <summary>所持金不足</summary>
	public const int LESS_GOLD								= 10101 ;
	/// <summary>スタミナ不足</summary>
	public const int LESS_STAMINA							= 10102 ;
	/// <summary>ライセンス不足</summary>
	public const int LESS_LICENSE							= 10103 ;
	/// <summary>HP不足</summary>
	public const int LESS_FP								= 10104 ;
	/// <summary>アイテム不足</summary>
	public const int LESS_ITEM								= 10105 ;
	/// <summary>玉のトレイル不足</summary>
	public const int LESS_ORB_TRAIL							= 10106 ;
	/// <summary>アドベントキー不足</summary>
	public const int LESS_KEY_ADVENT						= 10107 ;

	
	/// <summary>スタミナ回復処理API回復量オーバー</summary>
	public const int FULL_STAMINA 							= 10150 ;
	/// <summary>ライセンス回復処理API回復量オーバー</summary>
	public const int FULL_LICENSE							= 10151 ;
	
	
	/// <summary>名前が不正な文字列を含んでいます</summary>
	public const int INVALID_USER_NAME						= 10200 ;
	/// <summary>コメントに不正な文字列を含んでいます</summary>
	public const int ERR_USER_INVALID_COMMENT				= 10201 ;
	/// <summary>名前の文字数が不正です</summary>
	public const int USER_NAME_LEN							= 10202 ;


	/// <summary>2000x : フレンドAPIエラー</summary>
	
	/// <summary>既にフレンド登録済みの相手に対してのリクエスト</summary>
	public const int FRIEND_ALREADY_REGISTED				= 20000 ;
	/// <summary>自分が自分に対してのリクエスト</summary>
	public const int FRIEND_REQUEST_SELF					= 20001 ;
	/// <summary>申請可能数を超過したリクエスト</summary>
	public const int FRIEND_OFFER_MAX_OVER					= 20002 ;
	/// <summary>フレンドリクエストが見つかりませんでした</summary>
	public const int FRIEND_REQUEST_NOT_FOUND				= 20003 ;
	/// <summary>フレンド登録可能数を超過したリクエスト</summary>
	public const int FRIEND_MAX_OVER						= 20004 ;
	/// <summary>申請された側の人のフレンド登録可能数が超過したリクエスト</summary>
	public const int FRIEND_TARGET_MAX_OVER					= 20005 ;
	/// <summary>フレンドが見つかりませんでした</summary>
	public const int FRIEND_NOT_FOUND						= 20006 ;
	/// <summary>自分を検索した時のリクエスト</summary>
	public const int FRIEND_SEARCH_SELF						= 20007 ;
	/// <summary>申請送信数が最大数に達している</summary>
	public const int FRIEND_OFFER_SEND_MAX_OVER				= 20008 ;

	/// <summary>検索コードが指定されていません</summary>
	public const int FRIEND_SEARCH_NOT_FOUND				= 20100 ;
	/// <summary>ハンターデータが見つかりませんでした</summary>	
	public const int FRIEND_SEARCH_DATA_NOT_FOUND			= 20101 ;
	/// <summary>同じコードを持つハンターが複数</summary>
	public const int FRIEND_SEARCH_FOUND_MULTI				= 20102 ;

	/// <summary>ニアフレンドに登録されていない</summary>	
	public const int NEAR_FRIEND_REQUST_NOT_REGISTED		= 20200 ;
	/// <summary>既に削除された</summary>
	public const int NEAR_FRIEND_REQUEST_ALREADY_REMOVED	= 20201 ;


	/// <summary>3000x : クエストAPIエラー</summary>
	
	/// <summary>ソロプレイ終了アラート</summary>
	public const int QUEST_LIMIT_SOLO						= 30000 ;
	/// <summary>マルチプレイ終了アラート</summary>
	public const int QUEST_LIMIT_MULTI						= 30001 ;
	/// <summary>完了した</summary>	
	public const int QUEST_FINISH							= 30002 ;
	/// <summary>ロック状態だった</summary>	
	public const int QUEST_LOCK								= 30003 ;
	/// <summary>解放された</summary>
	public const int QUEST_UNLOCK							= 30004 ;
	/// <summary>解放判定アイテム不足</summary>
	public const int QUEST_LESS_UNLOCK_ITEM					= 30005 ;
	/// <summary>エリアクエスト時にエリアクエスト進捗外で挑戦しようとした</summary>
	public const int QUEST_AREAQUEST_OUTSIDE				= 30006 ;
	/// <summary>マルチプレイ用ルーム情報がない</summary>
	public const int QUEST_URL_MULTI_NO_INFO				= 30007 ;
	/// <summary>マルチプレイ用ルーム情報が不正</summary>
	public const int QUEST_URL_MULTI_ILLEGAL				= 30008 ;
	/// <summary>ルームがない</summary>
	public const int QUEST_URL_MULTI_NO_ROOM				= 30009 ;
	/// <summary>他人のルーム</summary>
	public const int QUEST_URL_MULTI_NOT_MINE				= 30010 ;

	/// <summary>クエスト挑戦条件-武器ランク</summary>	
	public const int QUEST_QUALIFY_LV_OVER					= 30011 ;	// 武器レベル上限超過
	/// <summary>
	/// Each weapon qualification limit gets an over/less pair with consecutive values. Level uses
	/// 30011 for over and 30012 for less, and the same pattern repeats for power and rarity.
	/// </summary>
	public const int QUEST_QUALIFY_LV_LESS					= 30012 ;	// 武器レベル下限不足
	/// <summary>
	/// Power limits take the next pair, 30013 and 30014, after the level pair.
	/// </summary>
	public const int QUEST_QUALIFY_POWER_OVER				= 30013 ;	// 武器戦力上限超過
	/// <summary>
	/// Power below the minimum; it pairs with the over code just above.
	/// </summary>
	public const int QUEST_QUALIFY_POWER_LESS				= 30014 ;	// 武器戦力下限不足
	/// <summary>
	/// Rarity limits take the last pair, 30015 and 30016, which closes the weapon qualification
	/// block before the hunter conditions at 30017.
	/// </summary>
	public const int QUEST_QUALIFY_RARITY_OVER				= 30015 ;	// 武器レアリティ上限超過
	/// <summary>
	/// Rarity below the minimum; the next value, 30017, belongs to the hunter-condition codes.
	/// </summary>
	public const int QUEST_QUALIFY_RARITY_LESS				= 30016 ;	// 武器レアリティ下限不足
	
	/// <summary>クエスト挑戦条件-ハンター条件</summary>	
	public const int QUEST_QUALIFY_DEGREE_NOT_ENOUGH		= 30017 ;
	/// <summary>
	/// Falls under the hunter-condition heading above and is numbered right after the degree code.
	/// </summary>
	public const int QUEST_QUALIFY_GENUS_NOT_ENOUGH			= 30018 ;
	/// <summary>
	/// Last of the three hunter-condition codes, 30017 to 30019; the weapon-category code follows
	/// at 30020.
	/// </summary>
	public const int QUEST_QUALIFY_FAMILY_NOT_ENOUGH		= 30019 ;
	
	/// <summary>クエスト挑戦条件-武器カテゴリ(ネギ加味)</summary>	
	public const int QUEST_QUALIFY_WEAPON_NOT_ENOUGH		= 30020 ;
	
	/// <summary>クエスト挑戦条件-ハンターランク</summary>	
	public const int QUEST_QUALIFY_HUMTER_LESS				= 30021 ;
	/// <summary>
	/// Upper-bound partner of QUEST_QUALIFY_HUMTER_LESS. It reverses the over-then-less order of
	/// the weapon pairs: less is 30021 and over is 30022.
	/// </summary>
	public const int QUEST_QUALIFY_HUMTER_OVER				= 30022 ;
	
	/// <summary>コンティニューの上限を超えています</summary>
	public const int QUEST_CONTINUE_LIMIT_OVER				= 30023 ;
	/// <summary>クエストクリア処理の作成上限に達しているため、やり直して下さい</summary>
	public const int QUEST_RESULT_ALREADY_PROCESSED			= 30024 ;

	/// <summary>クエスト挑戦条件-ギルド所属条件</summary>	
	public const int QUEST_QUALIFY_GUILD_ONLY				= 30025 ;
	
	/// <summary>プレイ最大試行回数を超過しました</summary>	
	public const int QUEST_PLAY_LIMIT_OVER					= 30026 ;
	
	/// <summary>挑戦条件クエストがクリアされていません</summary>
	public const int QUEST_QUALIFY_QUEST_CLEAR				= 30027 ;

	/// <summary>クエスト挑戦条件-武器カテゴリ(ネギ無視)</summary>	
	public const int QUEST_QUALIFY_GEAR_CATEGORY_NOT_MATCH	= 30028 ;

	/// <summary>アドベントアイテムが不足しています</summary>
	public const int QUEST_ADVENT_LESS_COUNT				= 31000 ;

	/// <summary>4000x : ガチャAPIエラー</summary>
	public const int GACHA_NOT_OPEN							= 40000 ;
	/// <summary>
	/// Has no summary of its own and falls under the gacha heading that starts at 40000.
	/// </summary>
	public const int GACHA_DISABLE							= 40001 ;
	/// <summary>
	/// The gacha codes jump from 40001 to 40015, so no values between them are assigned in this
	/// class. Finish and not-begun sit at 40015 and 40016.
	/// </summary>
	public const int GACHA_FINISH							= 40015 ;
	/// <summary>
	/// Uses the same 15/16 endings as MEDAL_TRADE_FINISH and MEDAL_TRADE_NOT_BEGIN, so the two
	/// blocks line up 1000 apart.
	/// </summary>
	public const int GACHA_NOT_BEGIN						= 40016 ;
	/// <summary>販売限度数オーバー</summary>	
	public const int GACHA_LIMIT_COUNT_OVER					= 40017 ;

	/// <summary>4100x : メダル交換APIエラー</summary>
	public const int MEDAL_TRADE_NOT_OPEN					= 41000 ;
	/// <summary>
	/// Same ending as GACHA_FINISH, 41015 against 40015, which keeps the open/finish/not-begun
	/// triples parallel.
	/// </summary>
	public const int MEDAL_TRADE_FINISH						= 41015 ;
	/// <summary>
	/// Pairs with GACHA_NOT_BEGIN at 40016. The medal block has no counterpart to GACHA_DISABLE or
	/// GACHA_LIMIT_COUNT_OVER.
	/// </summary>
	public const int MEDAL_TRADE_NOT_BEGIN					= 41016 ;

	/// <summary>5000x : ショップ関連</summary>

	/// <summary>指定された商品が見つからない</summary>
	public const int SHOP_CATALOG_NOT_FOUND					= 50000 ;	
	/// <summary>指定された商品が販売期間などの問題で現在販売していない</summary>
	public const int SHOP_CATALOG_LIMIT_OVER				= 50001 ;	
	/// <summary>指定された商品の購入限度数を超えている</summary>
	public const int SHOP_CATALOG_BUY_LIMIT_OVER			= 50002 ;
	/// <summary>プレゼント箱に空きがない</summary>
	public const int SHOP_GEAR_BOX_LIMIT_OVER				= 50003 ;
	
	/// <summary>5020x : CP系API</summary>
	public const int CP_ERROR = 50201;
	/// <summary>CP追加(課金)</summary>
	public const int CP_ADD_BUY = 50202;
	/// <summary>CP追加(無料) 無料分即時受け取り有り</summary>
	public const int CP_ADD_FREE_IMM = 50203;
	/// <summary>CP追加(無料) 無料分即時受け取り無し</summary>
	public const int CP_ADD_FREE_REQ = 50204;
	/// <summary>CP追加(無料) CPショップ1日当たりの回収</summary>
	public const int CP_ADD_COVER_REQ = 50205;
	/// <summary>CP追加(無料) 広告で未獲得となっている分を回収</summary>
	public const int CP_ADD_EXEC = 50206;
	/// <summary>CP追加(無料) 1日/月の上限超過</summary>
	public const int CP_ADD_OVER_LIMIT = 50207;
	/// <summary>CP追加(無料) 年齢確認の為、0でなければ次は追加できない状態</summary>
	public const int CP_ADD_NEED_AGE					= 50208;
	/// <summary>CP追加(無料) 年齢が未入力又は不正な値</summary>
	public const int CP_ADD_ILLEGAL_AGE					= 50209;

	/// <summary>6000x : 狩場クエスト</summary>
	
	/// <summary>部屋が定員OVER</summary>
	public const int ACT_ROOM_FULL							= 60000 ;
	/// <summary>部屋が見つからない</summary>
	public const int ACT_ROOM_NOT_FOUND						= 60001 ;
	/// <summary>部屋出動確定済み</summary>
	public const int ACT_ROOM_SORTIE						= 60002 ;
	/// <summary>プレイ人数が規定値未満</summary>
	public const int ACT_LESS_PLAYER						= 60003 ;
	/// <summary>配信ディストリビュータがアクティブでない(未対応部屋抜き出しミスなど)</summary>
	public const int ACT_DISTRIBUTOR_INACTIVE				= 60004 ;
	/// <summary>暇つぶしマルチで、次バージョンの人と触れた場合</summary>
	public const int ACT_ROOM_VERSION_ERROR					= 60005 ;
	
	/// <summary>7000x : オプション設定API</summary>
	/// <summary>取得しようとした度数が未取得</summary>
	public const int OPTION_DEGREE_NOT_FOUND				= 70000 ;
	
	/// <summary>8000x : 装備変更API</summary>
	/// <summary>素材が足りない</summary>
	public const int LESS_MATERIAL 							= 80000 ;
	/// <summary>武器の覚醒度合が最大を超えている</summary>
	public const int GEAR_AWAKE_MAX_OVER 					= 80001 ;
	/// <summary>他の装備セットに登録されている武器が含まれていた</summary>
	public const int EQUIP_DUPE_GEAR 						= 80002 ;
	/// <summary>自分の所持していない武器が含まれていた</summary>
	public const int EQUIP_NOT_OWN_GEAR 					= 80003 ;
	/// <summary>お気に入り状態の武器が含まれていた</summary>
	public const int EQUIP_USE_FAVORITE 					= 80004 ;
	/// <summary>目覚め可能状態の武器が含まれていた</summary>
	public const int EQUIP_NEED_AWAKE 						= 80005 ;
	/// <summary>登録されていない武器装備を行おうとした</summary>
	public const int EQUIP_NOT_REGISTERD 					= 80006 ;
	/// <summary>武器のレベルが規定値未満</summary>
	public const int EQUIP_LESS_LEVEL 						= 80007 ;	       
	/// <summary>武器装備セットの名前の長さが不正</summary>
	public const int EQUIP_DECK_NAME_LEN 					= 80008 ;	       
	/// <summary>武器装備セットの名前が不正</summary>
	public const int EQUIP_INVALID_DECK_NAME 				= 80009 ;	       
	/// <summary>ハンターの名前が不正</summary>
	public const int BREED_INVALID_NAME 					= 80010 ;	       
	
	/// <summary>9000x : ミッション</summary>
	public const int MISSION_DAILY_TIME_OVER 				= 90000 ;	// 毎デイリーミッションをクリアしまくった時
	/// <summary>
	/// Mission codes count up by one from 90000 in the 9000x range named by the heading.
	/// </summary>
	public const int MISSION_NOT_ACHIEVEMENT 				= 90001 ;	// 達成率を満たしてない
	/// <summary>
	/// Distinct from MISSION_NOT_ACHIEVEMENT, so a repeat claim and an early claim yield different
	/// values.
	/// </summary>
	public const int MISSION_REWARD_ALREADY_RECEIVED 		= 90002 ;	// 受領済み
	/// <summary>
	/// Follows the two reward codes; the mission block ends at 90004 with the weapon-slot mismatch
	/// below.
	/// </summary>
	public const int MISSION_INVALID_PHASE					= 90003 ;	// 不正なPhase
	/// <summary>
	/// Last mission code. The next group in this class starts at 107000, so values from 90005
	/// upward are not assigned here.
	/// </summary>
	public const int MISSION_WEAPON_DISCORD 				= 90004 ;	// ミッションの不整合 ※武器枠
	
	/// <summary>アトム報酬</summary>
	
	/// <summary>アトムサーバーとの通信に失敗</summary>
	public const int ATOM_SERVER_CONNECTION_ERROR			= 107000;
	/// <summary>アトム側でパラメータ不正</summary>
	public const int ATOM_SERVER_PARAMETER_NG				= 107001;
   	
	/// <summary>ギフトが送信に失敗しました</summary>
	public const int ATOM_REWARD_INTERNAL_ERROR				= 107010;
	/// <summary>プレゼントボックスが一杯でプレゼントを送信できませんでした</summary>
	public const int ATOM_REWARD_GIFTBOX_FULL				= 107011;
	
	/// <summary>プレインストール報酬の二重受け取り</summary>
	public const int ATOM_REWARD_PREINST_DOUBLE				= 107020;
	/// <summary>プレインストール報酬がないユーザ</summary>
	public const int ATOM_REWARD_PREINST_NO_REWARD			= 107021;
	
	/// <summary>期間限定キャンペーン報酬の種類二重受け取り</summary>
	public const int ATOM_REWARD_CAMP_DOUBLE				= 107030;
	/// <summary>期間限定キャンペーン報酬がないユーザ</summary>
	public const int ATOM_REWARD_CAMP_NO_REWARD				= 107031;
	/// <summary>期間限定キャンペーン報酬最大値オーバー</summary>
	public const int ATOM_REWARD_CAMP_MAX_REACHED			= 107032;
	
	/// <summary>自分で自分を招待した時(他人から招待をもらっていた場合)</summary>
	public const int ATOM_REWARD_INVITE_MYSELF				= 107040;
	/// <summary>招待先でコードの登録をして、招待元でコードの登録をした時</summary>
	public const int ATOM_REWARD_INVITE_ALREADY_INVITED		= 107041;
	/// <summary>招待先で招待元のコードを登録した時に起こりうる</summary>
	public const int ATOM_REWARD_INVITE_EACH_OTHER			= 107042;
	/// <summary>招待元のコードがなかった時</summary>
	public const int ATOM_REWARD_INVITE_INVITER_NOT_EXIST	= 107043;

	/// <summary> 報酬受取に失敗 </summary>
	public const int PLAYBIT_REWARD_NOT_FOUND				= 108000;  

	/// <summary>錬金術エラー</summary>

	/// <summary>玉の作成に必要なレシピが足りない</summary>
	public const int ORB_LESS_RECIPE						= 110000 ;
	/// <summary>玉の作成、成長に用いるオーブが足りない</summary>
	public const int ORB_LESS_ORB							= 110001 ;
	/// <summary>他の玉が成長中</summary>
	public const int ORB_IS_BUSY							= 110002 ;
	/// <summary>玉が見つからない</summary>
	public const int ORB_NOT_FOUND							= 110003 ;
	/// <summary>他人の玉</summary>
	public const int ORB_NOT_MINE							= 110004 ;
	/// <summary>最大レベルに達しているので成長できない</summary>
	public const int ORB_ALREADY_LEVEL_MAX					= 110005 ;

	/// <summary>12000x : 錬金術API</summary>
	/// <summary>錬金術IDが不正</summary>
	public const int ALCHEMY_ILLEGAL_ID						= 120000 ;
	/// <summary>錬金術の交換回数の上限を超えている</summary>
	public const int ALCHEMY_EXCHANGE_LIMIT					= 120001 ;
	/// <summary>錬金術に渡された値が不正な値</summary>
	public const int ALCHEMY_DATA_ERROR						= 120002 ;
	/// <summary>存在しない武器</summary>
	public const int ALCHEMY_UNKNOWN_GEAR  					= 120003 ;
	/// <summary>他のユーザの武器</summary>
	public const int ALCHEMY_GEAR_NOT_MINE 					= 120004 ;
	/// <summary>錬金に使用する武器が足りない</summary>
	public const int ALCHEMY_LESS_MATERIAL 					= 120005 ;
	/// <summary>錬金に使用する武器の資格がない武器</summary>
	public const int ALCHEMY_GEAR_QUALIFY_ERROR 			= 120006 ;
	/// <summary>オーブが足りない</summary>
	public const int ALCHEMY_LESS_ORB 						= 120007 ;
	/// <summary>玉がない</summary>
	public const int ALCHEMY_DONT_HAVE_ORB 					= 120008 ;
	/// <summary>錬金してはいけない武器</summary>
	public const int ALCHEMY_ILLEGAL_GEAR					= 120009 ;
	/// <summary>魂が足りない</summary>
	public const int ALCHEMY_LESS_SOUL 						= 120010 ;
	/// <summary>魂を持っていない</summary>
	public const int ALCHEMY_DONT_HAVE_SOUL 				= 120011 ;
	/// <summary>オーブレシピが足りない</summary>
	public const int ALCHEMY_LESS_ORB_RECIPE				= 120012 ;
	/// <summary>レシピを持っていない</summary>
	public const int ALCHEMY_DONT_HAVE_RECIPE				= 120013 ;
	/// <summary>リセット可能回数が残っている</summary>
	public const int ALCHEMY_NOT_NEED_RESET					= 120014 ;
	
	/// <summary>ギルドAPI</summary>
	public const int GUILD_NAME_LEN							= 130000 ;
	/// <summary>
	/// The guild codes have no per-line comments. The name-length code at 130000 and this
	/// illegal-name code form a length/content pair.
	/// </summary>
	public const int GUILD_NAME_ILLEGAL						= 130001 ;
	/// <summary>
	/// Comment checks repeat the name pattern, with length at 130002 and content at 130003.
	/// </summary>
	public const int GUILD_COMMENT_LEN						= 130002 ;
	/// <summary>
	/// Content partner of GUILD_COMMENT_LEN, mirroring GUILD_NAME_ILLEGAL.
	/// </summary>
	public const int GUILD_COMMENT_ILLEGAL					= 130003 ;
	/// <summary>
	/// Membership pair: already a member at 130004, not a member at 130005.
	/// </summary>
	public const int GUILD_ALREADY_BELONGED					= 130004 ;
	public const int GUILD_NOT_BELONGED						= 130005 ;
	/// <summary>
	/// Permission failure, kept apart from the not-found code that follows at 130007.
	/// </summary>
	public const int GUILD_NO_PERMISSION					= 130006 ;
	public const int GUILD_NOT_FOUND						= 130007 ;
	/// <summary>
	/// Member-count limit of the guild itself, separate from the send and receive limits at 130026
	/// to 130029.
	/// </summary>
	public const int GUILD_MEMBER_FULL						= 130008 ;
	public const int GUILD_NOT_ACCEPT						= 130009 ;
	public const int GUILD_JOIN_REQUEST_CANCELED			= 130010 ;
	/// <summary>
	/// Log codes repeat the length/content pattern at 130011 and 130012, then add deleted and
	/// authority codes at 130013 and 130014.
	/// </summary>
	public const int GUILD_LOG_LEN							= 130011 ;
	public const int GUILD_LOG_ILLEGAL						= 130012 ;
	public const int GUILD_LOG_DELETED						= 130013 ;
	/// <summary>
	/// After this value the sequence skips 130015 to 130017; the next guild code is 130018.
	/// </summary>
	public const int GUILD_LOG_AUTHERITY					= 130014 ;
	/// <summary>
	/// First value after the skipped range. From here the codes rise by one up to 130033.
	/// </summary>
	public const int GUILD_SAME_GUILD						= 130018 ;
	public const int GUILD_ALREADY_RECRUTED					= 130019 ;
	public const int GUILD_SCOUTER_NOT_FOUND				= 130020 ;
	/// <summary>
	/// Each empty-value code comes just before a related check: the empty name at 130021 precedes
	/// the member set at 130022, and the empty ID at 130023 precedes the illegal ID at 130024.
	/// </summary>
	public const int GUILD_EMPTY_GUILD_NAME					= 130021 ;
	public const int GUILD_ILLEGAL_MEMBER_SET				= 130022 ;
	public const int GUILD_EMPTY_GUILD_ID					= 130023 ;
	public const int GUILD_ILLEGAL_GUILD_ID					= 130024 ;
	public const int GUILD_POSITION_ERROR					= 130025 ;
	/// <summary>
	/// Request limits come as send/receive pairs: join requests at 130026 and 130027, scouting at
	/// 130028 and 130029.
	/// </summary>
	public const int GUILD_JOIN_REQ_SEND_MAX_OVER			= 130026 ;
	public const int GUILD_JOIN_REQ_RECV_MAX_OVER			= 130027 ;
	/// <summary>
	/// The scout send/receive pair mirrors the join-request pair just above.
	/// </summary>
	public const int GUILD_SCOUT_SEND_MAX_OVER				= 130028 ;
	public const int GUILD_SCOUT_RECV_MAX_OVER				= 130029 ;
	/// <summary>
	/// Canceled scout, the counterpart of GUILD_JOIN_REQUEST_CANCELED at 130010.
	/// </summary>
	public const int GUILD_SCOUT_CANCELED					= 130030 ;
	public const int GUILD_BANISH_LEADER					= 130031 ;
	/// <summary>
	/// The guild block ends with two NG codes, join request at 130032 and scout at 130033, echoing
	/// the two canceled codes.
	/// </summary>
	public const int GUILD_JOIN_REQUEST_NG					= 130032 ;
	public const int GUILD_SCOUT_NG							= 130033 ;

	/// <summary>ランキングAPI</summary>
	public const int RANKING_INVALID_ID						= 140000 ;
	/// <summary>
	/// Second and last ranking code; the block holds only 140000 and 140001.
	/// </summary>
	public const int RANKING_REMOVED						= 140001 ;

	/// <summary>ブラックリストAPI</summary>
	public const int BLACK_REGIST_SELF						= 150000 ;
	/// <summary>
	/// The blacklist codes run in this order: self-registration at 150000, already registered, size
	/// limit, then not found at 150003.
	/// </summary>
	public const int BLACK_ALREADY_REGIST					= 150001 ;
	/// <summary>
	/// Limit on the number of blacklist entries, value 150002.
	/// </summary>
	public const int BLACK_NUM_MAX							= 150002 ;
	/// <summary>
	/// Last blacklist code, 150003.
	/// </summary>
	public const int BLACK_NOT_FOUND						= 150003 ;

	/// <summary>16000x : GvG</summary>
	public const int GvG_FORMATION_FINALIZED				= 160000 ;	/// 編成は最終登録済みだった
	/// <summary>
	/// These codes use the mixed-case GvG_ prefix, while PART_BAN_GVG below is upper case; the two
	/// spellings are separate names.
	/// </summary>
	public const int GvG_NOT_OPEN							= 160001 ;	/// GvGクエストは開催期間外だった
	public const int GvG_FORMATION_SAME_POSITION			= 160002 ;	/// 編成を更新しようとしたが、同じ配置だった
	public const int GvG_NOT_GUARD							= 160003 ;	/// チャレンジ要請したが、既にチャレンジ可を抜けていた
	public const int GvG_QUEST_CLOSED						= 160004 ;	/// チャレンジ要請したが、COREクエストストがクローズされた
	public const int GvG_NOT_JOIN_GUILD						= 160005 ;	/// ギルドの開催前に参加登録しようとしたが、時間超過で出来なかった
	public const int GvG_UNKNOWN_GUILD						= 160006 ;	/// ギルドの開催前に登録しようとしたギルドがなかった
	/// <summary>
	/// The two main-breed codes, 160007 and 160010, are not adjacent; monster-related checks are
	/// spread through the block.
	/// </summary>
	public const int GvG_UNKNOWN_MAIN_BREED_NOT_EXIST		= 160007 ;	/// 主属性モンスターを指定したが、GvG以外で該当がなかった(ギルドマスターは持っているはず)
	public const int GvG_ONCE_CORE_CRUSH					= 160008 ;	/// COREクエストの1試行中に二度COREを壊した場合
	public const int GvG_CHALLENGE_POINT_NOT_ENOUGHT		= 160009 ;	/// ゲートチャレンジ要請時に挑戦ポイントが足りなかった場合
	public const int GvG_UNKNOWN_MAIN_BREED_MONSTER			= 160010 ;	/// GvG関連のクエストで所持していない(ギルドマスターは持っているはず)
	/// <summary>
	/// The ANABLE_ codes at 160011 to 160014, 160017 and 160019 cover refused guild actions. Create
	/// and rename sit apart from the first four.
	/// </summary>
	public const int GvG_GUILD_ANABLE_JOIN					= 160011 ;	/// ギルドの主要属性モンスターが1つくらいが届かない
	public const int GvG_GUILD_ANABLE_SECESSION				= 160012 ;	/// ギルド脱退不許可のもの（ギルドマスター、敵対ギルド中のギルド員）が、脱退を試みた
	public const int GvG_GUILD_ANABLE_DISSOLVE				= 160013 ;	/// ギルド解散不許可（ギルドマスター以外）
	public const int GvG_GUILD_ANABLE_POSITION_CHANGE		= 160014 ;	/// ギルドメンバーの役職変更不許可（ギルドマスター以外）
	/// <summary>
	/// Formation permission code, separate from GvG_FORMATION_FINALIZED and
	/// GvG_FORMATION_SAME_POSITION at the top of the block.
	/// </summary>
	public const int GvG_FORMARION_NO_PERMISSION			= 160015 ;	/// 他ギルドや敵対未ギルドメンバーが編成を試みた
	public const int GvG_QUEST_END_TO_TITLE					= 160016 ;	/// 要請後チャレンジ外からの阻止要請で、クエスト終了してタイトルへ戻された
	public const int GvG_GUILD_ANABLE_CREATE				= 160017 ;	/// ギルド作成不許可（ギルドマスター）
	public const int GvG_MAIN_MONSTER_CHANGED				= 160018 ;	/// ギルドメンバー所属時から主属性モンスターが変更している
	/// <summary>
	/// Highest GvG value, 160019; the ORBLVUP_ block starts at 170000.
	/// </summary>
	public const int GvG_GUILD_ANABLE_RENAME				= 160019 ;	/// ギルド名変更不許可（ギルドマスター）

	/// <summary>
	/// This block has no heading of its own; its 17000x values all carry the ORBLVUP_ prefix.
	/// </summary>
	public const int ORBLVUP_CAN_NOT_DOUBLE_UP				= 170000 ;	/// 二倍レベルアップ不可
	public const int ORBLVUP_ILLEGAL_SLOT_NO				= 170001 ;	/// 不正なスロット指定
	public const int ORBLVUP_SLOT_CAN_NOT_LEVEL_UP			= 170002 ;	/// 指定のスロットはレベルアップ不可
	/// <summary>
	/// This max-level value, 170003, is separate from ORB_ALREADY_LEVEL_MAX at 110005, so the two
	/// checks report different codes.
	/// </summary>
	public const int ORBLVUP_SLOT_IS_MAX_LEVEL				= 170003 ;	/// 最大レベルなのでこれ以上レベルアップ不可能
	public const int ORBLVUP_MATERIAL_GEAR_EMPTY			= 170004 ;	/// レベルアップ必要数分の装備がスロットにない
	/// <summary>
	/// The empty and too-many material cases get neighbouring values, 170004 and 170005.
	/// </summary>
	public const int ORBLVUP_MATERIAL_TOO_MANY_GEAR			= 170005 ;	/// 指定以上の素材武装を渡してきた

	/// PVP
	public const int PVP_FORMATION_ILLEGAL_POSITION			= 180000 ;	/// 指定された編成箇所が不正だった
	/// <summary>
	/// PVP codes count from 180000; the schedule change is the second of three.
	/// </summary>
	public const int PVP_SCHEDULE_CHANGE					= 180001 ;	/// スケジュール定数が変更した
	/// <summary>
	/// Last PVP code, 180002.
	/// </summary>
	public const int PVP_RECORD_NOT_EXIST					= 180002 ;	/// 戦績情報がない

	/// PART/ 機能制限
	public const int PART_BAN_PVP							= 190000 ;	/// PVPは機能制限中
	/// <summary>
	/// Each PART_BAN_ value maps one area to one code: 190000 for PVP, 190001 for GVG, 190002 for
	/// ranking.
	/// </summary>
	public const int PART_BAN_GVG							= 190001 ;	/// GVGは機能制限中
	/// <summary>
	/// The ranking ban is separate from RANKING_INVALID_ID and RANKING_REMOVED in the 14000x range.
	/// </summary>
	public const int PART_BAN_RANKING						= 190002 ;	/// ランキング機能は機能制限中
}

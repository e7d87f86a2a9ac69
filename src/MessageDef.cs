/// <summary>
/// Integer message IDs, grouped by number range: hundreds for login, comment, mission and common
/// formats, 1000s for present reasons, and 10000 and above for dialog, gacha, trade, quest, URL,
/// option, push and bonus code texts. The groups are listed mostly in ascending order, except
/// SGN_COMMON_CAMPAIGN_GET at 500, which is placed first. Every ID shares one int space, so a new
/// ID has to stay unique across all groups.
/// </summary>
public class MessageDef {

	public	const	int	SGN_COMMON_CAMPAIGN_GET							= 500;

	/// <summary>
	/// RARITY_n has the value n for n from 1 to 7, below every other group here, so these IDs
	/// overlap no other constant in this class.
	/// </summary>
	public	const	int	RARITY_1									=	1;
	public	const	int	RARITY_2									=	2;
	public	const	int	RARITY_3									=	3;
	public	const	int	RARITY_4									=	4;
	public	const	int	RARITY_5									=	5;
	public	const	int	RARITY_6									=	6;
	public	const	int	RARITY_7									=	7;

	public	const	int	LASTLOGIN_FORMAT_DAYS							= 100;
	public	const	int	LASTLOGIN_FORMAT_HOURS							= 101;
	public	const	int	LASTLOGIN_FORMAT_MINUTES						= 102;

	public	const	int	COMMENT_DEFAULT									= 200;
	public	const	int	COMMENT_BATTLE_DEFAULT							= 201;

	public	const	int	MISSION_LIMIT_FORMAT							= 300;
	public	const	int	MISSION_LIMIT_END_FORMAT						= 301;

	public	const	int	GAME_COMMON_DATE								= 400;
	public	const	int	GAME_COMMON_DATETIME							= 401;
	public	const	int	GAME_COMMON_KARA								= 402;
	public	const	int	GAME_COMMON_DAY									= 403;
	public	const	int	GAME_COMMON_HOUR								= 404;
	public	const	int	GAME_COMMON_MINUTE								= 405;

	/// <summary>
	/// Present IDs run 1000 to 1025 with no gaps; PRESENT_OTHER at 1025 is the last of them.
	/// </summary>
	public	const	int	PRESENT_CARD_OVER								= 1000;
	public	const	int	PRESENT_HUNTER_RANK_UP							= 1001;
	public	const	int	PRESENT_COMPE_ORDER								= 1002;
	public	const	int	PRESENT_COMPE_EVENT_POINT						= 1003;
	public	const	int	PRESENT_COMPE_EVENT_DAILY_RANK					= 1004;
	public	const	int	PRESENT_COMPE_EVENT_TOTAL_RANK					= 1005;
	public	const	int	PRESENT_FIRST_FACE_BONUS						= 1006;
	public	const	int	PRESENT_DAILY_MISSION							= 1007;
	public	const	int	PRESENT_LOGIN_BONUS								= 1008;
	public	const	int	PRESENT_LOGIN_BONUS_TOTAL						= 1009;
	public	const	int	PRESENT_MONSTER_REWARD							= 1010;
	public	const	int	PRESENT_CAMPAIGN_NORMAL_REWARD					= 1011;
	public	const	int	PRESENT_CAMPAIGN_PREPARE_REWARD					= 1012;
	public	const	int	PRESENT_CAMPAIGN_INVITE_REWARD					= 1013;
	public	const	int	PRESENT_CAMPAIGN_INVITED_REWARD					= 1014;
	public	const	int	PRESENT_MISSION									= 1015;
	public	const	int	PRESENT_NOAH_OFFER_REWARD						= 1016;
	public	const	int	PRESENT_CARD_OVER_QUEST							= 1017;
	public	const	int	PRESENT_CARD_OVER_GACHA							= 1018;
	public	const	int	PRESENT_CAMPAIGN_PREPARE_GACHA					= 1019;
	public	const	int	PRESENT_LOGIN_BONUS_COMEBACK					= 1020;
	public	const	int	PRESENT_DEGREE									= 1021;
	public	const	int	PRESENT_GACHA_BONUS								= 1022;
	public	const	int	PRESENT_PREMIUM_DAILY_BONUS						= 1023;
	public	const	int	PRESENT_ALCHEMY									= 1024;
	public	const	int	PRESENT_OTHER									= 1025;

	public	const	int	DIALOG_TEXT_GACHA_BONUS							= 10000;
	public	const	int	DIALOG_TEXT_PRESENT_ALTER_ITEM 					= 10001;

	public	const	int	GACHA_BONUS_MSG_FORMAT							= 15000;
	public	const	int	GACHA_RESTRICT_MSG_FORMAT						= 15001;
	public	const	int	GACHA_LIMIT_MSG_FORMAT							= 15002;

	public	const	int	MEDAL_TRADE_LIMIT_FORMAT						= 16000;

	public	const	int	GEAR_COMPOSITION_GREAT_SUCCESS_FORMAT			= 17000;

	public	const	int	MONSTER_REWARD_FORMAT							= 18000;

	/// <summary>
	/// The 19000 range holds quest texts at 19000 to 19004, URL_MULTI_MESSAGE at 19010 and 19011,
	/// and URL_MULTI_QUEST_CLASS at 19100 to 19104, where CLASSn is 19099 + n.
	/// </summary>
	public	const	int	QUEST_EVENT_CATCH_FORMAT						= 19000;
	public	const	int	QUEST_EVENT_NO_AREA_EVENT						= 19001;
	public	const	int	QUEST_EVENT_NEXT_UNLOCK_TIME_FORMAT				= 19002;
	public	const	int	QUEST_HELPER_LISTUP_TIME_UNLIMITED				= 19003;
	public	const	int	QUEST_HELPER_LISTUP_TIME_DUMMY					= 19004;

	public	const	int	URL_MULTI_MESSAGE_1								= 19010;
	public	const	int	URL_MULTI_MESSAGE_2								= 19011;

	public	const	int	URL_MULTI_QUEST_CLASS1							= 19100;
	public	const	int	URL_MULTI_QUEST_CLASS2							= 19101;
	public	const	int	URL_MULTI_QUEST_CLASS3							= 19102;
	public	const	int	URL_MULTI_QUEST_CLASS4							= 19103;
	public	const	int	URL_MULTI_QUEST_CLASS5							= 19104;

	/// <summary>
	/// Option names, option descriptions and push texts use parallel offsets. For the same suffix,
	/// the description is the name plus 100 and the push text is the name plus 1000; for example,
	/// FRIEND_REQUEST is 40002, 40102 and 41002.
	/// </summary>
	public	const	int	OPTION_NAME_PUSH_AP_FULL_RECOVER				= 40000;
	public	const	int	OPTION_NAME_PUSH_BP_FULL_RECOVER				= 40001;
	public	const	int	OPTION_NAME_PUSH_FRIEND_REQUEST					= 40002;

	public	const	int	OPTION_DESC_PUSH_AP_FULL_RECOVER				= 40100;
	public	const	int	OPTION_DESC_PUSH_BP_FULL_RECOVER				= 40101;
	public	const	int	OPTION_DESC_PUSH_FRIEND_REQUEST					= 40102;

	public	const	int	PUSH_AP_FULL_RECOVER							= 41000;
	public	const	int	PUSH_BP_FULL_RECOVER							= 41001;
	public	const	int	PUSH_FRIEND_REQUEST								= 41002;
	/// <summary>
	/// PUSH_COMBACK_3 and PUSH_COMBACK_7 have no OPTION_NAME or OPTION_DESC partner in this class.
	/// </summary>
	public	const	int	PUSH_COMBACK_3									= 41003;
	public	const	int	PUSH_COMBACK_7									= 41004;

	/// <summary>
	/// Bonus code messages run 45000 to 45007 without gaps, but the RECEIVE_NOT_* results are not
	/// contiguous: NOT_YET sits at 45007, after CHECK and RECEIVE.
	/// </summary>
	public	const	int	BONUS_CODE_RECEIVE_NOT_CODE						= 45000;
	public	const	int	BONUS_CODE_RECEIVE_NOT_EXPIRATION				= 45001;
	public	const	int	BONUS_CODE_RECEIVE_NOT_USED						= 45002;
	public	const	int	BONUS_CODE_RECEIVE_NOT_MAXIMUM					= 45003;
	public	const	int	BONUS_CODE_RECEIVE_NOT_RECEIVED					= 45004;
	public	const	int	BONUS_CODE_CHECK								= 45005;
	public	const	int	BONUS_CODE_RECEIVE								= 45006;
	public	const	int	BONUS_CODE_RECEIVE_NOT_YET						= 45007;
}

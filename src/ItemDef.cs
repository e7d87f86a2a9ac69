// アイテム共通定義
public class ItemDef{
	/// <summary>
	/// IDs are grouped by their leading digits, and every value fits a 32-bit int; the largest is
	/// FACE_15 at 910000015.
	/// </summary>
	public	const	int	GOLD						= 10000001;
	public	const	int	GEAR_RAINBOW				= 10000002;
	public	const	int	HUNTER_MEDAL				= 10000003;
	public	const	int	GEAR_SILVER					= 10000004;
	public	const	int	COMPETITION_ITEM			= 10000005;// コンペで使用するアイテム(コンペはBagのscore)

	/// <summary>
	/// The 2000xxxx numbers are shared by three lists below (support items, keys and
	/// GACHA_PREMIUM), which are not in numeric order across one another. 20000003 to 20000005,
	/// 20000007, 20000009 and 20000010 belong to the later blocks, so a new ID in this range must
	/// be checked against all three to avoid reusing a number.
	/// </summary>
	public	const	int	POT_STAMINA					= 20000001;
	public	const	int	POT_POWER					= 20000002;
	public	const	int	ORB_DETACH					= 20000006;
	public	const	int	ALCHEMY_RESET				= 20000008;
	public	const	int	SUPPORT_ITEM_1				= 20000011;
	public	const	int	SUPPORT_ITEM_2				= 20000012;
	public	const	int	SUPPORT_ITEM_3				= 20000013;
	public	const	int	SUPPORT_ITEM_4				= 20000014;
	public	const	int	SUPPORT_ITEM_5				= 20000015;
	public	const	int	SUPPORT_ITEM_6				= 20000016;
	public	const	int	SUPPORT_ITEM_7				= 20000017;
	public	const	int	SUPPORT_ITEM_8				= 20000018;
	public	const	int	SUPPORT_ITEM_9				= 20000019;
	public	const	int	SUPPORT_ITEM_10				= 20000020;
	public	const	int	SUPPORT_ITEM_11				= 20000021;
	public	const	int	SUPPORT_ITEM_12				= 20000022;
	public	const	int	ZITAN_AWAKE					= 20000023;
	public	const	int	ZITAN_ORB_CREATE			= 20000024;
	public	const	int	ZITAN_ORB_POWERUP			= 20000025;
	/// <summary>
	/// The sequence jumps from 20000025 to 20000028 and from 20000030 to 20000035; no constant here
	/// uses 20000026, 20000027 or 20000031 to 20000034.
	/// </summary>
	public	const	int	SUPPORT_ITEM_TM_MAP			= 20000028;
	public	const	int	SUPPORT_ITEM_WD_COOKIE		= 20000029;
	public	const	int	SUPPORT_ITEM_WD_MARSH		= 20000030;
	public	const	int	SUPPORT_ITEM_OI_MAP			= 20000035;

	/// <summary>
	/// Key IDs fill the holes left in the support list above: 20000004, 20000005, 20000007,
	/// 20000009 and 20000010.
	/// </summary>
	public	const	int	KEY_GOLD					= 20000004;
	public	const	int	KEY_PLATINUM				= 20000005;
	public	const	int	KEY_ADVENT					= 20000007;
	public	const	int	KEY_WEEK					= 20000009;
	public	const	int	KEY_INVASION				= 20000010;

	/// <summary>
	/// GACHA_PREMIUM takes 20000003, numerically between POT_POWER and KEY_GOLD.
	/// </summary>
	public	const	int	GACHA_PREMIUM				= 20000003;

	/// <summary>
	/// Materials 70000001 to 70000020 come in five groups of four, so ID = 70000000 + 4 × group +
	/// position, counting groups from 0. For example, GENBU is group 3, and its position 4 entry
	/// DABI gives 70000016.
	/// </summary>
	public	const	int	ALCHEMY_MATERIAL_SEIRYU_TUME			= 70000001;
	public	const	int	ALCHEMY_MATERIAL_SEIRYU_KIBA			= 70000002;
	public	const	int	ALCHEMY_MATERIAL_SEIRYU_KAWA			= 70000003;
	public	const	int	ALCHEMY_MATERIAL_SEIRYU_GEKIRIN			= 70000004;
	public	const	int	ALCHEMY_MATERIAL_SUZAKU_TUME			= 70000005;
	public	const	int	ALCHEMY_MATERIAL_SUZAKU_KIBA			= 70000006;
	public	const	int	ALCHEMY_MATERIAL_SUZAKU_KAWA			= 70000007;
	public	const	int	ALCHEMY_MATERIAL_SUZAKU_KOUEN			= 70000008;
	public	const	int	ALCHEMY_MATERIAL_BYAKKO_TUME			= 70000009;
	public	const	int	ALCHEMY_MATERIAL_BYAKKO_KIBA			= 70000010;
	public	const	int	ALCHEMY_MATERIAL_BYAKKO_KAWA			= 70000011;
	public	const	int	ALCHEMY_MATERIAL_BYAKKO_KOSYU			= 70000012;
	public	const	int	ALCHEMY_MATERIAL_GENBU_TUME				= 70000013;
	public	const	int	ALCHEMY_MATERIAL_GENBU_KIBA				= 70000014;
	public	const	int	ALCHEMY_MATERIAL_GENBU_KAWA				= 70000015;
	public	const	int	ALCHEMY_MATERIAL_GENBU_DABI				= 70000016;
	public	const	int	ALCHEMY_MATERIAL_KORYU_TUME				= 70000017;
	public	const	int	ALCHEMY_MATERIAL_KORYU_KIBA				= 70000018;
	public	const	int	ALCHEMY_MATERIAL_KORYU_KAWA				= 70000019;
	public	const	int	ALCHEMY_MATERIAL_KORYU_YOKUKYOKU		= 70000020;
	/// <summary>
	/// This block runs GEAR, RECIPE and SOUL in the same RANDOM, SAN, YON, GO order, so each name
	/// sits four above its counterpart in the previous group. For example, GEAR_YON 71000003 plus 4
	/// is RECIPE_YON 71000007, and plus 8 is SOUL_YON 71000011.
	/// </summary>
	public	const	int	ALCHEMY_MATERIAL_GEAR_RANDOM			= 71000001;
	public	const	int	ALCHEMY_MATERIAL_GEAR_SAN				= 71000002;
	public	const	int	ALCHEMY_MATERIAL_GEAR_YON				= 71000003;
	public	const	int	ALCHEMY_MATERIAL_GEAR_GO				= 71000004;
	public	const	int	ALCHEMY_MATERIAL_RECIPE_RANDOM			= 71000005;
	public	const	int	ALCHEMY_MATERIAL_RECIPE_SAN				= 71000006;
	public	const	int	ALCHEMY_MATERIAL_RECIPE_YON				= 71000007;
	public	const	int	ALCHEMY_MATERIAL_RECIPE_GO				= 71000008;
	public	const	int	ALCHEMY_MATERIAL_SOUL_RANDOM			= 71000009;
	public	const	int	ALCHEMY_MATERIAL_SOUL_SAN				= 71000010;
	public	const	int	ALCHEMY_MATERIAL_SOUL_YON				= 71000011;
	public	const	int	ALCHEMY_MATERIAL_SOUL_GO				= 71000012;
	public	const	int	ALCHEMY_MATERIAL_COMEBACK				= 71000013;
	public	const	int	ALCHEMY_MATERIAL_KAKERA					= 71000014;
	public	const	int	ALCHEMY_MATERIAL_EVENT_HAKU				= 71000015;
	public	const	int	ALCHEMY_MATERIAL_EVENT_MIRA				= 71000016;

	/// <summary>
	/// Event materials are numbered 72000001 to 72000020 in order, then jump to 72000040 and
	/// 72000041, and close with 72000038, so the last three are not ascending.
	/// </summary>
	public	const	int	ALCHEMY_MATERIAL_EVENT_R				= 72000001;
	public	const	int	ALCHEMY_MATERIAL_EVENT_K				= 72000002;
	public	const	int	ALCHEMY_MATERIAL_EVENT_M				= 72000003;
	public	const	int	ALCHEMY_MATERIAL_EVENT_F				= 72000004;
	public	const	int	ALCHEMY_MATERIAL_EVENT_O				= 72000005;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VD_CH			= 72000006;
	public	const	int	ALCHEMY_MATERIAL_EVENT_OMI				= 72000007;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VD_SU			= 72000008;
	public	const	int	ALCHEMY_MATERIAL_EVENT_MAM				= 72000009;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VD_WH			= 72000010;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VD_CA			= 72000011;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VD_MI			= 72000012;
	public	const	int	ALCHEMY_MATERIAL_EVENT_TM_KIN			= 72000013;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VOTE1_KEN		= 72000014;
	public	const	int	ALCHEMY_MATERIAL_EVENT_WD_CALA			= 72000015;
	public	const	int	ALCHEMY_MATERIAL_EVENT_WD_MERI			= 72000016;
	public	const	int	ALCHEMY_MATERIAL_EVENT_WD_RECI			= 72000017;
	public	const	int	ALCHEMY_MATERIAL_EVENT_HARUSEAL			= 72000018;
	public	const	int	ALCHEMY_MATERIAL_EVENT_RB				= 72000019;
	public	const	int	ALCHEMY_MATERIAL_EVENT_VN				= 72000020;
	public	const	int	ALCHEMY_MATERIAL_EVENT_MIL				= 72000040;
	public	const	int	ALCHEMY_MATERIAL_EVENT_FTA				= 72000041;
	public	const	int	ALCHEMY_MATERIAL_EVENT_OI_ZAI			= 72000038;

	/// <summary>
	/// Item group IDs use their own 74000001 block, separate from every material range above.
	/// </summary>
	public	const	int	ITEM_GROUP_NORMAL							= 74000001;
	public	const	int	ITEM_GROUP_SPECIAL						= 74000002;

	// マイページ変更用(手配書アイコン)
	public	const	int	FACE_11						= 910000011;
	/// <summary>
	/// Each FACE ID ends in the same number as its name; for example, FACE_13 is 910000013.
	/// </summary>
	public	const	int	FACE_12						= 910000012;
	public	const	int	FACE_13						= 910000013;
	public	const	int	FACE_14						= 910000014;
	public	const	int	FACE_15						= 910000015;


}

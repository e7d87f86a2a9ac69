/*
 * Names where a banner can lead to; each member takes its number from the matching GameDef
 * constant, so a banner's jump value can be cast straight to this enum. Member names follow their
 * own scheme, e.g. EventShop takes BANNER_JUMP_NOAH.
 */
namespace Simulation
{
	/// <summary>
	/// バナーの遷移先（SimJsonBannerData.jump）。番号は GameDef.BANNER_JUMP_* のもの
	/// </summary>
	public enum SimBannerJumpType
	{
		Url = GameDef.BANNER_JUMP_WEBVIEW_WINDOW,
		UrlWindow = GameDef.BANNER_JUMP_WEBVIEW_DIALOG,
		Gacha = GameDef.BANNER_JUMP_GACHA,
		event_quest_event = GameDef.BANNER_JUMP_EVENT_QUEST,
		Shop = GameDef.BANNER_JUMP_SHOP,
		GachaMedalShop = GameDef.BANNER_JUMP_MEDAL_EXCHANGE,
		ExternalUrl = GameDef.BANNER_JUMP_BROWSER,
		EventShop = GameDef.BANNER_JUMP_NOAH,
		Advent = GameDef.BANNER_JUMP_ADVENT_QUEST,
		CreateGear = GameDef.BANNER_JUMP_ALCHEMY_ADVENT_GEAR,
		EvolveGear = GameDef.BANNER_JUMP_ALCHEMY_GEAR,
		CreateEvolveOrb = GameDef.BANNER_JUMP_ALCHEMY_OTHER,
		ChangeGear = GameDef.BANNER_JUMP_ALCHEMY_EVENT,
		event_quest_battle = GameDef.BANNER_JUMP_EVENT_QUEST_ROTATION,
		event_quest_high = GameDef.BANNER_JUMP_EVENT_QUEST_FROG,
		PremiumShop = GameDef.BANNER_JUMP_SHOP_PREMIUM,
		PackShop = GameDef.BANNER_JUMP_LAUNCH_BROWSER,
		GvgWindow = GameDef.BANNER_JUMP_GVG,
		event_quest_tower = GameDef.BANNER_JUMP_TOWER_QUEST,
		PvpWindow = GameDef.BANNER_JUMP_PVP,
		ContestWindow = GameDef.BANNER_JUMP_CONTEST,
		/// <summary>
		/// チケットのショップ（GameDef に番号がないので続きの番号）
		/// </summary>
		Ticket = GameDef.BANNER_JUMP_CONTEST + 1,
	}
}

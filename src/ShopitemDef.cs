/// <summary>
/// Shop item codes as integer constants. Small values from 10 to 30 cover immediate actions, and
/// thousands-grouped codes largely mirror ShopitemCatalogDef.
/// </summary>
public class ShopitemDef
{
	public const int STAMINA_RECOVER_IMMEDIATE			= 10;		// スタミナ即時回復
	public const int POWER_RECOVER_IMMEDIATE			= 20;		// HP即時回復
	public const int BATTLE_CONTINUE					= 30;		// コンティニュー30期からの鬼
	
    public const int CARD_CAPACITY_UP                   = 1000;     // カード所持枠拡張
    public const int RECOVER_STAMINA                    = 2000;     // スタミナ回復
    public const int RECOVER_POWER                      = 3000;     // HP回復
    /// <summary>
    /// Prize packs take 4000 and 4001, a range ShopitemCatalogDef does not declare.
    /// </summary>
    public const int PRIZE_PACK_1                       = 4000;     // プライズパック１
   	public const int PRIZE_PACK_2                       = 4001;     // プライズパック２
	/// <summary>
	/// ORB_TORERU is 6006 here, one past RENKIN_RISETTO, while ShopitemCatalogDef uses 5000 for the
	/// same name.
	/// </summary>
	public const int ORB_TORERU							= 6006;		// レアオーブを作る為の玉のトレイル

	public const int SOURU_FUERU						= 6000;		// 装備を出す為のチケット
	public const int KEIKEN_FUERU						= 6001;		// 装備を出す為の経験かけら
	public const int MANE_FUERU							= 6002;		// 装備を出す為の真似たけら
	public const int TOBATU_KAGI						= 6004;		// の鍵
	public const int YOBI_KAGI							= 6003;		// の鍵
	public const int RENKIN_RISETTO   					= 6005;		// 錬金リセット玉
}

/// <summary>
/// Shop catalog item codes as integer constants, grouped in thousands, with the 6000 group numbered
/// one by one.
/// </summary>
public class ShopitemCatalogDef
{
	
	public const int CARD_CAPACITY_UP                    = 1000;    // カード所持枠拡張
	public const int RECOVER_STAMINA                     = 2000;    // スタミナ回復
	public const int RECOVER_POWER                       = 3000;    // HP回復
	/// <summary>
	/// ShopitemDef declares ORB_TORERU as 6006, not 5000; every other name the two classes share
	/// has the same value.
	/// </summary>
	public const int ORB_TORERU						     = 5000;    // レアオーブを作る為の玉のトレイル
	
	public const int SOURU_FUERU					     = 6000;    // 装備を出す為のチケット
	public const int KEIKEN_FUERU					     = 6001;    // 装備を出す為の経験かけら
	public const int MANE_FUERU						     = 6002;    // 装備を出す為の真似たけら
	public const int TOBATU_KAGI						 = 6004;    // の鍵
	public const int YOBI_KAGI							 = 6003;    // の鍵
	public const int RENKIN_RISETTO     				 = 6005;    // 錬金リセット玉
}

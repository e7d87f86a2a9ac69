/*
 * Holds one gacha entry as plain public fields; SimJsonGachaDataSerializer reads and writes each
 * field under a JSON key of the same name. Every field starts at a default of 0, false, an empty
 * string or an empty array. A key missing from the input leaves that default in place. The
 * serializer walks the array fields with foreach, so they must not be null; the empty-array
 * defaults keep that true for a new instance.
 */
namespace Simulation {
	public class SimJsonGachaData {
		public int                         gachaId         = 0;      //ガチャＩＤ
		public int                         gachaType       = 0;      //ガチャ種類
		public int                         bannerId        = 0;      //バナーId
		/// <summary>
		/// Filled element by element from a JSON array of objects. A repeated key replaces the
		/// whole array rather than appending to it.
		/// </summary>
		public SimJsonGachaBannerData[]    bannerData      = new SimJsonGachaBannerData[0];
		public int                         isNew           = 0;      //NEW表示 1:NEW
		public string                      limit           = string.Empty; //期間限定時刻
		public bool                        isSingle        = false;  //単発有効
		public int                         singleItemId    = 0;      //単発ガチャチケットＩＤ
		public int                         singleItemNum   = 0;      //単発ガチャチケット消費数
		public bool                        isMulti         = false;  //複数回ガチャ有効
		public bool                        paidOnly        = false;  //ジェムのみ
		public int                         multiItemId     = 0;      //複数回ガチャチケットＩＤ
		public int                         multiItemNum    = 0;      //複数回ガチャチケット消費数
		public int                         multiNum        = 0;      //複数回ガチャ計数
		public bool                        multiStar       = false;  //星５確定可する？false の場合は☆4確定
		public SimJsonGachaFeatureData[]   feature         = new SimJsonGachaFeatureData[0]; //ガチャUIデータ
		public bool						   isRateUp = false;	//レート上記表示有効？
		/// <summary>
		/// Read as doubles and narrowed to float, then widened back to double on write, so an input
		/// of 0.1 is written from the double 0.10000000149011612.
		/// </summary>
		public float[]                     rate            = new float[0]; //出現率
		public float[]					   rateUp = new float[0];  //Up出現率
		public int                         sky             = 0;      //ガチャ背景ＩＤ
		public int                         body            = 0;      //ガチャキャラボディＩＤ
		public int                         head            = 0;      //ガチャキャラ頭ＩＤ
		public bool                        isFree          = false;  //無料ガチャ表示
		public int                         freeTime        = 0;      //無料ガチャまでの時間
		public int                         freeNum         = 0;      //無料ガチャ回数
		public string                      title           = string.Empty; //バナークリック時のタイトル文字列
		public bool                        forceMulti      = false;  //片方しか表示させない時にtrue→複数回表示用
		public string                      advertise = string.Empty;  //バナー広告表示するMaster文字列を空白で区切ったもの(ほぞんだけ)
		public bool                        discountSingle = false;  //単発割引有効
		public bool                        discountMulti = false;  //複数回割引有効
		/// <summary>
		/// Stored as text: the serializer reads it with GetString and writes the string back
		/// unchanged, as it does with discountMultiNum and discountMultiNum2.
		/// </summary>
		public string                      discountSingleNum = string.Empty; //単発割引数
		public string                      discountMultiNum = string.Empty; //複数回割引数

		public string					   rewardSingle = string.Empty;  //ガチャ引けるドロップテーブルＩＤ。単発
		public string					   rewardMulti = string.Empty;  //ガチャ引けるドロップテーブルＩＤ。10連

		public bool						   showLineup		= false;            //歴代武器表示ボタン使用の場合はtrue
		public string					   url				= string.Empty;     //歴代武器表示ボタン用url 
		//↑２つを使って歴代武器のURLにとんだり出来る。表示切り替えの場合はurlは空

		//詳細表示の20連ガチャのための追加
		public bool						   isMulti2			= false;  //20連ガチャ有効
		/// <summary>
		/// multiItemId2 through rewardMulti2 match the multi fields one for one under keys ending
		/// in 2, with the same types, and are serialized the same way.
		/// </summary>
		public int                         multiItemId2		= 0;      //20連ガチャチケットＩＤ
		public int                         multiItemNum2	= 0;      //20連ガチャチケット消費数
		public int                         multiNum2		= 0;      //20連ガチャ計数
		public bool                        discountMulti2	= false;  //20連割引有効
		public string					   discountMultiNum2 = string.Empty; //20連割引数
		public string					   rewardMulti2		= string.Empty;  //ガチャ引けるドロップテーブルＩＤ。20連

		public bool						   canRetry = false;							//リトライ出来るガチャか？
		public bool						   isBox			= false;            //宝箱ガチャかどうか
		public bool						   isBoxResetable	= false;//リセットできる？
		/// <summary>
		/// Read through an (int) cast from a long, so a JSON value outside the int range does not
		/// keep its value.
		/// </summary>
		public int						   itemNumInBox		= 0;//1箱の中身の数
		public int                         nowBoxStep= 0;//現在の残りの宝箱の数
	}
}

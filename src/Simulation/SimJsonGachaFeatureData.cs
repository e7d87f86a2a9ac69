/*
 * Holds one gacha feature entry as public fields with defaults, which
 * SimJsonGachaFeatureDataSerializer reads and writes under same-named keys. gearSet and gear start
 * empty, so the serializer's loops never meet null.
 */
namespace Simulation {
	public class SimJsonGachaFeatureData {
		public int cell = 0;  //まだ不明
		public string title = string.Empty; //1/400 的なもの
		public int rarity = 0;  //★の数
		public string rateUp = string.Empty;  //↑出現率
		public int id = 0;    //０ならオープンセルボタン。全部押したら開く奴
		public int num = 0;   //入手した数
		public int level = 0; //装備のレベル
		public string name = string.Empty;//名前
		public SimJsonGachaFeatureSetData[]   gearSet = new SimJsonGachaFeatureSetData[0]; //ガチャキャラのステータス
		public SimJsonGearData[]    gear = new SimJsonGearData[0]; //ガチャ対象のセット

		public string text = string.Empty;

	}
}

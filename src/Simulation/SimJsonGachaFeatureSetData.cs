/*
 * Holds one set of four gear slots plus hit points, power figures and attack and defence values
 * per element. The slots start as new SimJsonGearData objects, so serializing a new instance never
 * meets null.
 */
namespace Simulation {
	public class SimJsonGachaFeatureSetData {
		public SimJsonGearData   weapon = new SimJsonGearData();
		public SimJsonGearData    head = new SimJsonGearData();
		public SimJsonGearData    armor = new SimJsonGearData();
		public SimJsonGearData   gauntlet = new SimJsonGearData();
		public int hp = 0;  //hp
		public int power = 0;  //総合戦闘力
		public int totalPower = 0;  //未使用、ガチャ結果に表示される武力
		public int attackFire = 0;
		public int attackWater = 0;
		public int attackWood = 0;
		public int attackDark = 0;
		public int attackLight = 0;
		public int defenceFire = 0;
		public int defenceWater = 0;
		public int defenceWood = 0;
		public int defenceDark = 0;
		public int defenceLight = 0;
	}
}

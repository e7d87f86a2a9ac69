/*
 * Collects one delivery's outcome: the delivered gear, the orb result, gold, medal and reward
 * point gains, the reward won, status flags, and counts of added gear by rarity and by kind.
 */
namespace Simulation {
	// 配送引数
	public class SimDeliveryParameter {
		public SimJsonGearData[] deliveryGear;				// 配送されたギア

		// 配送リザルト
		public int deliveryOrbId;                  // オーブ配送結果
        /// <summary>
        /// Level and count of the delivered orb, read together with deliveryOrbId.
        /// </summary>
        public int deliveryOrbLevel;
        public int deliveryOrbNum;

		public int gainGold = 0;								// 獲得した金額
		public int gainMedal = 0;								// 獲得したメダル
		public int gainReward = 0;								// 獲得した懸賞ポイント
		/// <summary>
		/// Stays null until a reward is assigned.
		/// </summary>
		public SimJsonRewardData rewardData = null;				// 勝ち取った賞
		public bool isDelivery = false;
		public bool isDialog = false;
		public bool isNonePackage = false;						// パッケージ圧迫かどうか
		/// <summary>
		/// Has no initializer, so it is null until set.
		/// </summary>
		public string packageString;                            // パッケージが満タンのギア名
		public int commonCount = 0;								//コモンギアが追加された個数
		public int unCommonCount = 0;							//アンコモンギアが追加された個数
		public int rareCount = 0;								//レアギアが追加された個数
		public int sRareCount = 0;								//スーパーレアギアが追加された個数
		public int ssRareCount = 0;								//スペシャルスーパーレアギアが追加された個数
		public int sssRareCount = 0;
		public int expGearCount = 0;							//EXPギアが追加された個数
        public int sellGearCount = 0;                           //売却ギアが追加された個数
        public int evoGearCount = 0;                            //進化ギアが追加された個数
        public int breedGearCount = 0;
    }
}

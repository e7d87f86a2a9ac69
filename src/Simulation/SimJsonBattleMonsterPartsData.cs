using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// 戦闘用モンスター部位データ.
	/// </summary>
	public class SimJsonBattleMonsterPartsData {
		/// <summary>
		/// 部位種別.
		/// </summary>
		public int partsType;
		/// <summary>
		/// 突の防御.
		/// </summary>
		public int defenceTrust;
		/// <summary>
		/// 斬の防御.
		/// </summary>
		public int defenceCut;
		/// <summary>
		/// 打の防御.
		/// </summary>
		public int defenceBlow;
		/// <summary>
		/// 飛の防御.
		/// </summary>
		public int defenceArrow;
	}
}

using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// 戦闘基本画面用モンスターデータ.
	/// </summary>
	public class SimJsonBattleMonsterSet{
		/// <summary>
		/// ボスフラグ.
		/// </summary>
		public bool isBoss;
		/// <summary>
		/// モンスターデータ.
		/// </summary>
		public SimJsonBattleMonsterData[] monster = new SimJsonBattleMonsterData[]{};
	}
}

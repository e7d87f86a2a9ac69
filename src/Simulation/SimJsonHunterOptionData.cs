namespace Simulation
{
	//! オプションデータ
	public class SimJsonHunterOptionData
	{

		//! 武器ID
		public int weaponId;

		//! カスタム武器ウェポンタイプ
		public int weaponType = 0;
		//! 防具タイプ
		public int defenceType = 0;
		//! カスタム武器アニメーションプレフィクス
		public string animPrefix = string.Empty;
		//! カスタム武器ベースモデル
		public string baseModel = string.Empty;
		//! カスタム武器モデル
		public string defaultWeapon = string.Empty;
		//! GB上昇間隔
		public int gbAddRate = 100;
		//! 攻撃力補正
		public int revise = 0;
		//! 出血を出現させるエフェクトのノード名
		public string[] effectNodes = new string[0];

	}
}

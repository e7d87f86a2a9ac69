namespace Simulation
{
	/// <summary>
	/// ガチャ演出の定数（ガチャ種別は GameDef.GACHA_TYPE_*）
	/// </summary>
	public static class SimGachaConst
	{
		/// <summary>
		/// カプセルの演出レート（effectRate）。UR1, UR3 は高レア演出（SimGachaUtil は 4, 6 を別扱いする）
		/// </summary>
		public enum RarityRate
		{
			UR1 = 4,
			UR3 = 6,
		}

		/// <summary>
		/// カプセルの色（capsuleColor: 0 から）
		/// </summary>
		public enum CapsuleColor
		{
			RED = 0,
		}
	}
}

namespace Simulation
{
	/// <summary>
	/// アイコン表示の定数
	/// (オーブ・ソウル・系統の種別は GameDef にある)
	/// </summary>
	public static class SimDefine
	{
		/// <summary>
		/// 仮のアイコンに付けるレベル
		/// </summary>
		public enum AddAttrType
		{
			SMALLSIZE = 1,
		}

		/// <summary>
		/// ソウルの会心（special）。NONE 以外は会心マーク spr_goku{n} を出す
		/// </summary>
		public enum Critical
		{
			NONE = 0,
		}
	}
}

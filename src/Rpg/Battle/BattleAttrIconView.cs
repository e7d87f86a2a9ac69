namespace Rpg.Battle
{
	/// <summary>
	/// 属性アイコン表示の種類
	/// </summary>
	public static class BattleAttrIconView
	{
		/// <summary>
		/// CommonInfoView.ShowAttrIcon の番号（0:なし 1:火 2:水）。氷は水のアイコン
		/// </summary>
		public enum AttrImageType
		{
			None = 0,
			Fire = 1,
			Ice = 2,
		}
	}
}

namespace Rpg.Battle
{
	/// <summary>
	/// モンコア
	/// </summary>
	public static class Moncore
	{
		/// <summary>
		/// Category of SimBaseDataUtil.GetMoncoreBaseData: 1 abilities, 2 potentials, 3 bursts
		/// (as SimEquipMoncoreWindow reads them).
		/// </summary>
		public enum Type
		{
			Potential = 2,
		}
	}
}

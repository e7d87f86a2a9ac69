namespace Simulation
{
	/// <summary>
	/// 復帰ログインボーナスの今日の特典１つ（ログインボーナスのセルと同じ表示）
	/// </summary>
	public class SimUILoginBonusComebackToday : SimUICellLoginBonus
	{
	}
}

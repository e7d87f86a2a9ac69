namespace Rpg
{
	/// <summary>
	/// 攻撃範囲
	/// </summary>
	public enum RpgUnitAttackRange
	{
		Single = 0,
	}
}

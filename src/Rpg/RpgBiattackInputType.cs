namespace Rpg
{
	/// <summary>
	/// 攻撃の入力モード
	/// </summary>
	public enum RpgBiattackInputType
	{
		Touch = 0,
		Counter,
		Holding,
		Release,
	}
}

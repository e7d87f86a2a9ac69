namespace Rpg
{
	/// <summary>
	/// 攻撃エフェクトを出す対象
	/// </summary>
	public enum RpgEffectTarget
	{
		Self = 0,
		Target,
	}
}

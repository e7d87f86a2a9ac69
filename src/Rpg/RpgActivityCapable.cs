using System;

namespace Rpg
{
	/// <summary>
	/// ユニットの能力 (flags): what a unit can do, and how it takes attacks, in its present state.
	/// </summary>
	[Flags]
	public enum RpgActivityCapable
	{
		/// <summary>無し.</summary>
		None = 0,
		/// <summary>攻撃</summary>
		Attack = (1 << 0),
		/// <summary>攻撃入力</summary>
		AttackInput = (1 << 1),
		/// <summary>防御</summary>
		Defence = (1 << 2),
		/// <summary>防御入力</summary>
		DefenceInput = (1 << 3),
		/// <summary>ターゲット不可.</summary>
		NonTarget = (1 << 6),
		/// <summary>アーマー.</summary>
		TargetArmor = (1 << 7),
		/// <summary>ダメージを全無効にする.</summary>
		TargetNoDamage = (1 << 8),
	}
}

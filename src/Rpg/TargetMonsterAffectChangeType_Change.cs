namespace Rpg
{
	/// <summary>
	/// Absorbing auras an ability lets a hunter's attack pass (the condition id checked at the
	/// kill-monster timing in MonsterDamage).
	/// </summary>
	public static class TargetMonsterAffectChangeType_Change
	{
		// Numbered in the order of Rpg.Battle.Data.MonsterData.Attribute (Fire 1 .. Dark 5); the numbers are not known from the code.
		public const int Fire_Absorb = 1;
		public const int Water_Absorb = 2;
		public const int Wood_Absorb = 3;
		public const int Light_Absorb = 4;
		public const int Dark_Absorb = 5;
	}
}

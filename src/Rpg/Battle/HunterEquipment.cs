namespace Rpg.Battle
{
	/// <summary>
	/// 装備
	/// </summary>
	public static class HunterEquipment
	{
		/// <summary>
		/// Ability ids of the lance's equipment buffs (affect and condition ids of HunterAbilitySet).
		/// </summary>
		public static class Buff
		{
			/// <summary>
			/// Affect ids: BoostHit is the damage-cap affect BattleJudgment reads (96), Heart the heart
			/// affect BattleMaster reads (20).
			/// </summary>
			public static class Type
			{
				public const int BoostHit = 96;
				public const int Heart = 20;
				// Numbered in order from -1, which no ability data holds; these numbers are not known from the code.
				public const int Shield = -1;
				public const int Judge = -2;
			}

			/// <summary>
			/// Condition ids of a counter.
			/// </summary>
			public static class Category
			{
				// Numbered in order from -1, which no ability data holds; the numbers are not known from the code.
				public const int Hit = -1;
				public const int Just_Counter = -2;
			}

			public static class Shield
			{
				// Numbered in order from -1, which no ability data holds; the number is not known from the code.
				public const int Invincible = -1;
			}

			/// <summary>
			/// Heart conditions: the monster-state ones are the conditions Hunter reads for the same
			/// states (weak 71, poison 91, blind 96, angry 101).
			/// </summary>
			public static class Heart
			{
				// Numbered in order from -1, which no ability data holds; this number is not known from the code.
				public const int Heal_Flat = -1;
				public const int Heal_Weaken = 71;
				public const int Heal_Venoms = 91;
				public const int Heal_Blindness = 96;
				public const int Heal_Enchanting = 101;
			}

			public static class Judge
			{
				// Numbered in order from -1, which no ability data holds; the number is not known from the code.
				public const int Perfect_Time = -1;
			}
		}
	}
}

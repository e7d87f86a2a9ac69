namespace Rpg.Ability
{
	/// <summary>
	/// Hunter ability effects (the affect id of HunterAbilitySet.HasAbility).
	/// </summary>
	public static class TEffect
	{
		// Numbered in order from -1, which no ability data holds; the numbers are not known from the code.
		public const int Parry = -1;
		public const int ParryHunt = -2;
	}
}

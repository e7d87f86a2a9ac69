namespace Rpg.Ability
{
	/// <summary>
	/// Sub-kinds of a hunter ability effect (the condition id of HunterAbilitySet.HasAbility).
	/// </summary>
	public static class TSubEffect0
	{
		// Numbered in order; the numbers are not known from the code.
		public const int NONE = 0;
		public const int Hunt = 1;
	}
}

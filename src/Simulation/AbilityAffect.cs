namespace Simulation
{
	/// <summary>
	/// Hunter ability effect ids (affectId1/affectId2 of the ability base data), as Hunter.SetCondition
	/// (3: shortens a condition's time, by its short condition id) and AffectDispatcher's
	/// GetHunterConditionReduce (4: avoid roll of a condition, by its avoid condition id) use them.
	/// </summary>
	public enum AbilityAffect
	{
		Damage = 3,
		AvoidRateRp = 4,
	}
}

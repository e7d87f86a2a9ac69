/*
 * Common-affect handler whose Reset and Affect are both empty, so calls leave battle state
 * unchanged.
 */
namespace Rpg.Battle.Ability
{
	/// <summary>
	/// 특성의 어펙트 : 공통.
	/// </summary>
	public class HunterAffectCommon : IHunterAbilityAffect
	{
		public void Reset()
		{
		}

		public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster,
			int affectId, int effectValue,
			HunterAbilityBehaviour ability)
		{
		}
	}
}

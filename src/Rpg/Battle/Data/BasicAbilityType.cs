namespace Rpg.Battle.Data
{

/// <summary>
/// 基本アビリティの効果Id (HunterAbilitySet.Affect の affectId).
/// </summary>
public static class BasicAbilityType
{
	/// <summary>受動ダメージ軽減率 (BattleMaster.FilterHunterDmgReduAbility と同じ効果)</summary>
	public const int ReduceDamgaePer = 35;
}

}

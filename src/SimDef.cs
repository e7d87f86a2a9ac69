/// <summary>
/// Codes of the simulation data that the battle reads.
/// </summary>
public class SimDef
{
    /// <summary>
    /// Who a monster attack's affect goes to (SimJsonMonsterAttackHitInfo.affectTarget). The numbers
    /// are those of Rpg.Battle.Data.MonsterData.AffectTarget and of GearBurstAffect's target codes.
    /// </summary>
    public enum AffectTargetType
    {
        Target = 0,             // the hunter hit
        Hunter = 1,             // every hunter
        Self = 2,               // the attacking monster
        Monster = 3,            // every monster
        HunterExceptTarget = 4, // every hunter but the one hit
    }
}

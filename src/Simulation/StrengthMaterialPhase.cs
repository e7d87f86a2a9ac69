/*
 * Internal material phases in declaration order; the trailing Num, nine, counts them.
 */
namespace Simulation
{
	internal enum StrengthMaterialPhase
	{
		MaterialExpUC,
		MaterialExpC,
		MaterialLimit,
		MaterialSameMonsterUC,
		MaterialSameTypeUC,
		MaterialUC,
		MaterialSameMonsterC,
		MaterialSameTypeC,
		MaterialC,
		Num
	}
}

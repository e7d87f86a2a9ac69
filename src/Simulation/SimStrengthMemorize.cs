/*
 * Holds a static, process-wide memory of a strength dialog condition flag set and two booleans;
 * Save overwrites all three and Load copies them back through ref parameters.
 */
namespace Simulation
{
	public class SimStrengthMemorize
	{
		private static SimStrengthDialogCondition values_ = SimStrengthDialogCondition.Blessing
				| SimStrengthDialogCondition.Combat
				| SimStrengthDialogCondition.Funtional;
		private static bool isOrder_ = true;
		private static bool isRandom_;
		public static void Save(SimStrengthDialogCondition condition, bool isOrder, bool isRandom)
		{
			values_ = condition;
			isOrder_ = isOrder;
			isRandom_ = isRandom;
		}

		public static void Load(ref SimStrengthDialogCondition condition, ref bool isOrder, ref bool isRandom)
		{
			condition = values_;
			isOrder = isOrder_;
			isRandom = isRandom_;
		}
	}
}

/*
 * Keeps one process-wide remembered selection in static fields: a condition flag set and two
 * booleans, overwritten together by Save and copied out by Load through ref parameters.
 */
namespace Simulation
{
	public class SimStrengthGemMemorize
	{
		/// <summary>
		/// These defaults apply until the first Save.
		/// </summary>
		private static SimMoncoreStrengthDialogCondition values_ = SimMoncoreStrengthDialogCondition.Blessing
				| SimMoncoreStrengthDialogCondition.Combat
				| SimMoncoreStrengthDialogCondition.Funtional;
		private static bool isOrder_ = true;
		private static bool isRandom_;
		public static void Save(SimMoncoreStrengthDialogCondition condition, bool isOrder, bool isRandom)
		{
			values_ = condition;
			isOrder_ = isOrder;
			isRandom_ = isRandom;
		}

		public static void Load(ref SimMoncoreStrengthDialogCondition condition, ref bool isOrder, ref bool isRandom)
		{
			condition = values_;
			isOrder = isOrder_;
			isRandom = isRandom_;
		}
	}
}

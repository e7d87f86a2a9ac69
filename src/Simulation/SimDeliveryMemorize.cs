using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Keeps the last package delivery condition for as long as the process runs. It starts as
	/// None (no condition chosen).
	/// </summary>
	public class SimDeliveryMemorize
	{
		private static SimPackageDeliveryCondition values_ = SimPackageDeliveryCondition.None;
		
		public static void Save(SimPackageDeliveryCondition condition)
		{
			values_ = condition;
		}
		
		public static void Load(ref SimPackageDeliveryCondition condition)
		{
			condition = values_;
		}

	}
}

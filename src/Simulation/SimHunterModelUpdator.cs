/*
 * Forwards each loading tick to the hunter model given at construction, and skips it when that
 * model is null.
 */
using UnityEngine;

namespace Simulation
{
	public class SimHunterModelUpdator
	{
		private SimUIHunterModel hunterModel_;

		public SimHunterModelUpdator( SimUIHunterModel hunterModel )
		{
			hunterModel_ = hunterModel;
		}

		public void UpdateLoading()
		{
			if ( hunterModel_ != null ) {
				hunterModel_.UpdateLoading();
			}
		}
	}
}

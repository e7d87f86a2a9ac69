/*
 * Stands in for the scenario server. On entry it finishes at once with a new SimJsonScenario, so
 * res and stat are 0 and msg is empty.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerScenario : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestScenario request_;
		
		public SimSeqDummyServerScenario(SimSeqHttpRequestScenario request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonScenario jsonData = new SimJsonScenario();
			Done(jsonData);
		}
	}
}

/*
 * Answers a breed request without a server: on entry it completes at once with a new
 * SimJsonBreedMonster reply left at its initial values.
 */
using Simulation;

namespace Simulation
{
	public class SimSeqDummyServerBreedMonster : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestBreedMonster request_;

		public SimSeqDummyServerBreedMonster(SimSeqHttpRequestBreedMonster request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			var responceJsonItem = new SimJsonBreedMonster();
			Done(responceJsonItem);
		}
	}
}

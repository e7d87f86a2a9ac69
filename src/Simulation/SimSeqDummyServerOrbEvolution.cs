/*
 * Dummy server for OrbEvolution that answers with a default SimJsonOrbEvolution whose orb is a
 * fresh SimJsonOrbData.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqDummyServerOrbEvolution : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestOrbEvolution request_;

		public SimSeqDummyServerOrbEvolution(SimSeqHttpRequestOrbEvolution request)
		{
			request_ = request;
		}

		override protected void cmdEntry()
		{
			var json = new SimJsonOrbEvolution();
			Done(json);
		}
	}
}

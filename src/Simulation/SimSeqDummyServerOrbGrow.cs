/*
 * Dummy server for OrbGrow whose cmdEntry answers with a default SimJsonOrbGrow: res and stat 0,
 * msg empty.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqDummyServerOrbGrow : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestOrbGrow request_;

		public SimSeqDummyServerOrbGrow(SimSeqHttpRequestOrbGrow request)
		{
			request_ = request;
		}

		override protected void cmdEntry()
		{
			var json = new SimJsonOrbGrow();
			Done(json);
		}
	}
}

/*
 * Dummy server for OrbIsNewOff whose cmdEntry finishes with a default SimJsonOrbIsNewOff: res and
 * stat 0, msg empty.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqDummyServerOrbIsNewOff : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestOrbIsNewOff request_;

		public SimSeqDummyServerOrbIsNewOff(SimSeqHttpRequestOrbIsNewOff request)
		{
			request_ = request;
		}

		override protected void cmdEntry()
		{
			var json = new SimJsonOrbIsNewOff();
			Done(json);
		}
	}
}

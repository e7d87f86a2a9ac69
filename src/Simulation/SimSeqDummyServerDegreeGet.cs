/*
 * Dummy-server step built with a SimSeqHttpRequestDegreeGet that answers with a default
 * SimJsonDegreeGet.
 */
namespace Simulation
{
	public class SimSeqDummyServerDegreeGet : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestDegreeGet request_;
		public SimSeqDummyServerDegreeGet(SimSeqHttpRequestDegreeGet request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// The answer carries res 0, msg empty and stat 0.
			SimJsonDegreeGet data = new SimJsonDegreeGet();
			Done(data);
		}
	}
}

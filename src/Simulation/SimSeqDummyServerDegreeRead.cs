/*
 * Dummy-server step built with a SimSeqHttpRequestDegreeRead that answers with a default
 * SimJsonDegreeRead.
 */
namespace Simulation
{
	public class SimSeqDummyServerDegreeRead : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestDegreeRead request_;
		public SimSeqDummyServerDegreeRead(SimSeqHttpRequestDegreeRead request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// The answer carries res 0, msg empty and stat 0.
			SimJsonDegreeRead data = new SimJsonDegreeRead();
			Done(data);
		}
	}
}

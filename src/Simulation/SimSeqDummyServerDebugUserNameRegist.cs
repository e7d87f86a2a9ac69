/*
 * Dummy-server step built with a SimSeqHttpRequestDebugUserNameRegist that answers with a default
 * SimJsonDebugUserNameRegist.
 */
namespace Simulation
{
	public class SimSeqDummyServerDebugUserNameRegist : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestDebugUserNameRegist request_;
		public SimSeqDummyServerDebugUserNameRegist(SimSeqHttpRequestDebugUserNameRegist request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// Defaults are res 0, msg empty and stat 0.
			SimJsonDebugUserNameRegist data = new SimJsonDebugUserNameRegist();
			Done(data);
		}
	}
}

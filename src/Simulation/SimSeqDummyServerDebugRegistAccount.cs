/*
 * Dummy-server step built with a SimSeqHttpRequestDebugRegistAccount that answers with a default
 * SimJsonDebugRegistAccount.
 */
namespace Simulation
{
	public class SimSeqDummyServerDebugRegistAccount : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestDebugRegistAccount request_;
		public SimSeqDummyServerDebugRegistAccount(SimSeqHttpRequestDebugRegistAccount request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// Defaults are res 0, stat 0, and msg and account_id empty.
			SimJsonDebugRegistAccount data = new SimJsonDebugRegistAccount();
			Done(data);
		}
	}
}

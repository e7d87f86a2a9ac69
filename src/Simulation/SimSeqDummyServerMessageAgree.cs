namespace Simulation
{
	/// <summary>
	/// Offline server of SimSeqHttpRequestMessageAgree: answers an empty reply (codes zero).
	/// </summary>
	public class SimSeqDummyServerMessageAgree : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestMessageAgree request_;

		public SimSeqDummyServerMessageAgree(SimSeqHttpRequestMessageAgree request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			Done(new SimJsonMessageAgree());
		}
	}
}

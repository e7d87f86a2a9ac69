using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerUserClientLog : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestUserClientLog request_ = null;

		public SimSeqDummyServerUserClientLog(SimSeqHttpRequestUserClientLog request)
		{
			request_ = request;
		}

		/// <summary>
		/// Answers with an empty default reply.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonUserClientLog json = new SimJsonUserClientLog();

			Done(json);
		}
	}
}

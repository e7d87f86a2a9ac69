using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerURLMultiCreate : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestURLMultiCreate request_ = null;

		public SimSeqDummyServerURLMultiCreate(SimSeqHttpRequestURLMultiCreate request)
		{
			request_ = request;
		}

		/// <summary>
		/// Answers with a default object (res and stat 0, no fields filled in) and never reads
		/// request_.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonURLMultiCreate json = new SimJsonURLMultiCreate();

			Done(json);
		}
	}
}

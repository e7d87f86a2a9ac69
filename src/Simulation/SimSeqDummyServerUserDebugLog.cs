using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerUserDebugLog : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestUserDebugLog request_ = null;

		public SimSeqDummyServerUserDebugLog(SimSeqHttpRequestUserDebugLog request)
		{
			request_ = request;
		}

		/// <summary>
		/// Answers with a default reply whatever was requested.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonUserDebugLog json = new SimJsonUserDebugLog();

			Done(json);
		}
	}
}

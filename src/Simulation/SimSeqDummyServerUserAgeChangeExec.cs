using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerUserAgeChangeExec : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestUserAgeChangeExec request_ = null;

		public SimSeqDummyServerUserAgeChangeExec(SimSeqHttpRequestUserAgeChangeExec request)
		{
			request_ = request;
		}

		/// <summary>
		/// Always returns limit 0, whatever year and month were sent.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonUserAgeChangeExec json = new SimJsonUserAgeChangeExec();

			Done(json);
		}
	}
}

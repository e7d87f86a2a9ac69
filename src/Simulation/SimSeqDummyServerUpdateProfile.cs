using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerUpdateProfile : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestUpdateProfile request_ = null;

		public SimSeqDummyServerUpdateProfile(SimSeqHttpRequestUpdateProfile request)
		{
			request_ = request;
		}

		/// <summary>
		/// Always answers with res 0 and stat 0 and ignores every field the request set.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonUpdateProfile json = new SimJsonUpdateProfile();

			Done(json);
		}
	}
}

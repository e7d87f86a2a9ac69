using DRAROTEC;


namespace Simulation
{
	public class SimSeqDummyServerURLMultiRoom : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestURLMultiRoom request_ = null;

		public SimSeqDummyServerURLMultiRoom(SimSeqHttpRequestURLMultiRoom request)
		{
			request_ = request;
		}

		/// <summary>
		/// Returns an empty room list with expired false, whatever mid was set.
		/// </summary>
		protected override void cmdEntry()
		{
// 疑似サーバー処理
			SimJsonURLMultiRoom json = new SimJsonURLMultiRoom();

			Done(json);
		}
	}
}

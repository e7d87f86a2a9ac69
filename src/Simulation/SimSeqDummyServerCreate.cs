// アカウント作成リクエスト

namespace Simulation
{
	/// <summary>
	/// Dummy server sequence for account creation, built with the SimSeqHttpRequestCreate that
	/// waits on it.
	/// </summary>
	public class SimSeqDummyServerCreate : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCreate request_ = null;
		
		public SimSeqDummyServerCreate(SimSeqHttpRequestCreate request)
		{
			request_ = request;
		}
		
		// エントリーポイント
		protected override void cmdEntry()
		{
			// ダミー実装ここから
			SimJsonCreate __dummyResult = new SimJsonCreate();
			
			// Completes with a new SimJsonCreate whose strings are empty and numbers 0.
			Done( __dummyResult );
		}
	}
}

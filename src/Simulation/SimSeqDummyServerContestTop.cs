// GVGのtop情報リクエスト

namespace Simulation
{
	/// <summary>
	/// Dummy server sequence created by SimSeqHttpRequestContestTop; on entry it completes through
	/// Done with a new SimJsonContestTop.
	/// </summary>
	public class SimSeqDummyServerContestTop : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestContestTop request_ = null;
		
		public SimSeqDummyServerContestTop(SimSeqHttpRequestContestTop request)
		{
			request_ = request;
		}
		
		// エントリーポイント
		protected override void cmdEntry()
		{
			// ダミー実装ここから
			SimJsonContestTop __dummyResult = new SimJsonContestTop();
			
			Done( __dummyResult );
		}
	}
}

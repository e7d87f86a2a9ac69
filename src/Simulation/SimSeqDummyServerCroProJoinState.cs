// ContestsRaidquestJoinの存在チェックリクエスト

namespace Simulation
{
	/// <summary>
	/// Dummy server sequence for the join-state check; cmdEntry finishes it at once.
	/// </summary>
	public class SimSeqDummyServerCroProJoinState : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCroProJoinState request_ = null;
		
		public SimSeqDummyServerCroProJoinState(SimSeqHttpRequestCroProJoinState request)
		{
			request_ = request;
		}
		
		// エントリーポイント
		protected override void cmdEntry()
		{
			// ダミー実装ここから
			SimJsonCroProJoinState __dummyResult = new SimJsonCroProJoinState();
			
			// Done receives a new SimJsonCroProJoinState with res and stat at 0 and an empty msg.
			Done( __dummyResult );
		}
	}
}

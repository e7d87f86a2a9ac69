/*
 * Serves the cancel request offline. A dummy server finishes immediately with a default reply, and
 * the request's two-phase step starts that server and then takes its result.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendCancel : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendCancel request_;
		public SimSeqDummyServerFriendCancel(Simulation.SimSeqHttpRequestFriendCancel request )
		{
			request_ = request ;
		}
		

		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendCancel json = new SimJsonFriendCancel();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendCancel : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					// Phase 0 starts the dummy server and waits on it, and the increment sends the
					// next call to case 1.
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendCancel(this)));
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					__jsonResult = lastRequest.result as SimJsonFriendCancel;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

/*
 * Lets the accept request run without a network. The request starts a dummy server that finishes
 * at once with a default reply, then takes that reply as its own result.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendAccept : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendAccept request_;
		public SimSeqDummyServerFriendAccept(Simulation.SimSeqHttpRequestFriendAccept request )
		{
			request_ = request ;
		}
		

		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendAccept json = new SimJsonFriendAccept();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendAccept : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendAccept(this)));
					// Advancing the phase makes the next call take case 1, which reads back the
					// dummy server's reply.
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					__jsonResult = lastRequest.result as SimJsonFriendAccept;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

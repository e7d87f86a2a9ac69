/*
 * Answers the favourite request without a network. The request starts a dummy server that
 * completes with a default reply, and on the next phase it adopts that reply and finishes.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendFavorite : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendFavorite request_;
		public SimSeqDummyServerFriendFavorite(Simulation.SimSeqHttpRequestFriendFavorite request )
		{
			request_ = request ;
		}
		

		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendFavorite json = new SimJsonFriendFavorite();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendFavorite : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendFavorite(this)));
					phase++;
				}
				// Case 1 runs only after the phase has moved on. It copies the dummy server's
				// reply and finishes the request with it.
				break;
			case 1:
				//	終了待
				{
					__jsonResult = lastRequest.result as SimJsonFriendFavorite;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

/*
 * Simulates the friend-list endpoint. The dummy server replies with defaults, including a
 * zero-length friendList, and the request waits for it and takes that reply.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendList request_;
		public SimSeqDummyServerFriendList(Simulation.SimSeqHttpRequestFriendList request )
		{
			request_ = request ;
		}
		

		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendList json = new SimJsonFriendList();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendList : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendList(this)));
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					// If the reply is not a SimJsonFriendList, the result is null and GetResCode
					// returns -1.
					__jsonResult = lastRequest.result as SimJsonFriendList;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

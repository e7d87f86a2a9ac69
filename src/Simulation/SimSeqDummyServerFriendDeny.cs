/*
 * Stands in for the deny endpoint. A dummy server returns a default reply, and the request first
 * waits for the server and then copies the reply into its result.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendDeny : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendDeny request_;
		public SimSeqDummyServerFriendDeny(Simulation.SimSeqHttpRequestFriendDeny request )
		{
			request_ = request ;
		}
		

		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendDeny json = new SimJsonFriendDeny();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendDeny : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendDeny(this)));
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					__jsonResult = lastRequest.result as SimJsonFriendDeny;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

namespace Simulation
{
	public class SimSeqDummyServerFriendOffer : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendOffer request_;
		public SimSeqDummyServerFriendOffer(Simulation.SimSeqHttpRequestFriendOffer request )
		{
			request_ = request ;
		}
		

		/// <summary>
		/// The default reply carries res, stat and offer_result all 0, and an empty msg.
		/// </summary>
		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendOffer json = new SimJsonFriendOffer();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendOffer : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendOffer(this)));
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					__jsonResult = lastRequest.result as SimJsonFriendOffer;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

/*
 * Simulates the opponent-history endpoint offline. The dummy server answers with a default reply,
 * and the request class waits for it and adopts it as its result.
 */
namespace Simulation
{
	public class SimSeqDummyServerFriendBattleRecord : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private Simulation.SimSeqHttpRequestFriendBattleRecord request_;
		public SimSeqDummyServerFriendBattleRecord(Simulation.SimSeqHttpRequestFriendBattleRecord request )
		{
			request_ = request ;
		}
		

		/// <summary>
		/// The default reply has res 0, stat 0, an empty msg and a zero-length user_list.
		/// </summary>
		protected override void cmdEntry( )
		{
			//	デフォルトのレスポンスを作る
			SimJsonFriendBattleRecord json = new SimJsonFriendBattleRecord();
			//	終了
			Done(json);
			
		}
	}
	
	public partial class SimSeqHttpRequestFriendBattleRecord : SimSeqHttpRequestBase
	{
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				//	ダミーサーバの起動要求
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendBattleRecord(this)));
					phase++;
				}
				break;
			case 1:
				//	終了待
				{
					// The as cast yields null if the finished request holds a different type.
					// GetResCode then reports -1.
					__jsonResult = lastRequest.result as SimJsonFriendBattleRecord;
					Done(__jsonResult);
				}break;
			}
		}
	}
}

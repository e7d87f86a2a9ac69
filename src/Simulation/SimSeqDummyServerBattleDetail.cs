/*
 * Dummy-server sequence for the battle-detail request. cmdEntry completes at once with a default
 * SimJsonBattleDetail, with res 0, msg "" and stat 0.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>戦闘リザルトレスポンス ダミーサーバー</summary>
	//-------------------------------------------------------------------------
	public class SimSeqDummyServerBattleDetail : SimSeqHttpDummyServerBase
	{
		//-------------------------------------------------------------------------
		///	<summary>コンストラクタ </summary>
		//-------------------------------------------------------------------------
		public SimSeqDummyServerBattleDetail(SimSeqHttpRequestBattleDetail request)
		{
			request_ = request;
		}

		//-------------------------------------------------------------------------
		///	<summary>開始インスタンスメソッド</summary>
		//-------------------------------------------------------------------------
		override protected void cmdEntry()
		{
			var json = new SimJsonBattleDetail();
			
			// Ends the sequence with the default-valued response object and performs no other
			// work.
			Done(json);
		}
		
		private SimSeqHttpRequestBattleDetail request_;
	}
}

/*
 * Dummy-server sequence for the alchemy-trade request. cmdEntry completes immediately with a
 * default SimJsonAlchemyTrade: res 0, empty strings and empty reward arrays.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>古代魔法の交換 ダミーサーバー</summary>
	//-------------------------------------------------------------------------
	public class SimSeqDummyServerAlchemyTrade : SimSeqHttpDummyServerBase
	{
		//-------------------------------------------------------------------------
		///	<summary>コンストラクタ </summary>
		//-------------------------------------------------------------------------
		public SimSeqDummyServerAlchemyTrade(SimSeqHttpRequestAlchemyTrade request)
		{
			// The request is stored but not read by cmdEntry.
			request_ = request;
		}

		//-------------------------------------------------------------------------
		///	<summary>開始インスタンスメソッド</summary>
		//-------------------------------------------------------------------------
		override protected void cmdEntry()
		{
			var json = new SimJsonAlchemyTrade();
			
			// The request's dummy phase casts lastRequest.result to SimJsonAlchemyTrade.
			Done(json);
		}
		
		private SimSeqHttpRequestAlchemyTrade request_;
	}
}

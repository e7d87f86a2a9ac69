/*
 * Dummy-server sequence for the badge-info request. cmdEntry completes at once with a default
 * SimJsonBadgeInfo, whose badgeData has every counter 0 and every flag false.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>バッジ情報 ダミーサーバー</summary>
	//-------------------------------------------------------------------------
	public class SimSeqDummyServerBadgeInfo : SimSeqHttpDummyServerBase
	{
		//-------------------------------------------------------------------------
		///	<summary>コンストラクタ </summary>
		//-------------------------------------------------------------------------
		public SimSeqDummyServerBadgeInfo(SimSeqHttpRequestBadgeInfo request)
		{
			request_ = request;
		}

		//-------------------------------------------------------------------------
		///	<summary>開始インスタンスメソッド</summary>
		//-------------------------------------------------------------------------
		override protected void cmdEntry()
		{
			var json = new SimJsonBadgeInfo();
			
			// The request's dummy phase reads lastRequest.result back with an as-cast to
			// SimJsonBadgeInfo.
			Done(json);
		}
		
		private SimSeqHttpRequestBadgeInfo request_;
	}
}

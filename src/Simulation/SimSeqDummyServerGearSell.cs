/*
 * Serves as the dummy server for SimSeqHttpRequestGearSell. cmdEntry completes at once with a new
 * SimJsonGearSell: zero gold and medal and an empty sellReward array.
 */
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// ダミーサーバ連続実行
	//----------------------------------------------------------
	public class SimSeqDummyServerGearSell : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGearSell request_;			// ダミーサーバアクセス元のリクエスト


		/// <summary>コンストラクタ</summary>
		public SimSeqDummyServerGearSell(SimSeqHttpRequestGearSell request)
		{
			request_ = request;
		}
	
		/// <summary>ダミーサーバの処理を記述</summary>
		protected override void cmdEntry()
		{
			SimJsonGearSell res = new SimJsonGearSell();
			Done(res);
		}
	}
		
}

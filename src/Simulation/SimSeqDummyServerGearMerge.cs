/*
 * Serves as the dummy server for SimSeqHttpRequestGearMerge. cmdEntry completes immediately with a
 * new SimJsonGearMerge, so res and stat are 0, isGreate is false and gear is a fresh
 * SimJsonGearData.
 */
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// ダミーサーバ連続実行
	//----------------------------------------------------------
	public class SimSeqDummyServerGearMerge : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGearMerge request_;			// ダミーサーバアクセス元のリクエスト


		/// <summary>コンストラクタ</summary>
		public SimSeqDummyServerGearMerge(SimSeqHttpRequestGearMerge request)
		{
			request_ = request;
		}
	
		/// <summary>ダミーサーバの処理を記述</summary>
		protected override void cmdEntry()
		{
			SimJsonGearMerge res = new SimJsonGearMerge();
			Done(res);
		}
	}
		
}

/*
 * Serves as the dummy server for SimSeqHttpRequestGearIsNewOff. It keeps the request that created
 * it, and cmdEntry completes at once with a newly constructed result whose res and stat are 0 and
 * whose msg is String.Empty.
 */
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// ダミーサーバ連続実行
	//----------------------------------------------------------
	public class SimSeqDummyServerGearIsNewOff : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGearIsNewOff request_;			// ダミーサーバアクセス元のリクエスト


		/// <summary>コンストラクタ</summary>
		public SimSeqDummyServerGearIsNewOff(SimSeqHttpRequestGearIsNewOff request)
		{
			request_ = request;
		}
	
		/// <summary>ダミーサーバの処理を記述</summary>
		protected override void cmdEntry()
		{
			SimJsonGearIsNewOff res = new SimJsonGearIsNewOff();
			Done(res);
		}
	}
		
}

/*
 * Serves as the dummy server for SimSeqHttpRequestGetBreedMonsterData. cmdEntry completes at once
 * with a default result whose breedData is empty, whose flag is false and whose numbers are 0, so
 * every run gets the same reply.
 */
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// ダミーサーバ連続実行
	//----------------------------------------------------------
	public class SimSeqDummyServerGetBreedMonsterData : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGetBreedMonsterData request_;			// ダミーサーバアクセス元のリクエスト


		/// <summary>コンストラクタ</summary>
		public SimSeqDummyServerGetBreedMonsterData(SimSeqHttpRequestGetBreedMonsterData request)
		{
			request_ = request;
		}
	
		/// <summary>ダミーサーバの処理を記述</summary>
		protected override void cmdEntry()
		{
			SimJsonGetBreedMonsterData res = new SimJsonGetBreedMonsterData();
			Done(res);
		}
	}
		
}

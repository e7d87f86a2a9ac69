// CP商品一覧取得リクエスト

namespace Simulation
{
	/// <summary>
	/// Dummy server sequence for the CP product list request; it keeps the request it was built
	/// with.
	/// </summary>
	public class SimSeqDummyServerCpProductList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCpProductList request_ = null;
		
		public SimSeqDummyServerCpProductList(SimSeqHttpRequestCpProductList request)
		{
			request_ = request;
		}
		
		// エントリーポイント
		protected override void cmdEntry()
		{
			// ダミー実装ここから
			SimJsonCpProductList __dummyResult = new SimJsonCpProductList();
			
			// Hands Done a new SimJsonCpProductList whose product_list is a zero-length array.
			Done( __dummyResult );
		}
	}
}

/*
 * Dummy server for UserRecoverBp: cmdEntry hands Done a fresh SimJsonUserRecoverBp whose res and
 * stat are zero and whose msg is empty.
 */
namespace Simulation {
	/// <summary>
	/// ダミーサーバー処理: 通信を行わず、空のレスポンスデータを戻します。
	/// </summary>
	public class SimSeqDummyServerUserRecoverBp : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestUserRecoverBp request_;

		public SimSeqDummyServerUserRecoverBp(SimSeqHttpRequestUserRecoverBp request) {
			request_ = request;
		}

		protected override void cmdEntry() {
			SimJsonUserRecoverBp jsonResult = new SimJsonUserRecoverBp();
			// レスポンスデータを生成
			Done( jsonResult );
		}
	}
}

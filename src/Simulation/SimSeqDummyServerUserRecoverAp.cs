/*
 * Dummy server for UserRecoverAp: cmdEntry hands Done a fresh SimJsonUserRecoverAp, so res, stat,
 * old_val and new_val are zero and msg is empty.
 */
namespace Simulation {
	/// <summary>
	/// ダミーサーバー処理: 通信を行わず、空のレスポンスデータを戻します。
	/// </summary>
	public class SimSeqDummyServerUserRecoverAp : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestUserRecoverAp request_;

		public SimSeqDummyServerUserRecoverAp(SimSeqHttpRequestUserRecoverAp request) {
			request_ = request;
		}

		protected override void cmdEntry() {
			SimJsonUserRecoverAp jsonResult = new SimJsonUserRecoverAp();
			// レスポンスデータを生成
			Done( jsonResult );
		}
	}
}

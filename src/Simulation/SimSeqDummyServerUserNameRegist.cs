/*
 * Dummy server for UserNameRegist: cmdEntry builds a SimJsonUserNameRegist with default field
 * values and passes it to Done without any network traffic.
 */
namespace Simulation {
	/// <summary>
	/// ダミーサーバー処理: 通信を行わず、空のレスポンスデータを戻します。
	/// </summary>
	public class SimSeqDummyServerUserNameRegist : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestUserNameRegist request_;

		public SimSeqDummyServerUserNameRegist(SimSeqHttpRequestUserNameRegist request) {
			request_ = request;
		}

		protected override void cmdEntry() {
			SimJsonUserNameRegist jsonResult = new SimJsonUserNameRegist();
			// レスポンスデータを生成
			Done( jsonResult );
		}
	}
}

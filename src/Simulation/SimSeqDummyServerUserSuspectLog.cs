/*
 * Dummy server for UserSuspectLog: cmdEntry builds a SimJsonUserSuspectLog with default field
 * values and passes it to Done without any network traffic.
 */
namespace Simulation {
	/// <summary>
	/// ダミーサーバー処理: 通信を行わず、空のレスポンスデータを戻します。
	/// </summary>
	public class SimSeqDummyServerUserSuspectLog : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestUserSuspectLog request_;

		public SimSeqDummyServerUserSuspectLog(SimSeqHttpRequestUserSuspectLog request) {
			request_ = request;
		}

		protected override void cmdEntry() {
			SimJsonUserSuspectLog jsonResult = new SimJsonUserSuspectLog();
			// レスポンスデータを生成
			Done( jsonResult );
		}
	}
}

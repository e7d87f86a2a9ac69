/*
 * Request sequence for the tutorial UserNameRegist call. user_name is sent as a form field only
 * after it has been assigned. The reply is parsed by Deserialize, or in dummy mode taken from
 * SimSeqDummyServerUserNameRegist in phase 1. Either way it is stored in jsonResult, which the
 * status getters read.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// UserNameRegistチュートリアル.
	/// </summary>
	public class SimSeqHttpRequestUserNameRegist : SimSeqHttpRequestBase {
		private string __user_name;
		private bool   __user_name__set;

		public string user_name {
			get {
				return __user_name;
			}
			set {
				__user_name = value;
				__user_name__set = true;
			}
		}

		// API出力結果データ取得.
		private SimJsonUserNameRegist __jsonResult;
		public SimJsonUserNameRegist jsonResult {
			get {
				return __jsonResult;
			}
		}

		protected override string url {
			get {
				return "/socialsv/game/tutorial/UserNameRegist.do";
			}
		}

		private SysCommandRequest request_;

		/// <summary>
		/// リクエストのフィールドをセットアップ.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest) {
			// The set flag, not the value, decides whether user_name is sent, so an unassigned
			// property sends nothing.
			if (__user_name__set) {
				httpRequest.AddField("user_name", __user_name.ToString());
			}
		}

		/// <summary>
		/// デシリアライズ処理.
		/// </summary>
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonUserNameRegistSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		/// <summary>
		/// ダミーサーバー処理.実際にシーケンスの中で実行するのはこっち.
		/// </summary>
		protected override void cmdDummyServer() {
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerUserNameRegist(this) ) );
				phase++;
				break;
			case 1:
				// A result of another type becomes null through the as cast, and Done still
				// receives it.
				__jsonResult = lastRequest.result as SimJsonUserNameRegist;
				Done( __jsonResult );
				break;
			}
		}

		protected override int GetResCode() {
			// With no result yet, or after a failed cast, the code reported is -1 rather than a
			// res value; GetResStatus follows the same rule.
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage() {
			if (__jsonResult == null) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus() {
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.stat;
		}
	}

}

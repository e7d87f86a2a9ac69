/*
 * Request sequence for UserDebugLog. The debug property records whether it was assigned, and
 * setupField_ adds the debug field only then. Deserialize parses reply text into jsonResult.
 * cmdDummyServer instead runs SimSeqDummyServerUserDebugLog across two phases and takes that
 * server's result. The GetResCode, GetErrorMessage and GetResStatus overrides read res, msg and
 * stat from the result.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// UserDebugLog.
	/// </summary>
	public class SimSeqHttpRequestUserDebugLog : SimSeqHttpRequestBase {
		private string __debug;
		private bool   __debug__set;

		public string debug {
			get {
				return __debug;
			}
			set {
				__debug = value;
				__debug__set = true;
			}
		}

		// API出力結果データ取得.
		private SimJsonUserDebugLog __jsonResult;
		public SimJsonUserDebugLog jsonResult {
			get {
				return __jsonResult;
			}
		}

		protected override string url {
			get {
				return "/socialsv/game/UserDebugLog.do";
			}
		}

		private SysCommandRequest request_;

		/// <summary>
		/// リクエストのフィールドをセットアップ.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest) {
			// An unassigned debug adds no field at all, which differs from sending an empty value.
			if (__debug__set) {
				httpRequest.AddField("debug", __debug.ToString());
			}
		}

		/// <summary>
		/// デシリアライズ処理.
		/// </summary>
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonUserDebugLogSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		/// <summary>
		/// ダミーサーバー処理.実際にシーケンスの中で実行するのはこっち.
		/// </summary>
		protected override void cmdDummyServer() {
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerUserDebugLog(this) ) );
				phase++;
				break;
			case 1:
				// The as cast leaves __jsonResult null if the result is of another type; the
				// getters below then report -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonUserDebugLog;
				Done( __jsonResult );
				break;
			}
		}

		protected override int GetResCode() {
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

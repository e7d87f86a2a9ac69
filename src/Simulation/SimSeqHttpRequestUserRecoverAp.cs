/*
 * Request sequence for UserRecoverAp. The type value is sent only when assigned. The reply arrives
 * through Deserialize or, in dummy mode, from SimSeqDummyServerUserRecoverAp in phase 1. It is
 * kept in jsonResult, whose res, msg and stat back the three status getters.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// UserRecoverAp.
	/// </summary>
	public class SimSeqHttpRequestUserRecoverAp : SimSeqHttpRequestBase {
		private int __type;
		private bool   __type__set;

		public int type {
			get {
				return __type;
			}
			set {
				__type = value;
				__type__set = true;
			}
		}

		// API出力結果データ取得.
		private SimJsonUserRecoverAp __jsonResult;
		public SimJsonUserRecoverAp jsonResult {
			get {
				return __jsonResult;
			}
		}

		protected override string url {
			get {
				return "/socialsv/game/UserRecoverAp.do";
			}
		}

		private SysCommandRequest request_;

		/// <summary>
		/// リクエストのフィールドをセットアップ.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest) {
			// For example, setting type = 2 adds the field type with text "2"; leaving type
			// unassigned sends no field, even though __type is 0.
			if (__type__set) {
				httpRequest.AddField("type", __type.ToString());
			}
		}

		/// <summary>
		/// デシリアライズ処理.
		/// </summary>
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonUserRecoverApSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		/// <summary>
		/// ダミーサーバー処理.実際にシーケンスの中で実行するのはこっち.
		/// </summary>
		protected override void cmdDummyServer() {
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerUserRecoverAp(this) ) );
				phase++;
				break;
			case 1:
				// A result of another type becomes null here, so jsonResult is null and the
				// getters report -1.
				__jsonResult = lastRequest.result as SimJsonUserRecoverAp;
				Done( __jsonResult );
				break;
			}
		}

		protected override int GetResCode() {
			// -1 marks a missing result; a real response supplies res instead.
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

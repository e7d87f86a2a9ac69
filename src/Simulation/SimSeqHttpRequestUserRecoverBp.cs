/*
 * Request sequence for UserRecoverBp, shaped like the UserRecoverAp one. An assigned type is sent
 * as a form field. The reply is parsed by Deserialize or, in dummy mode, taken from
 * SimSeqDummyServerUserRecoverBp in phase 1. It is stored in jsonResult for the res, msg and stat
 * getters.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// UserRecoverBp.
	/// </summary>
	public class SimSeqHttpRequestUserRecoverBp : SimSeqHttpRequestBase {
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
		private SimJsonUserRecoverBp __jsonResult;
		public SimJsonUserRecoverBp jsonResult {
			get {
				return __jsonResult;
			}
		}

		protected override string url {
			get {
				return "/socialsv/game/UserRecoverBp.do";
			}
		}

		private SysCommandRequest request_;

		/// <summary>
		/// リクエストのフィールドをセットアップ.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest) {
			// Assigning type = 0 still sends "0", because the set flag rather than the value
			// decides whether the field is added.
			if (__type__set) {
				httpRequest.AddField("type", __type.ToString());
			}
		}

		/// <summary>
		/// デシリアライズ処理.
		/// </summary>
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonUserRecoverBpSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		/// <summary>
		/// ダミーサーバー処理.実際にシーケンスの中で実行するのはこっち.
		/// </summary>
		protected override void cmdDummyServer() {
			switch( phase ) {
			case 0:
				// Phase 0 starts the dummy server sequence and moves to phase 1, where its result
				// is collected.
				WaitSequence( setupDummyServer_( new SimSeqDummyServerUserRecoverBp(this) ) );
				phase++;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonUserRecoverBp;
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
			// A missing result gives an empty message rather than null.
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

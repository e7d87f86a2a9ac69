/*
 * Builds the profile HTTP request, which sends no parameters, and holds its parsed SimJsonProfile
 * reply. Deserialize, or the two-phase cmdDummyServer in dummy-server mode, stores the reply in
 * __jsonResult. The three getters return -1 or empty text when nothing is stored, and otherwise
 * the reply's res, msg and stat.
 */
using DRAROTEC;

namespace Simulation{
	/**
	 * プロフィール取得
	 */
	public class SimSeqHttpRequestProfile : SimSeqHttpRequestBase {
		private SimJsonProfile __jsonResult = null;
		private SysCommandRequest request_;
		//========================================================
		//response
		//========================================================
		/**	SimJsonProfile	*/
		public SimJsonProfile jsonResult { get { return __jsonResult; } }

		//httpリクエストのURL
		protected override string url { 
			get { 
				return "/socialsv/game/option/Profile.do";
			}
		}
		//フィールドを設定する
		protected override void setupField_( SysHttpRequest httpRequest ) {
		}
		//デシリアライズ
		protected override object Deserialize( string __jsonText ) {
			__jsonResult = SimJsonProfileSerializer.DeserializeJsonReader( new SysJsonReader(__jsonText) );
			return __jsonResult;
		}
		//ダミーサーバー実行
		protected override void cmdDummyServer() {
			// Phase 0 starts SimSeqDummyServerProfile and waits on it. Phase 1 takes its result,
			// which is null if that result is not a SimJsonProfile, and completes with it.
			switch (phase) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerProfile( this ) ) );
				++phase;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonProfile;
				Done( __jsonResult );
				break;
			}
		}
		//返ってきたコードを取得
		protected override int GetResCode () {
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.res;
		}
		//返ってきたエラーメッセージを取得
		protected override string GetErrorMessage () {
			if( __jsonResult == null ) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		//返ってきたステータスを取得
		protected override int GetResStatus () {
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}

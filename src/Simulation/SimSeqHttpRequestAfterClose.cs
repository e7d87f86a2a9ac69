using DRAROTEC;

namespace Simulation
{
    // @fit post アフター全閉通知
    // @fit input account 売上アカウント ※デバッグの為数値固定 [ 1 ]
    // @fit input uuid IndividuallyUUID (ゲームID)
    // @fit input platform プラットフォーム 1:iOS, 2:Android
    // @fit input device 端末識別用ID
    // @fit output res 問い合わせ結果（0：成功、1：端末ID不正、2：引数不正）
    // @fit output stat 状態（0：未入場、1：入場中、13:デモ画面表示中、10：ゲーム画面表示中、 16:メモリ中断中、19:スキル選択中、11:メモリ中Intent起動中、12:Intent起動中）【小さいほど押し出し優先】
    // @fit output status_code サーバステータスコード
    // @fit output msg サーバメッセージ
    // @fit output description 追加文章
    // @fit output user_name ユーザー名
    // @fit output cp_buy チケットの保持数
    // @fit output is_applied 保持CPぶんのリロード抽選を受けたかどうか
    // @fit output can_apply リロード可否

    /** HTTPリクエスト */
    public class SimSeqHttpRequestAfterClose : SimSeqHttpRequestBase
    {
        /** 売上アカウント ※デバッグの為数値固定 [ 1 ] */
        private string __account;
        /// <summary>
        /// Each input has a set flag, and setupField_ sends only the fields that were assigned.
        /// Assigning null still marks the field as set.
        /// </summary>
        private bool __account__set;
        public string account {
            get {
                return __account;
            }
            set {
                __account = value;
                __account__set = true;
            }
        }

        /** IndividuallyUUID (ゲームID) */
        private string __uuid;
        private bool __uuid__set;
        public string uuid {
            get {
                return __uuid;
            }
            set {
                __uuid = value;
                __uuid__set = true;
            }
        }

        /** プラットフォーム 1:iOS, 2:Android */
        private int __platform;
        private bool __platform__set;
        public int platform {
            get {
                return __platform;
            }
            set {
                __platform = value;
                __platform__set = true;
            }
        }

        /** 端末識別用ID */
        private string __device;
        private bool __device__set;
        public string device {
            get {
                return __device;
            }
            set {
                __device = value;
                __device__set = true;
            }
        }

        /** JSON取得結果 ※ SimJsonAfterClose コード */
        private SimJsonAfterClose __jsonResult;
        public SimJsonAfterClose jsonResult {
            get {
                return __jsonResult;
            }
        }

        /** 問い合わせURL */
        protected override string url {
            get {
                return "/socialsv/game/account/AfterClose.do";
            }
        }

        /** 送信処理 */
        private SysCommandRequest request_;

        /** http フィールド変数の設定 */
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__account__set) {
                // ToString is called on the value, so a string field that was set to null throws
                // here.
                httpRequest.AddField("account", __account.ToString());
            }
            if (__uuid__set) {
                httpRequest.AddField("uuid", __uuid.ToString());
            }
            if (__platform__set) {
                // platform goes out as its decimal text, for example 2 is sent as "2".
                httpRequest.AddField("platform", __platform.ToString());
            }
            if (__device__set) {
                httpRequest.AddField("device", __device.ToString());
            }
        }

        /** JSON デシリアライズ */
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonAfterCloseSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /** コマンド処理関数 */
        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                // Phase 0 starts the offline server and waits for it. Phase 1 then picks up its
                // result, so the increment has to come after WaitSequence.
                WaitSequence(setupDummyServer_(new SimSeqDummyServerAfterClose(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonAfterClose;
                Done(__jsonResult);
                break;
            }
        }

        protected override int GetResCode()
        {
            // -1 marks that there is no response yet, which keeps it apart from the server's 0 for
            // success.
            if (__jsonResult == null) {
                return -1;
            }
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if (__jsonResult == null) {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            if (__jsonResult == null) {
                return -1;
            }
            return __jsonResult.stat;
        }
    }
}

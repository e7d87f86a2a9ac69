/*
 * Sends the alchemy trade-count reset call with one optional alchemyId field and keeps the parsed
 * response. A field is added to the HTTP request only after its setter has run. Deserialize parses
 * the reply with SimJsonAlchemyResetTradeCountSerializer and stores it, and the result getters
 * read that stored object. cmdDummyServer offers a local path, in two phases, that takes its
 * result from SimSeqDummyServerAlchemyResetTradeCount instead.
 */
using DRAROTEC;

namespace Simulation
{
    // @fit post アルケミー交換更新回数減少
    // @fit input alchemyId アルケミーマスタにて一意になるID
    // @fit output res 問い合わせ結果（0：成功、1：端末ID不正、2：引数不正）
    // @fit output stat 状態（0：未入場、1：入場中、13:デモ画面表示中、10：ゲーム画面表示中、 16:メモリ中断中、19:スキル選択中、11:メモリ中Intent起動中、12:Intent起動中）【小さいほど押し出し優先】
    // @fit output msg サーバメッセージ
    // @fit output restRestTrade 交換回数

    /** HTTPリクエスト */
    public class SimSeqHttpRequestAlchemyResetTradeCount : SimSeqHttpRequestBase
    {
        /** アルケミーマスタにて一意になるID */
        private int __alchemyId;
        /// <summary>
        /// Records whether alchemyId was assigned, so an explicit 0 is sent while an untouched
        /// property sends nothing.
        /// </summary>
        private bool __alchemyId__set;
        public int alchemyId {
            get {
                return __alchemyId;
            }
            set {
                __alchemyId = value;
                __alchemyId__set = true;
            }
        }

        /** JSON取得結果 ※ SimJsonAlchemyResetTradeCount コード */
        private SimJsonAlchemyResetTradeCount __jsonResult;
        public SimJsonAlchemyResetTradeCount jsonResult {
            get {
                return __jsonResult;
            }
        }

        /** 問い合わせURL */
        protected override string url {
            get {
                return "/socialsv/game/alchemy/AlchemyResetTradeCount.do";
            }
        }

        /** 送信処理 */
        private SysCommandRequest request_;

        /** http フィールド変数の設定 */
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if (__alchemyId__set) {
                httpRequest.AddField("alchemyId", __alchemyId.ToString());
            }
        }

        /** JSON デシリアライズ */
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonAlchemyResetTradeCountSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /** コマンド処理関数 */
        protected override void cmdDummyServer()
        {
            // Phase 0 starts the dummy server and waits on it, and once phase is 1 its result is
            // taken. The as-cast yields null if that result is of another type, and the getters
            // below then report -1 and an empty message.
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerAlchemyResetTradeCount(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonAlchemyResetTradeCount;
                Done(__jsonResult);
                break;
            }
        }

        /// <summary>
        /// A return of -1 marks that no response has been stored yet.
        /// </summary>
        protected override int GetResCode()
        {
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

/*
 * Issues the battle-record detail request and keeps the parsed SimJsonPvPRecordDetail reply. id
 * and type go out as form fields only after their setters have run, and the reply text is parsed
 * into jsonResult. On the dummy-server path, SimSeqDummyServerPvPRecordDetail finishes with a
 * default detail object.
 */
using DRAROTEC;

namespace Simulation {
    /**
     * ダミーサーバー処理
	 * 
     */
    public class SimSeqDummyServerPvPRecordDetail : SimSeqHttpDummyServerBase {
        private SimSeqHttpRequestPvPRecordDetail request_;

        public SimSeqDummyServerPvPRecordDetail(SimSeqHttpRequestPvPRecordDetail request) {
            request_ = request;
        }

        protected override void cmdEntry() {
            // The default detail has an empty wave array and a new detail object with empty
            // strings, zero ranks and zero time.
            SimJsonPvPRecordDetail data = new SimJsonPvPRecordDetail();
            Done(data);
        }
    }

    /**
     * clientから呼ばれるリクエストの定義を元に生成したコード(戦闘記録の詳細を取得)
     */
    public class SimSeqHttpRequestPvPRecordDetail
        : SimSeqHttpRequestBase {
        private long __id;
        /// <summary>
        /// Set by the id setter and checked in setupField_, so id=0 is sent if id was assigned and
        /// left out if it never was.
        /// </summary>
        private bool __id__set;
        private int __type;
        private bool __type__set;
        private SimJsonPvPRecordDetail __jsonResult;

        private SysCommandRequest request_;

        public SimSeqHttpRequestPvPRecordDetail() {
        }

        public long id {
            get { return __id; }
            set {
                __id = value;
                __id__set = true;
            }
        }

        public int type {
            get { return __type; }
            set {
                __type = value;
                __type__set = true;
            }
        }

        public SimJsonPvPRecordDetail jsonResult {
            get { return __jsonResult; }
        }

        protected override string url {
            get { return "/socialsv/game/pvp/PvPRecordDetail.do"; }
        }

        protected override void setupField_(SysHttpRequest httpRequest) {
            // id is a long, so its full 64-bit value is written as text. For id 12345678901 the
            // field reads id=12345678901.
            if (__id__set)		httpRequest.AddField("id", __id.ToString());
            if (__type__set)		httpRequest.AddField("type", __type.ToString());
        }

        protected override object Deserialize(string __jsonText) {
            __jsonResult = SimJsonPvPRecordDetailSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        protected override void cmdDummyServer() {
            // Uses the same two-phase flow as the other requests: start the dummy sequence, then
            // read lastRequest.result on a later call.
            switch (phase) {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPRecordDetail(this)));
                    ++phase;
                    break;
                case 1:
                    __jsonResult = lastRequest.result as SimJsonPvPRecordDetail;
                    Done(__jsonResult);
                    break;
            }
        }

        protected override int GetResCode() {
            return (__jsonResult == null)? -1 : __jsonResult.res;
        }

        protected override string GetErrorMessage() {
            return (__jsonResult == null)? string.Empty : __jsonResult.msg;
        }

        protected override int GetResStatus() {
            return (__jsonResult == null)? -1 : __jsonResult.stat;
        }
    }

}

/*
 * Issues the battle-record history request, which sends no form fields, and keeps the parsed
 * SimJsonPvPRecord reply. On the dummy-server path, cmdDummyServer runs
 * SimSeqDummyServerPvPRecord, whose cmdEntry finishes with a default record. That record has res
 * and stat of 0 and empty lists.
 */
using DRAROTEC;

namespace Simulation {
    /**
     * ダミーサーバー処理
	 * 
     */
    public class SimSeqDummyServerPvPRecord : SimSeqHttpDummyServerBase {
        private SimSeqHttpRequestPvPRecord request_;

        public SimSeqDummyServerPvPRecord(SimSeqHttpRequestPvPRecord request) {
            request_ = request;
        }

        protected override void cmdEntry() {
            // A freshly built record has res 0, stat 0, an empty msg and zero-length attack and
            // defense arrays.
            SimJsonPvPRecord data = new SimJsonPvPRecord();
            Done(data);
        }
    }

    /**
    * clientから呼ばれるリクエストの定義を元に生成したコード(戦績の履歴を取得)
     */
    public class SimSeqHttpRequestPvPRecord
		: SimSeqHttpRequestBase {
        private SimJsonPvPRecord __jsonResult;

        private SysCommandRequest request_;

        public SimSeqHttpRequestPvPRecord() {
        }
        public SimJsonPvPRecord jsonResult {
            get { return __jsonResult; }
        }

        protected override string url {
            get { return "/socialsv/game/pvp/PvPRecord.do"; }
        }

        protected override void setupField_(SysHttpRequest httpRequest) {
        }

        protected override object Deserialize(string __jsonText) {
            __jsonResult = SimJsonPvPRecordSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }
        protected override void cmdDummyServer() {
            switch (phase) {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPRecord(this)));
                    ++phase;
                    break;
                case 1:
                    // If the dummy result is not a SimJsonPvPRecord, the cast gives null and
                    // GetResCode then returns -1.
                    __jsonResult = lastRequest.result as SimJsonPvPRecord;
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

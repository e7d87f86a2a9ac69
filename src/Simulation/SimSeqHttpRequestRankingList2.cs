/*
 * Builds the ranking-list request: callers set round and range, setupField_ copies only the values
 * that were set into the HTTP form, and the response is parsed into a SimJsonRankingList2. On the
 * dummy path, cmdDummyServer goes through two phases. It first waits on a
 * SimSeqDummyServerRankingList2 created for this request, then takes the finished request's result
 * as the response. The Get overrides report codes from whichever response was stored last.
 */
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimSeqHttpRequestRankingList2 : SimSeqHttpRequestBase {
    // - 宣言 - 
    private int                             __round;
    /// <summary>
    /// Each set flag records whether its property was ever assigned. A value of 0 set explicitly is
    /// sent, while an unassigned one is left out of the form.
    /// </summary>
    private bool                            __round__set;
    private int                             __range;
    private bool                            __range__set;
    private SimJsonRankingList2             __jsonResult;

    // 実際にリクエストを送る開発用クラス
    private SysCommandRequest               request_;

    // コンストラクタ
    public SimSeqHttpRequestRankingList2()
    {
    }




    // - プロパティ - 
    // 計算を行うまでの周回数
    public int round {
        get { return this.__round; }
        set {
            this.__round = value;
            this.__round__set = true;
        }
    }
    // 順位検索の範囲
    public int range {
        get { return this.__range; }
        set {
            this.__range = value;
            this.__range__set = true;
        }
    }



    // 返ってきたデータのレスポンス
    public SimJsonRankingList2 jsonResult {
        get { return this.__jsonResult; }
    }





    protected override string url {
        get { return "/socialsv/game/ranking/RankingListTop2.do"; }
    }



    protected override void setupField_(SysHttpRequest httpRequest) {
        if(this.__round__set) {
            httpRequest.AddField("round", this.__round.ToString());
        }
        if(this.__range__set) {
            httpRequest.AddField("range", this.__range.ToString());
        }
    }

    protected override object Deserialize(string __jsonText) {
        this.__jsonResult = SimJsonRankingList2Serializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return this.__jsonResult;
    }

    // ------------------------------------------------------------------------
    // Command : Request -> DummyServer
    // ------------------------------------------------------------------------
    protected override void cmdDummyServer() {
        // Phase 0 starts the dummy server and advances. Phase 1 runs on a later call and reads
        // lastRequest.result, so the phases must run in that order.
        switch(phase) {
        //--------------------------------------------------------------------
        case 0: // infraServer -> request
            //- ダミーサーバ選択設定 -
            WaitSequence(setupDummyServer_(new SimSeqDummyServerRankingList2(this)));
            this.phase++;
            break;
        //--------------------------------------------------------------------
        case 1: // infraServer -> request
            // jsonデータを整形してcacheに格納
            this.__jsonResult = this.lastRequest.result as SimJsonRankingList2;

            // The as cast yields null when the result is not a SimJsonRankingList2, and Done then
            // receives null.
            Done(this.__jsonResult);
            break;
        }
    }





    /// <summary>
    /// Before any response is stored, res and stat report -1 and the message is empty.
    /// </summary>
    protected override int GetResCode() {
        if(this.__jsonResult == null) {
            return -1;
        }
        return this.__jsonResult.res;
    }
    protected override string GetErrorMessage() {
        if(this.__jsonResult == null) {
            return string.Empty;
        }
        return this.__jsonResult.msg;
    }
    protected override int GetResStatus() {
        if(this.__jsonResult == null) {
            return -1;
        }
        return this.__jsonResult.stat;
    }

}
}

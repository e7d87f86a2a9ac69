/*
 * Builds the record-detail request, sending an id and a type as form fields and parsing the reply
 * into a SimJsonRecordDetail. Deserialize stores the parsed reply for the jsonResult property and
 * the status getters. On the dummy path, cmdDummyServer instead waits on a
 * SimSeqDummyServerRecordDetail and stores the finished request's result. Either way, the getters
 * read the most recent stored response.
 */
using System;
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimSeqHttpRequestRecordDetail : SimSeqHttpRequestBase {
    // - 宣言 - 
    private Int64                           __id;
    /// <summary>
    /// These flags tell an explicit 0 apart from a value never assigned, and only flagged values
    /// are added to the form.
    /// </summary>
    private bool                            __id__set;
    private int                             __type;
    private bool                            __type__set;
    private SimJsonRecordDetail             __jsonResult;

    // 実際にリクエストを送る開発用クラス
    private SysCommandRequest               request_;

    // コンストラクタ
    public SimSeqHttpRequestRecordDetail()
    {
    }




    // - プロパティ - 
    // アクションログ参照用ID。また相手のログを見る際にはuser_idを入れます。
    public Int64 id {
        get { return this.__id; }
        set {
            this.__id = value;
            this.__id__set = true;
        }
    }
    // 0:自分の行動記録を見る。1:相手の行動記録を見る。
    public int type {
        get { return this.__type; }
        set {
            this.__type = value;
            this.__type__set = true;
        }
    }



    // 返ってきたデータのレスポンス
    public SimJsonRecordDetail jsonResult {
        get { return this.__jsonResult; }
    }





    protected override string url {
        get { return "/socialsv/game/pvp/RecordDetail.do"; }
    }



    protected override void setupField_(SysHttpRequest httpRequest) {
        if(this.__id__set) {
            // id is a 64-bit value, so a large id such as 5000000000 is sent in full as text.
            httpRequest.AddField("id", this.__id.ToString());
        }
        if(this.__type__set) {
            httpRequest.AddField("type", this.__type.ToString());
        }
    }

    protected override object Deserialize(string __jsonText) {
        this.__jsonResult = SimJsonRecordDetailSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return this.__jsonResult;
    }

    // ------------------------------------------------------------------------
    // Command : Request -> DummyServer
    // ------------------------------------------------------------------------
    protected override void cmdDummyServer() {
        // The two phases run on separate calls. Phase 0 registers the dummy server for this
        // request and increments phase, and phase 1 collects its result.
        switch(phase) {
        //--------------------------------------------------------------------
        case 0: // infraServer -> request
            //- ダミーサーバ選択設定 -
            WaitSequence(setupDummyServer_(new SimSeqDummyServerRecordDetail(this)));
            this.phase++;
            break;
        //--------------------------------------------------------------------
        case 1: // infraServer -> request
            // jsonデータを整形してcacheに格納
            this.__jsonResult = this.lastRequest.result as SimJsonRecordDetail;

            Done(this.__jsonResult);
            break;
        }
    }





    /// <summary>
    /// Returns -1 while no response has been stored, for example if the result in phase 1 was not a
    /// SimJsonRecordDetail.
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

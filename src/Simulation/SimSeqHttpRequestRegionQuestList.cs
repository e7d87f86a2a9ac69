/*
 * Builds the region quest list request, sending x and y positions as form fields and parsing the
 * reply into a SimJsonRegionQuestList. Each position is sent only if its setter ran. Parsed
 * replies and dummy-server replies are stored in one field, which jsonResult and the status
 * getters read.
 */
using System.Globalization;
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimSeqHttpRequestRegionQuestList : SimSeqHttpRequestBase {
    // - 宣言 - 
    private float                           __pos_x;
    /// <summary>
    /// Tracks whether pos_x was assigned, so a position of 0.0 that was set is still sent while an
    /// unset one is omitted.
    /// </summary>
    private bool                            __pos_x__set;
    private float                           __pos_y;
    private bool                            __pos_y__set;
    private SimJsonRegionQuestList          __jsonResult;

    // 実際にリクエストを送る開発用クラス
    private SysCommandRequest               request_;

    // コンストラクタ
    public SimSeqHttpRequestRegionQuestList()
    {
    }




    // - プロパティ - 
    // コアNPCからのポジション x座標
    public float pos_x {
        get { return this.__pos_x; }
        set {
            this.__pos_x = value;
            this.__pos_x__set = true;
        }
    }
    // コアNPCからのポジション y座標
    public float pos_y {
        get { return this.__pos_y; }
        set {
            this.__pos_y = value;
            this.__pos_y__set = true;
        }
    }



    // 返ってきたデータのレスポンス
    public SimJsonRegionQuestList jsonResult {
        get { return this.__jsonResult; }
    }





    protected override string url {
        get { return "/socialsv/game/quest/RegionQuestList.do"; }
    }



    /// <summary>
    /// Either coordinate can be sent alone. With only pos_y set to 2.5, the form holds just pos_y
    /// "2.5".
    /// </summary>
    protected override void setupField_(SysHttpRequest httpRequest) {
        if(this.__pos_x__set) {
            // The float is formatted with the invariant culture, so 1.5
            // is always sent as "1.5".
            httpRequest.AddField("pos_x", this.__pos_x.ToString(CultureInfo.InvariantCulture));
        }
        if(this.__pos_y__set) {
            // The y coordinate is formatted with the invariant culture in the same way as x.
            httpRequest.AddField("pos_y", this.__pos_y.ToString(CultureInfo.InvariantCulture));
        }
    }

    protected override object Deserialize(string __jsonText) {
        this.__jsonResult = SimJsonRegionQuestListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return this.__jsonResult;
    }

    // ------------------------------------------------------------------------
    // Command : Request -> DummyServer
    // ------------------------------------------------------------------------
    protected override void cmdDummyServer() {
        // Phase 0 waits on a SimSeqDummyServerRegionQuestList for this request and advances. The
        // next call, in phase 1, reads lastRequest.result.
        switch(phase) {
        //--------------------------------------------------------------------
        case 0: // infraServer -> request
            //- ダミーサーバ選択設定 -
            WaitSequence(setupDummyServer_(new SimSeqDummyServerRegionQuestList(this)));
            this.phase++;
            break;
        //--------------------------------------------------------------------
        case 1: // infraServer -> request
            // jsonデータを整形してcacheに格納
            this.__jsonResult = this.lastRequest.result as SimJsonRegionQuestList;

            // A result of another type becomes null through the as cast, and that null is what
            // Done receives.
            Done(this.__jsonResult);
            break;
        }
    }





    /// <summary>
    /// A return of -1 here means no response has been stored yet. The three getters share this null
    /// check, so they agree on whether a response exists.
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

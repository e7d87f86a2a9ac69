/*
 * Builds the account registration request, whose only form value is platform, and parses the reply
 * into a SimJsonRegistAccount. Deserialize stores the parsed reply. On the dummy path,
 * cmdDummyServer instead waits on a SimSeqDummyServerRegistAccount and stores the finished
 * request's result. jsonResult and the status getters read whichever response was stored last.
 */
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimSeqHttpRequestRegistAccount : SimSeqHttpRequestBase {
    // - 宣言 - 
    private int                             __platform;
    /// <summary>
    /// Set by the platform setter, so platform 0 assigned explicitly is sent as "0" while a
    /// platform never assigned is left out.
    /// </summary>
    private bool                            __platform__set;
    private SimJsonRegistAccount            __jsonResult;

    // 実際にリクエストを送る開発用クラス
    private SysCommandRequest               request_;

    // コンストラクタ
    public SimSeqHttpRequestRegistAccount()
    {
    }




    // - プロパティ - 
    // デバイスプラットフォーム(0:iOS / 1:android)
    public int platform {
        get { return this.__platform; }
        set {
            this.__platform = value;
            this.__platform__set = true;
        }
    }



    // 返ってきたデータのレスポンス
    public SimJsonRegistAccount jsonResult {
        get { return this.__jsonResult; }
    }





    protected override string url {
        get { return "/socialsv/game/account/RegistAccount.do"; }
    }



    protected override void setupField_(SysHttpRequest httpRequest) {
        if(this.__platform__set) {
            httpRequest.AddField("platform", this.__platform.ToString());
        }
    }

    protected override object Deserialize(string __jsonText) {
        this.__jsonResult = SimJsonRegistAccountSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return this.__jsonResult;
    }

    // ------------------------------------------------------------------------
    // Command : Request -> DummyServer
    // ------------------------------------------------------------------------
    protected override void cmdDummyServer() {
        // Phase 0 and phase 1 run on separate calls. The first starts the dummy server, and the
        // second takes its result, which becomes null if it is not a SimJsonRegistAccount.
        switch(phase) {
        //--------------------------------------------------------------------
        case 0: // infraServer -> request
            //- ダミーサーバ選択設定 -
            WaitSequence(setupDummyServer_(new SimSeqDummyServerRegistAccount(this)));
            this.phase++;
            break;
        //--------------------------------------------------------------------
        case 1: // infraServer -> request
            // jsonデータを整形してcacheに格納
            this.__jsonResult = this.lastRequest.result as SimJsonRegistAccount;

            Done(this.__jsonResult);
            break;
        }
    }





    /// <summary>
    /// Without a stored response, res and stat are -1 and the message is empty.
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

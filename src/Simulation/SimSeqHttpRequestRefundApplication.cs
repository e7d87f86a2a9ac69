/*
 * Builds the refund application request from six optional form values (mail, name, account, uuid,
 * platform and device) and parses the reply into a SimJsonRefundApplication. Each property setter
 * stores its value and marks it as set. setupField_ then adds only the marked values to the HTTP
 * form, in a fixed order. Deserialize and the dummy path in cmdDummyServer both store the response
 * that jsonResult and the status getters read.
 */
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimSeqHttpRequestRefundApplication : SimSeqHttpRequestBase {
    // - 宣言 - 
    private string                          __mail;
    /// <summary>
    /// There is one flag per property. A property never assigned is omitted from the form entirely,
    /// while one assigned an empty string is sent as an empty field.
    /// </summary>
    private bool                            __mail__set;
    private string                          __name;
    private bool                            __name__set;
    private string                          __account;
    private bool                            __account__set;
    private string                          __uuid;
    private bool                            __uuid__set;
    private int                             __platform;
    private bool                            __platform__set;
    private string                          __device;
    private bool                            __device__set;
    private SimJsonRefundApplication        __jsonResult;

    // 実際にリクエストを送る開発用クラス
    private SysCommandRequest               request_;

    // コンストラクタ
    public SimSeqHttpRequestRefundApplication()
    {
    }




    // - プロパティ - 
    // メールアドレス
    public string mail {
        get { return this.__mail; }
        set {
            this.__mail = value;
            this.__mail__set = true;
        }
    }
    // 氏名
    public string name {
        get { return this.__name; }
        set {
            this.__name = value;
            this.__name__set = true;
        }
    }
    // アカウント
    public string account {
        get { return this.__account; }
        set {
            this.__account = value;
            this.__account__set = true;
        }
    }
    // 機種ユーザID(ex:IMEI)
    public string uuid {
        get { return this.__uuid; }
        set {
            this.__uuid = value;
            this.__uuid__set = true;
        }
    }
    // プラットフォーム 0:iOS 1:android
    public int platform {
        get { return this.__platform; }
        set {
            this.__platform = value;
            this.__platform__set = true;
        }
    }
    // 機種
    public string device {
        get { return this.__device; }
        set {
            this.__device = value;
            this.__device__set = true;
        }
    }



    // 返ってきたデータのレスポンス
    public SimJsonRefundApplication jsonResult {
        get { return this.__jsonResult; }
    }





    protected override string url {
        get { return "/socialsv/game/account/RefundApplication.do"; }
    }



    /// <summary>
    /// Fields are added in declaration order. For example, with only mail and platform set to 1,
    /// the form gets mail and then platform "1", and nothing else.
    /// </summary>
    protected override void setupField_(SysHttpRequest httpRequest) {
        if(this.__mail__set) {
            // A string property set to null is still flagged, and calling ToString on it here
            // throws a NullReferenceException, so any value that is set must be non-null.
            httpRequest.AddField("mail", this.__mail.ToString());
        }
        if(this.__name__set) {
            httpRequest.AddField("name", this.__name.ToString());
        }
        if(this.__account__set) {
            httpRequest.AddField("account", this.__account.ToString());
        }
        if(this.__uuid__set) {
            httpRequest.AddField("uuid", this.__uuid.ToString());
        }
        if(this.__platform__set) {
            // platform is the only integer field and is sent through int.ToString.
            httpRequest.AddField("platform", this.__platform.ToString());
        }
        if(this.__device__set) {
            httpRequest.AddField("device", this.__device.ToString());
        }
    }

    protected override object Deserialize(string __jsonText) {
        this.__jsonResult = SimJsonRefundApplicationSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return this.__jsonResult;
    }

    // ------------------------------------------------------------------------
    // Command : Request -> DummyServer
    // ------------------------------------------------------------------------
    protected override void cmdDummyServer() {
        // Phase 0 hands a SimSeqDummyServerRefundApplication bound to this request to
        // setupDummyServer_ and waits on it. Phase 1, on a later call, reads the finished
        // request's result.
        switch(phase) {
        //--------------------------------------------------------------------
        case 0: // infraServer -> request
            //- ダミーサーバ選択設定 -
            WaitSequence(setupDummyServer_(new SimSeqDummyServerRefundApplication(this)));
            this.phase++;
            break;
        //--------------------------------------------------------------------
        case 1: // infraServer -> request
            // jsonデータを整形してcacheに格納
            this.__jsonResult = this.lastRequest.result as SimJsonRefundApplication;

            // If lastRequest.result is not a SimJsonRefundApplication, the as cast stores null and
            // Done is given null.
            Done(this.__jsonResult);
            break;
        }
    }





    /// <summary>
    /// While no response is stored, res and stat read as -1 and the message as an empty string.
    /// status_code and description are reachable only through jsonResult.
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

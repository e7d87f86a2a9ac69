/*
 * Describes the quest scenario-read HTTP call. questId is sent as a form field only if it was
 * assigned, and the reply is parsed into jsonResult by SimJsonQuestScenarioReadSerializer. The
 * code, message and status getters fall back to -1 or an empty string while no reply is held.
 * cmdDummyServer gets the reply from SimSeqDummyServerQuestScenarioRead in two phases instead.
 */
using DRAROTEC;

namespace Simulation {
public class SimSeqHttpRequestQuestScenarioRead : SimSeqHttpRequestBase {
    private SysCommandRequest request_;
    

    private int __questId;
    /// <summary>
    /// Becomes true once questId is assigned, even with 0; setupField_ sends the field only then.
    /// </summary>
    private bool __questId__set;
    public int questId { get{ return __questId; } set{ __questId = value; __questId__set=true; } }

    private SimJsonQuestScenarioRead __jsonResult;
    public SimJsonQuestScenarioRead jsonResult {
        get { return __jsonResult; }
    }

    protected override string url {
        get { return "/socialsv/game/quest/QuestScenarioRead.do"; }
    }
    
    protected override void setupField_(SysHttpRequest httpRequest) {
        if (__questId__set) {
            httpRequest.AddField("questId", __questId.ToString());
        }
    }
    
    protected override object Deserialize (string __jsonText) {
        return __jsonResult = SimJsonQuestScenarioReadSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
    }
    
    protected override void cmdDummyServer() {
        switch(phase) {
        case 0:
            WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestScenarioRead(this)));
            ++phase; break;
        case 1:
            // A result of any other type leaves jsonResult null, so the getters fall back to -1
            // and an empty message.
            __jsonResult = lastRequest.result as SimJsonQuestScenarioRead;
            Done(__jsonResult);
            break;
        }
    }
    
    protected override int GetResCode() {
        if (__jsonResult == null) {
            return -1;
        }
        return __jsonResult.res;
    }
    
    protected override string GetErrorMessage() {
        if (__jsonResult == null) {
            return string.Empty;
        }
        return __jsonResult.msg;
    }
    
    protected override int GetResStatus() {
        if (__jsonResult == null) {
            return -1;
        }
        return __jsonResult.stat;
    }

}
}

/*
 * Describes one guild scout delete request with an optional id, a fixed endpoint path and a reply
 * parsed into SimJsonGuildScoutDelete. The id is sent only after it has been assigned. On the
 * dummy server path, SimSeqDummyServerGuildScoutDelete supplies the reply. Until a reply exists,
 * the res, msg and stat getters return -1, an empty string and -1.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildScoutDelete : SimSeqHttpRequestBase
{
    private int __id;
    /// <summary>
    /// Records any assignment to id, so an explicit 0 is still sent.
    /// </summary>
    private bool __id__set;
    public int id
    {
        get
        {
            return __id;
        }
        set
        {
            __id = value;
            __id__set = true;
        }
    }
    private SimJsonGuildScoutDelete __jsonResult;
    public SimJsonGuildScoutDelete jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildScoutDelete()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildScoutDelete.do";
        }
    }
    protected override void setupField_(SysHttpRequest httpRequest)
    {
        if (__id__set) {
            // An id of 42 goes out as the text "42".
            httpRequest.AddField("id", __id.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        // Keeps the parsed reply for jsonResult and for the getters.
        __jsonResult = SimJsonGuildScoutDeleteSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 starts the dummy server through WaitSequence and advances. Phase 1 adopts its
        // result, which is null unless it is a SimJsonGuildScoutDelete.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildScoutDelete(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildScoutDelete;
                Done(__jsonResult);
                break;
        }
    }
    protected override int GetResCode()
    {
        return __jsonResult == null ? -1 : __jsonResult.res;
    }
    protected override string GetErrorMessage()
    {
        return __jsonResult == null ? string.Empty : __jsonResult.msg;
    }
    protected override int GetResStatus()
    {
        return __jsonResult == null ? -1 : __jsonResult.stat;
    }
}
}

/*
 * Describes one guild scout cancel request with an optional id, a fixed endpoint path and a reply
 * parsed into SimJsonGuildScoutCancel. Assigning id marks it for sending, and an unassigned id
 * adds no field. The dummy server path uses SimSeqDummyServerGuildScoutCancel for the reply. While
 * no reply is stored, the res, msg and stat getters give -1, an empty string and -1.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildScoutCancel : SimSeqHttpRequestBase
{
    private int __id;
    /// <summary>
    /// Becomes true on the first assignment to id and stays true afterwards.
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
    private SimJsonGuildScoutCancel __jsonResult;
    public SimJsonGuildScoutCancel jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildScoutCancel()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildScoutCancel.do";
        }
    }
    protected override void setupField_(SysHttpRequest httpRequest)
    {
        if (__id__set) {
            httpRequest.AddField("id", __id.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        // Stores the parsed reply for jsonResult and the status getters.
        __jsonResult = SimJsonGuildScoutCancelSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 hands the dummy server sequence to WaitSequence and advances. Phase 1 takes its
        // result, or null if it is of another type.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildScoutCancel(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildScoutCancel;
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

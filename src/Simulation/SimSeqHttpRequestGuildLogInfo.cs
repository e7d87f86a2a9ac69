/*
 * Describes one guild log info request: its optional lastLogId and type fields, its endpoint path,
 * and how its reply becomes a SimJsonGuildLogInfo. Setting a property marks it, and only marked
 * fields are sent. On the dummy server path, the result comes from SimSeqDummyServerGuildLogInfo
 * instead of from parsing.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildLogInfo : SimSeqHttpRequestBase
{
    private long __lastLogId;
    /// <summary>
    /// Records that lastLogId was assigned, so an explicit 0 is still sent while an unassigned
    /// value sends nothing.
    /// </summary>
    private bool __lastLogId__set;
    public long lastLogId
    {
        get
        {
            return __lastLogId;
        }
        set
        {
            __lastLogId = value;
            __lastLogId__set = true;
        }
    }
    private int __type;
    private bool __type__set;
    public int type
    {
        get
        {
            return __type;
        }
        set
        {
            __type = value;
            __type__set = true;
        }
    }
    private SimJsonGuildLogInfo __jsonResult;
    public SimJsonGuildLogInfo jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildLogInfo()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildLogInfo.do";
        }
    }
    protected override void setupField_(SysHttpRequest httpRequest)
    {
        if (__lastLogId__set) {
            // Values go out as decimal text, so lastLogId 120 is sent as "120".
            httpRequest.AddField("lastLogId", __lastLogId.ToString());
        }
        if (__type__set) {
            httpRequest.AddField("type", __type.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        // Stores the parsed result so jsonResult and the status getters can read it later.
        __jsonResult = SimJsonGuildLogInfoSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 hands the dummy server sequence to WaitSequence and advances. Phase 1 takes
        // lastRequest.result, and the as cast gives null if that is not a SimJsonGuildLogInfo.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildLogInfo(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildLogInfo;
                Done(__jsonResult);
                break;
        }
    }
    protected override int GetResCode()
    {
        // Returns -1 until a result exists, and the status and message getters below follow the
        // same rule.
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

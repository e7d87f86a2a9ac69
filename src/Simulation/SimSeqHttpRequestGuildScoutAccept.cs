/*
 * Describes one guild scout accept request with an optional id, a fixed endpoint path and a reply
 * parsed into SimJsonGuildScoutAccept. Assigning id marks it, and only then is it added as a
 * field. The dummy server path takes its reply from SimSeqDummyServerGuildScoutAccept. Without a
 * reply, the res, msg and stat getters return -1, an empty string and -1.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildScoutAccept : SimSeqHttpRequestBase
{
    private int __id;
    /// <summary>
    /// Set by the id setter, so an id of 0 is still sent once it has been assigned.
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
    private SimJsonGuildScoutAccept __jsonResult;
    public SimJsonGuildScoutAccept jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildScoutAccept()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildScoutAccept.do";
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
        // Keeps the parsed reply so jsonResult and the getters can report it.
        __jsonResult = SimJsonGuildScoutAcceptSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 starts the dummy server via WaitSequence and advances. Phase 1 adopts its
        // result, which is null if it is not a SimJsonGuildScoutAccept.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildScoutAccept(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildScoutAccept;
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

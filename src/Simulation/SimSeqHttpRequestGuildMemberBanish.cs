/*
 * Describes one guild member banish request carrying an optional id, sent to a fixed endpoint
 * path. The reply is parsed into SimJsonGuildMemberBanish. Assigning id marks it for sending, and
 * without that no id field goes out. On the dummy server path, the result comes from
 * SimSeqDummyServerGuildMemberBanish. The res, msg and stat getters report -1, an empty string and
 * -1 while no result is stored.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildMemberBanish : SimSeqHttpRequestBase
{
    private int __id;
    /// <summary>
    /// True once id has been assigned, including an assignment of 0.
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
    private SimJsonGuildMemberBanish __jsonResult;
    public SimJsonGuildMemberBanish jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildMemberBanish()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildMemberBanish.do";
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
        // The parsed result is kept for jsonResult and for the status getters.
        __jsonResult = SimJsonGuildMemberBanishSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 starts the dummy server through WaitSequence and advances. Phase 1 adopts
        // lastRequest.result, or null if it is another type.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildMemberBanish(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildMemberBanish;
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

/*
 * Describes one guild position change request with optional id and position fields, a fixed
 * endpoint path and a reply parsed into SimJsonGuildPositionChange. Each setter marks its field,
 * and setupField_ sends only marked ones, so setting just position sends no id. On the dummy
 * server path, the reply comes from SimSeqDummyServerGuildPositionChange. Until a reply exists,
 * the res, msg and stat getters give -1, an empty string and -1.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildPositionChange : SimSeqHttpRequestBase
{
    private int __id;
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
    private int __position;
    /// <summary>
    /// Marks position as assigned, so a position of 0 is still sent when it was set explicitly.
    /// </summary>
    private bool __position__set;
    public int position
    {
        get
        {
            return __position;
        }
        set
        {
            __position = value;
            __position__set = true;
        }
    }
    private SimJsonGuildPositionChange __jsonResult;
    public SimJsonGuildPositionChange jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildPositionChange()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildPositionChange.do";
        }
    }
    protected override void setupField_(SysHttpRequest httpRequest)
    {
        if (__id__set) {
            httpRequest.AddField("id", __id.ToString());
        }
        if (__position__set) {
            // With id 12 and position 3 both set, the request carries id "12" and position "3".
            httpRequest.AddField("position", __position.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        // Stores the parsed reply for jsonResult and the getters.
        __jsonResult = SimJsonGuildPositionChangeSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 hands the dummy server sequence to WaitSequence and advances. Phase 1 takes its
        // result, which becomes null unless it is a SimJsonGuildPositionChange.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildPositionChange(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildPositionChange;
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

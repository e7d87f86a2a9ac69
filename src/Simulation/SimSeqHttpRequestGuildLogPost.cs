/*
 * Describes one guild log post request: optional text, type and stamp fields, its endpoint path,
 * and parsing of the reply into SimJsonGuildLogPost. Each property setter marks its field, and
 * setupField_ adds only marked fields to the HTTP request. Under the dummy server path,
 * cmdDummyServer runs SimSeqDummyServerGuildLogPost and adopts its result. Until a result exists,
 * the res, msg and stat getters report -1, an empty string and -1.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqHttpRequestGuildLogPost : SimSeqHttpRequestBase
{
    private string __text;
    /// <summary>
    /// Set by the text setter, even when the value is empty, so an empty string is still sent as a
    /// field.
    /// </summary>
    private bool __text__set;
    public string text
    {
        get
        {
            return __text;
        }
        set
        {
            __text = value;
            __text__set = true;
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
    private int __stamp;
    private bool __stamp__set;
    public int stamp
    {
        get
        {
            return __stamp;
        }
        set
        {
            __stamp = value;
            __stamp__set = true;
        }
    }
    private SimJsonGuildLogPost __jsonResult;
    public SimJsonGuildLogPost jsonResult
    {
        get
        {
            return __jsonResult;
        }
    }
    public SimSeqHttpRequestGuildLogPost()
    {
    }
    SysCommandRequest request_;
    protected override string url
    {
        get
        {
            return "/socialsv/game/guild/GuildLogPost.do";
        }
    }
    protected override void setupField_(SysHttpRequest httpRequest)
    {
        if (__text__set) {
            // ToString is called on the stored string, so text must not have been set to null.
            httpRequest.AddField("text", __text.ToString());
        }
        if (__type__set) {
            httpRequest.AddField("type", __type.ToString());
        }
        if (__stamp__set) {
            // A stamp of 7 is sent as the text "7", and an unset stamp adds no field at all.
            httpRequest.AddField("stamp", __stamp.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        // Keeps the parsed object so that jsonResult and the getters below see it.
        __jsonResult = SimJsonGuildLogPostSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Runs over two calls. Phase 0 starts the dummy server sequence through WaitSequence and
        // moves on. Phase 1 reads its result, which is null when it is not a SimJsonGuildLogPost.
        switch (phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerGuildLogPost(this)));
                ++phase;
                break;
            case 1:
                __jsonResult = lastRequest.result as SimJsonGuildLogPost;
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

/*
 * Stands in for the guild log info endpoint: cmdEntry finishes at once with a newly constructed
 * SimJsonGuildLogInfo as its result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildLogInfo : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildLogInfo request_;
    public SimSeqDummyServerGuildLogInfo(SimSeqHttpRequestGuildLogInfo request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildLogInfo();
        Done(__result);
    }
}
}

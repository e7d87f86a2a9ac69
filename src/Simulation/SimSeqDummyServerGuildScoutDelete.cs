/*
 * Stands in for the guild scout delete endpoint: cmdEntry completes immediately, passing a default
 * SimJsonGuildScoutDelete to Done as the result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildScoutDelete : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildScoutDelete request_;
    public SimSeqDummyServerGuildScoutDelete(SimSeqHttpRequestGuildScoutDelete request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildScoutDelete();
        Done(__result);
    }
}
}

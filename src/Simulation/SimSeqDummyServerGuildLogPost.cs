/*
 * Stands in for the guild log post endpoint: cmdEntry completes immediately with a default
 * SimJsonGuildLogPost as the result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildLogPost : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildLogPost request_;
    public SimSeqDummyServerGuildLogPost(SimSeqHttpRequestGuildLogPost request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildLogPost();
        Done(__result);
    }
}
}

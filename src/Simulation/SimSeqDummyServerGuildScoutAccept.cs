/*
 * Stands in for the guild scout accept endpoint: cmdEntry completes immediately, passing a default
 * SimJsonGuildScoutAccept to Done as the result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildScoutAccept : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildScoutAccept request_;
    public SimSeqDummyServerGuildScoutAccept(SimSeqHttpRequestGuildScoutAccept request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildScoutAccept();
        Done(__result);
    }
}
}

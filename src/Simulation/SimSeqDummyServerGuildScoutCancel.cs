/*
 * Stands in for the guild scout cancel endpoint: cmdEntry completes immediately, passing a default
 * SimJsonGuildScoutCancel to Done as the result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildScoutCancel : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildScoutCancel request_;
    public SimSeqDummyServerGuildScoutCancel(SimSeqHttpRequestGuildScoutCancel request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildScoutCancel();
        Done(__result);
    }
}
}

/*
 * Stands in for the guild member banish endpoint: cmdEntry completes immediately, passing a
 * default SimJsonGuildMemberBanish to Done as the result.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildMemberBanish : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildMemberBanish request_;
    public SimSeqDummyServerGuildMemberBanish(SimSeqHttpRequestGuildMemberBanish request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildMemberBanish();
        Done(__result);
    }
}
}

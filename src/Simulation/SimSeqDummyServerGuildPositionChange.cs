/*
 * Stands in for the guild position change endpoint: cmdEntry completes immediately with a default
 * SimJsonGuildPositionChange, so myPosition is 0.
 */
using DRAROTEC;
namespace Simulation
{
public class SimSeqDummyServerGuildPositionChange : SimSeqHttpDummyServerBase
{
    private SimSeqHttpRequestGuildPositionChange request_;
    public SimSeqDummyServerGuildPositionChange(SimSeqHttpRequestGuildPositionChange request)
    {
        request_ = request;
    }
    protected override void cmdEntry()
    {
        var __result = new SimJsonGuildPositionChange();
        Done(__result);
    }
}
}

/*
 * Builds the PvP battle result response locally: cmdEntry hands Done a SimJsonPvPResultQuestBattle
 * with every field at its default, so res and stat are 0.
 */
using DRAROTEC;


namespace Simulation
{
  public class SimSeqDummyServerPvPResultQuestBattle : SimSeqHttpDummyServerBase
  {
    private SimSeqHttpRequestPvPResultQuestBattle request_;

    public SimSeqDummyServerPvPResultQuestBattle(SimSeqHttpRequestPvPResultQuestBattle request)
    {
      request_ = request;
    }

    protected override void cmdEntry()
    {
      var __json = new SimJsonPvPResultQuestBattle
      {
      };
      Done(__json);
    }
  }
}

/*
 * Builds the quest continue response locally: cmdEntry hands Done a SimJsonQuestContinue whose
 * res, stat and cp are 0 and whose msg is empty.
 */
using DRAROTEC;


namespace Simulation
{
  public class SimSeqDummyServerQuestContinue : SimSeqHttpDummyServerBase
  {
    private SimSeqHttpRequestQuestContinue request_;

    public SimSeqDummyServerQuestContinue(SimSeqHttpRequestQuestContinue request)
    {
      request_ = request;
    }

    protected override void cmdEntry()
    {
      var __json = new SimJsonQuestContinue
      {
      };
      Done(__json);
    }
  }
}

/*
 * Requests a quest continue and exposes the parsed reply as jsonResult. It adds no fields of its
 * own. The reply text is parsed by SimJsonQuestContinueSerializer; in the dummy-server path,
 * cmdDummyServer runs SimSeqDummyServerQuestContinue and takes its result instead. The getters
 * return res, msg and stat, or -1 and an empty string while no response is stored.
 */
using DRAROTEC;


namespace Simulation
{
  public class SimSeqHttpRequestQuestContinue : SimSeqHttpRequestBase
  {
    /// <summary>
    /// json結果
    /// </summary>
    public SimJsonQuestContinue jsonResult
    {
      get { return __jsonResult; }
    }

    private SimJsonQuestContinue __jsonResult;


    private SysCommandRequest request_;


    protected override string url
    {
      get { return "/socialsv/game/quest/QuestContinue.do"; }
    }

    protected override void setupField_(SysHttpRequest httpRequest)
    {
    }

    protected override object Deserialize(string __jsonText)
    {
      __jsonResult = Simulation.SimJsonQuestContinueSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
      return __jsonResult;
    }

    protected override void cmdDummyServer()
    {
      switch (phase)
      {
        case 0:
          {
            var work = this.setupDummyServer_(new Simulation.SimSeqDummyServerQuestContinue(this));
            this.WaitSequence(work);
          }
          phase++;
          break;
        case 1:
          {
            // A result of another type makes the as cast yield null, so the getters fall back to
            // -1 and an empty message.
            __jsonResult = lastRequest.result as Simulation.SimJsonQuestContinue;
            Done(__jsonResult);
          }
          break;
      }
    }

    protected override int GetResCode()
    {
      if (__jsonResult == null)
        return -1;
      return __jsonResult.res;
    }

    protected override string GetErrorMessage()
    {
      if (__jsonResult == null)
        return string.Empty;
      return __jsonResult.msg;
    }

    protected override int GetResStatus()
    {
      if (__jsonResult == null)
        return -1;
      return __jsonResult.stat;
    }
  }
}

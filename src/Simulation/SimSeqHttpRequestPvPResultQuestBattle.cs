/*
 * Builds the request that reports a PvP quest battle result, and parses the reply. Callers set
 * result, roundResult and clearTime; each setter also raises a flag, so setupField_ adds only the
 * values actually assigned. The reply text goes through SimJsonPvPResultQuestBattleSerializer into
 * jsonResult. In the dummy-server path, cmdDummyServer runs SimSeqDummyServerPvPResultQuestBattle
 * and takes its result instead. GetResCode, GetErrorMessage and GetResStatus then read res, msg
 * and stat.
 */
using DRAROTEC;


namespace Simulation
{
  public class SimSeqHttpRequestPvPResultQuestBattle : SimSeqHttpRequestBase
  {
    public int result
    {
      get { return __result; }
      set
      {
        __result = value;
        __result__set = true;
      }
    }

    public string roundResult
    {
      get { return __roundResult; }
      set
      {
        __roundResult = value;
        __roundResult__set = true;
      }
    }

    public int clearTime
    {
      get { return __clearTime; }
      set
      {
        __clearTime = value;
        __clearTime__set = true;
      }
    }

    /// <summary>
    /// json結果
    /// </summary>
    public SimJsonPvPResultQuestBattle jsonResult
    {
      get { return __jsonResult; }
    }

    private int __result;
    private bool __result__set;
    private string __roundResult;
    private bool __roundResult__set;
    private int __clearTime;
    private bool __clearTime__set;

    private SimJsonPvPResultQuestBattle __jsonResult;


    private SysCommandRequest request_;


    protected override string url
    {
      get { return "/socialsv/game/result/PvPResultQuestBattle.do"; }
    }

    protected override void setupField_(SysHttpRequest httpRequest)
    {
      // Example: after result = 1 and clearTime = 900, the request carries result=1 and
      // clearTime=900, with no roundResult field.
      if (__result__set)
        httpRequest.AddField("result", __result.ToString());
      if (__roundResult__set)
        httpRequest.AddField("roundResult", __roundResult.ToString());
      if (__clearTime__set)
        httpRequest.AddField("clearTime", __clearTime.ToString());
    }

    protected override object Deserialize(string __jsonText)
    {
      __jsonResult = Simulation.SimJsonPvPResultQuestBattleSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
      return __jsonResult;
    }

    protected override void cmdDummyServer()
    {
      // phase carries state between calls: the first call starts the dummy server and waits on it,
      // and the next call collects its response.
      switch (phase)
      {
        case 0:
          {
            var work = this.setupDummyServer_(new Simulation.SimSeqDummyServerPvPResultQuestBattle(this));
            this.WaitSequence(work);
          }
          phase++;
          break;
        case 1:
          {
            // The as cast leaves __jsonResult null if the result is not this response type, and
            // the getters below then report -1 or an empty message.
            __jsonResult = lastRequest.result as Simulation.SimJsonPvPResultQuestBattle;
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

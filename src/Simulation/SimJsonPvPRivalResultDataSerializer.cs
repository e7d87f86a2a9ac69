/*
 * Reads and writes SimJsonPvPRivalResultData. DeserializeJsonReader fills ranking and rankingMax
 * from number tokens. It builds the reward and bestRivals arrays by handing each element to
 * SimJsonMultiRewardDataSerializer or SimJsonPvPBestRivalDataSerializer on the same reader, so all
 * nested parsing advances one shared token position. SerializeJsonData mirrors this: it writes the
 * two integers and appends one serialized entry per array element.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonPvPRivalResultDataSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonPvPRivalResultData __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonPvPRivalResultData DeserializeJsonReader(SysJsonReader __reader)
    {
      // The object starts from its defaults, so keys absent from the input leave ranking at 0 and
      // both arrays empty.
      var __result = new SimJsonPvPRivalResultData();

      while (true)
      {
        var __token = __reader.GetToken();
        switch (__token.type)
        {
          case SysJsonToken.Type.ObjectBegin: 
            continue;
          case SysJsonToken.Type.ObjectEnd: 
            // ObjectEnd closes this object; breaking out of the switch reaches the break after it,
            // which ends the loop.
            break;

          case SysJsonToken.Type.End:
            break;

          default:
            {
              switch (__token.GetString())
              {
                case "ranking":
                  __result.ranking = (int)__reader.GetToken().GetLong();
                  break;
                case "rankingMax":
                  __result.rankingMax = (int)__reader.GetToken().GetLong();
                  break;
                case "reward":
                  {
                        var __list = new List<Simulation.SimJsonMultiRewardData>();

                    while (true)
                    {
                      var __t = __reader.GetToken();
                      switch (__t.type)
                      {
                        case SysJsonToken.Type.ArrayBegin: continue;
                        case SysJsonToken.Type.ArrayEnd: break;

                        case SysJsonToken.Type.End:
                          break;

                        default:
                          // The element's first token is already consumed as __t, so the nested
                          // serializer begins reading just after it on the shared reader.
                          __list.Add(SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader));
                          continue;
                      }
                      break;
                    }

                    // ToArray replaces any array from an earlier reward key, so only the last
                    // occurrence survives.
                    __result.reward = __list.ToArray();
                  }
                  break;
                case "bestRivals":
                  {
                        var __list = new List<Simulation.SimJsonPvPBestRivalData>();

                    while (true)
                    {
                      var __t = __reader.GetToken();
                      switch (__t.type)
                      {
                        case SysJsonToken.Type.ArrayBegin: continue;
                        case SysJsonToken.Type.ArrayEnd: break;

                        case SysJsonToken.Type.End:
                          break;

                        default:
                          __list.Add(SimJsonPvPBestRivalDataSerializer.DeserializeJsonReader(__reader));
                          continue;
                      }
                      break;
                    }

                    __result.bestRivals = __list.ToArray();
                  }
                  break;

                default:
                  SysJsonUtil.CheckOptionParams("SimJsonPvPRivalResultData", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonPvPRivalResultData __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      // Integers are widened to long for the JSON node, so no value is lost on output.
      __jsonData["ranking"] = (long)__data.ranking;
      __jsonData["rankingMax"] = (long)__data.rankingMax;
      // Elements go out in array order, and the reader adds them back in the order read, so a
      // round trip keeps reward and bestRivals in sequence.
      foreach (var i in __data.reward)
        __jsonData["reward"].Add(SimJsonMultiRewardDataSerializer.Serialize(i));
      foreach (var i in __data.bestRivals)
        __jsonData["bestRivals"].Add(SimJsonPvPBestRivalDataSerializer.Serialize(i));

      return __jsonData;
    }
  }
}

/*
 * Reads and writes SimJsonPvPRewardData as JSON. DeserializeJsonReader walks the token stream one
 * key at a time and matches names in any order; a repeated key overwrites the earlier value. The
 * reward array is collected into a list, and SimJsonRewardDataSerializer parses each element on
 * the shared reader. SerializeJsonData writes the scalar fields and appends one entry per reward
 * element.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonPvPRewardDataSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonPvPRewardData __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonPvPRewardData DeserializeJsonReader(SysJsonReader __reader)
    {
      var __result = new SimJsonPvPRewardData();

      while (true)
      {
        var __token = __reader.GetToken();
        switch (__token.type)
        {
          case SysJsonToken.Type.ObjectBegin: 
            continue;
          case SysJsonToken.Type.ObjectEnd: 
            break;

          case SysJsonToken.Type.End:
            break;

          default:
            {
              switch (__token.GetString())
              {
                case "iconId":
                  __result.iconId = (int)__reader.GetToken().GetLong();
                  break;
                case "title":
                  __result.title = __reader.GetToken().GetString();
                  break;
                case "detail":
                  __result.detail = __reader.GetToken().GetString();
                  break;
                case "reward":
                  {
                        var __list = new List<Simulation.SimJsonRewardData>();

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
                          // The element's opening token has already been consumed as __t, so the
                          // nested serializer starts reading just after it, on the same reader;
                          // this loop then takes the next token as another element or the
                          // ArrayEnd.
                          __list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
                          continue;
                      }
                      break;
                    }

                    // If the input ends before ArrayEnd, the elements read so far are kept, and
                    // ToArray replaces any array from an earlier reward key.
                    __result.reward = __list.ToArray();
                  }
                  break;

                default:
                  SysJsonUtil.CheckOptionParams("SimJsonPvPRewardData", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonPvPRewardData __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      __jsonData["iconId"] = (long)__data.iconId;
      __jsonData["title"] = __data.title;
      __jsonData["detail"] = __data.detail;
      // With an empty reward array the loop body never runs, so no Add is made for that key.
      foreach (var i in __data.reward)
        __jsonData["reward"].Add(SimJsonRewardDataSerializer.Serialize(i));

      return __jsonData;
    }
  }
}

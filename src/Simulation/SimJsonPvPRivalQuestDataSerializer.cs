/*
 * Reads and writes SimJsonPvPRivalQuestData, which holds two integer arrays. DeserializeJsonReader
 * takes key tokens in any order. For getPoint and clearTime it gathers the following array's
 * number tokens into a list that replaces the whole field, so a repeated key keeps only its last
 * array. SerializeJsonData widens each element to long and appends it under the same key name.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonPvPRivalQuestDataSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonPvPRivalQuestData __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonPvPRivalQuestData DeserializeJsonReader(SysJsonReader __reader)
    {
      var __result = new SimJsonPvPRivalQuestData();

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
                case "getPoint":
                  {
                        var __list = new List<int>();

                    while (true)
                    {
                      var __t = __reader.GetToken();
                      switch (__t.type)
                      {
                        case SysJsonToken.Type.ArrayBegin: continue;
                        case SysJsonToken.Type.ArrayEnd: break;

                        // Reaching the end of input inside the array stops collection, keeping the
                        // elements read so far; the outer loop then sees no further keys.
                        case SysJsonToken.Type.End:
                          break;

                        default:
                          // Unlike object arrays, each element is the token itself, so __t is
                          // converted directly; values beyond the int range are narrowed by the
                          // unchecked cast.
                          __list.Add((int)__t.GetLong());
                          continue;
                      }
                      break;
                    }

                    __result.getPoint = __list.ToArray();
                  }
                  break;
                case "clearTime":
                  {
                        var __list = new List<int>();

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
                          __list.Add((int)__t.GetLong());
                          continue;
                      }
                      break;
                    }

                    __result.clearTime = __list.ToArray();
                  }
                  break;

                default:
                  // Any other key is passed to SysJsonUtil.CheckOptionParams together with the
                  // type name and the reader; this method assigns no field for it.
                  SysJsonUtil.CheckOptionParams("SimJsonPvPRivalQuestData", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonPvPRivalQuestData __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      foreach (var i in __data.getPoint)
        __jsonData["getPoint"].Add((long)i);
      foreach (var i in __data.clearTime)
        __jsonData["clearTime"].Add((long)i);

      return __jsonData;
    }
  }
}

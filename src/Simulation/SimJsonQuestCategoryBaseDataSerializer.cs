/*
 * Reads and writes SimJsonQuestCategoryBaseData. DeserializeJsonReader matches each key token by
 * name, so input order does not matter. It reads the following token as the field's number, string
 * or bool, and it collects the color array element by element until ArrayEnd. SerializeJsonData
 * writes the fields in a fixed order and appends color values one at a time as longs.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonQuestCategoryBaseDataSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonQuestCategoryBaseData __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonQuestCategoryBaseData DeserializeJsonReader(SysJsonReader __reader)
    {
      // A fresh object with defaults is filled in place; keys that never appear leave enable false
      // and color empty.
      var __result = new SimJsonQuestCategoryBaseData();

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
                case "id":
                  // A repeated id key overwrites the earlier value, as does a repeat of every
                  // other scalar key in this switch.
                  __result.id = (int)__reader.GetToken().GetLong();
                  break;
                case "questType":
                  __result.questType = (int)__reader.GetToken().GetLong();
                  break;
                case "eventType":
                  __result.eventType = (int)__reader.GetToken().GetLong();
                  break;
                case "name":
                  __result.name = __reader.GetToken().GetString();
                  break;
                case "shortName":
                  __result.shortName = __reader.GetToken().GetString();
                  break;
                case "enable":
                  __result.enable = __reader.GetToken().GetBool();
                  break;
                case "priority":
                  __result.priority = (int)__reader.GetToken().GetLong();
                  break;
                case "color":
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
                          // color values are narrowed from long, so for example 4294967296 becomes
                          // 0 under the unchecked cast.
                          __list.Add((int)__t.GetLong());
                          continue;
                      }
                      break;
                    }

                    // Even an empty JSON array yields a non-null empty int array here.
                    __result.color = __list.ToArray();
                  }
                  break;

                default:
                  // Keys outside this list go to CheckOptionParams along with the reader; this
                  // method sets nothing for them.
                  SysJsonUtil.CheckOptionParams("SimJsonQuestCategoryBaseData", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonQuestCategoryBaseData __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      __jsonData["id"] = (long)__data.id;
      __jsonData["questType"] = (long)__data.questType;
      __jsonData["eventType"] = (long)__data.eventType;
      __jsonData["name"] = __data.name;
      __jsonData["shortName"] = __data.shortName;
      __jsonData["enable"] = __data.enable;
      __jsonData["priority"] = (long)__data.priority;
      // Each color entry is widened to long and added under the color key; an empty array adds
      // nothing.
      foreach (var i in __data.color)
        __jsonData["color"].Add((long)i);

      return __jsonData;
    }
  }
}

/*
 * Converts SimJsonPvPResultQuestBattle to and from JSON. DeserializeJsonReader pulls tokens from a
 * SysJsonReader, treats each non-structural token as a key and the next token as its value, and
 * fills a fresh object. SerializeJsonData builds a dictionary node, which Serialize renders as
 * text. Reading stops at the object's closing token or at the end of input, so absent keys keep
 * the data class defaults.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonPvPResultQuestBattleSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonPvPResultQuestBattle __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonPvPResultQuestBattle DeserializeJsonReader(SysJsonReader __reader)
    {
      var __result = new SimJsonPvPResultQuestBattle();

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
                case "res":
                  // The number is read as a long and then narrowed; outside the int range the
                  // default unchecked cast keeps the low 32 bits, so 4294967297 becomes 1.
                  __result.res = (int)__reader.GetToken().GetLong();
                  break;
                case "msg":
                  __result.msg = __reader.GetToken().GetString();
                  break;
                case "stat":
                  __result.stat = (int)__reader.GetToken().GetLong();
                  break;
                case "questResult":
                  // The nested serializer reads on from the same reader position, so after it
                  // returns this loop continues with whatever token follows.
                  __result.questResult = SimJsonPvPQuestResultDataSerializer.DeserializeJsonReader(__reader);
                  break;

                default:
                  SysJsonUtil.CheckOptionParams("SimJsonPvPResultQuestBattle", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonPvPResultQuestBattle __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      __jsonData["res"] = (long)__data.res;
      __jsonData["msg"] = __data.msg;
      __jsonData["stat"] = (long)__data.stat;
      __jsonData["questResult"] = SimJsonPvPQuestResultDataSerializer.Serialize(__data.questResult);

      return __jsonData;
    }
  }
}

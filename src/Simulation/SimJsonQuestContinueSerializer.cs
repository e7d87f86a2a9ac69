/*
 * Reads and writes SimJsonQuestContinue, a response made of res, msg, stat and cp.
 * DeserializeJsonReader reads key tokens until the object closes or the input ends. It takes the
 * next token as each value and narrows numbers to int. SerializeJsonData writes the four fields,
 * widening numbers back to long, and Serialize turns that node into text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonQuestContinueSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonQuestContinue __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonQuestContinue DeserializeJsonReader(SysJsonReader __reader)
    {
      // Because of the defaults, a response that lacks these keys comes back with res 0, an empty
      // msg, stat 0 and cp 0.
      var __result = new SimJsonQuestContinue();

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
                  __result.res = (int)__reader.GetToken().GetLong();
                  break;
                case "msg":
                  __result.msg = __reader.GetToken().GetString();
                  break;
                case "stat":
                  __result.stat = (int)__reader.GetToken().GetLong();
                  break;
                case "cp":
                  // A cp of 4294967306 read as long becomes 10 after the unchecked narrowing.
                  __result.cp = (int)__reader.GetToken().GetLong();
                  break;

                default:
                  SysJsonUtil.CheckOptionParams("SimJsonQuestContinue", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonQuestContinue __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      __jsonData["res"] = (long)__data.res;
      __jsonData["msg"] = __data.msg;
      __jsonData["stat"] = (long)__data.stat;
      __jsonData["cp"] = (long)__data.cp;

      return __jsonData;
    }
  }
}

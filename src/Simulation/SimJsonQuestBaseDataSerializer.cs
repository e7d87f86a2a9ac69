/*
 * Reads and writes SimJsonQuestBaseData, a flat record of quest settings. DeserializeJsonReader
 * loops over key tokens and reads the next token as a number, string or bool depending on the key.
 * It collects the monster and monsterLv arrays element by element, and it returns when the object
 * closes or the input ends. SerializeJsonData writes every field in a fixed order, widening ints
 * to long and appending array elements one by one.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  public class SimJsonQuestBaseDataSerializer
  {
    private static Dictionary<string, int> s_sysSwitch;

    public static string Serialize(SimJsonQuestBaseData __data)
    {
      return SerializeJsonData(__data).ToString(true, true);
    }

    public static SimJsonQuestBaseData DeserializeJsonReader(SysJsonReader __reader)
    {
      // Fields start at their declared defaults, so a key missing from the input leaves 0, false,
      // an empty title or an empty array.
      var __result = new SimJsonQuestBaseData();

      while (true)
      {
        var __token = __reader.GetToken();
        // Each pass takes one token: structural tokens steer the loop, and anything else is read
        // as a key name whose value follows.
        switch (__token.type)
        {
          case SysJsonToken.Type.ObjectBegin: 
            // The opening brace carries no data; continuing lets the same loop work whether or not
            // the caller already consumed it.
            continue;
          case SysJsonToken.Type.ObjectEnd: 
            break;

          case SysJsonToken.Type.End:
            break;

          default:
            {
              switch (__token.GetString())
              {
                case "questId":
                  // Numbers arrive as long and are narrowed; a value such as 2147483648 wraps to
                  // -2147483648 under the default unchecked cast.
                  __result.questId = (int)__reader.GetToken().GetLong();
                  break;
                case "title":
                  __result.title = __reader.GetToken().GetString();
                  break;
                case "questClass":
                  __result.questClass = (int)__reader.GetToken().GetLong();
                  break;
                case "property":
                  __result.property = (int)__reader.GetToken().GetLong();
                  break;
                case "iconType":
                  __result.iconType = (int)__reader.GetToken().GetLong();
                  break;
                case "difficulty":
                  __result.difficulty = (int)__reader.GetToken().GetLong();
                  break;
                case "boss":
                  __result.boss = (int)__reader.GetToken().GetLong();
                  break;
                case "bossLv":
                  __result.bossLv = (int)__reader.GetToken().GetLong();
                  break;
                case "monster":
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
                          // Each array element is its own number token, so __t is converted
                          // directly rather than reading another token.
                          __list.Add((int)__t.GetLong());
                          continue;
                      }
                      break;
                    }

                    // The list replaces the default array; monster and monsterLv are read
                    // independently, so their lengths are not checked against each other.
                    __result.monster = __list.ToArray();
                  }
                  break;
                case "monsterLv":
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

                    __result.monsterLv = __list.ToArray();
                  }
                  break;
                case "playLimit":
                  __result.playLimit = (int)__reader.GetToken().GetLong();
                  break;
                case "clearFog":
                  // GetBool is applied to the value token; which token kinds it accepts is decided
                  // by SysJsonToken.
                  __result.clearFog = __reader.GetToken().GetBool();
                  break;
                case "recommend":
                  __result.recommend = (int)__reader.GetToken().GetLong();
                  break;
                case "fixedDeck":
                  __result.fixedDeck = __reader.GetToken().GetBool();
                  break;
                case "noGearBonus":
                  __result.noGearBonus = __reader.GetToken().GetBool();
                  break;
                case "noPremiumBonus":
                  __result.noPremiumBonus = __reader.GetToken().GetBool();
                  break;

                default:
                  // Unlisted keys are handed to CheckOptionParams with the type name and the
                  // reader; no field of the result is set for them here.
                  SysJsonUtil.CheckOptionParams("SimJsonQuestBaseData", __token.GetString(), __reader);
                  break;
              }
            }
            continue;
        }
        break;
      }

      return __result;
    }

    public static SysJsonData SerializeJsonData(SimJsonQuestBaseData __data)
    {
      SysJsonData __jsonData = SysJsonData.CreateDictionary();

      __jsonData["questId"] = (long)__data.questId;
      __jsonData["title"] = __data.title;
      __jsonData["questClass"] = (long)__data.questClass;
      __jsonData["property"] = (long)__data.property;
      __jsonData["iconType"] = (long)__data.iconType;
      __jsonData["difficulty"] = (long)__data.difficulty;
      __jsonData["boss"] = (long)__data.boss;
      __jsonData["bossLv"] = (long)__data.bossLv;
      // An empty monster array makes no Add call, so the key is only touched when there is at
      // least one element.
      foreach (var i in __data.monster)
        __jsonData["monster"].Add((long)i);
      foreach (var i in __data.monsterLv)
        __jsonData["monsterLv"].Add((long)i);
      __jsonData["playLimit"] = (long)__data.playLimit;
      // Booleans are assigned as they are, while the integers on the neighboring lines are widened
      // to long.
      __jsonData["clearFog"] = __data.clearFog;
      __jsonData["recommend"] = (long)__data.recommend;
      __jsonData["fixedDeck"] = __data.fixedDeck;
      __jsonData["noGearBonus"] = __data.noGearBonus;
      __jsonData["noPremiumBonus"] = __data.noPremiumBonus;

      return __jsonData;
    }
  }
}

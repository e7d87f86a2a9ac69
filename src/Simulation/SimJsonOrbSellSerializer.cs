/*
 * Converts SimJsonOrbSell to and from JSON under the keys res, msg, stat, gold and medal.
 * DeserializeJsonReader fills a new object from a SysJsonReader's key/value tokens.
 * SerializeJsonData writes the five fields into a SysJsonData dictionary, and Serialize renders it
 * as text. Renaming a field means changing both the switch case and the dictionary key.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSellSerializer
    {
        public static string Serialize(SimJsonOrbSell __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonOrbSell DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonOrbSell SimJsonOrbSell__result = new SimJsonOrbSell();
            // Tokens are read key first, then value. For {"gold":500,"medal":2} the loop skips
            // ObjectBegin, sets gold to 500 and medal to 2, and returns at ObjectEnd with res and
            // stat still 0 and msg empty.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonOrbSell__result;
                // A stream that stops without ObjectEnd still returns the partly filled object,
                // and no error is raised here.
                case SysJsonToken.Type.Eof:
                    return SimJsonOrbSell__result;
                default:
                    switch (token.GetString()) {
                    case "res":
                        SimJsonOrbSell__result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        SimJsonOrbSell__result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        SimJsonOrbSell__result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    case "gold":
                        // gold and medal come through a plain long-to-int cast, so a value above
                        // int.MaxValue wraps instead of failing.
                        SimJsonOrbSell__result.gold = (int)__reader.GetToken().GetLong();
                        break;

                    case "medal":
                        SimJsonOrbSell__result.medal = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys are passed with the type name and the reader to
                        // SysJsonUtil.CheckOptionParams, which decides what becomes of their
                        // value.
                        SysJsonUtil.CheckOptionParams("SimJsonOrbSell", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonOrbSell __data)
        {
            SysJsonData SimJsonOrbSell__json = SysJsonData.CreateDictionary();
            SimJsonOrbSell__json["res"] = (SysJsonData)(long) __data.res;
            SimJsonOrbSell__json["msg"] = (SysJsonData)__data.msg;
            SimJsonOrbSell__json["stat"] = (SysJsonData)(long) __data.stat;
            SimJsonOrbSell__json["gold"] = (SysJsonData)(long) __data.gold;
            SimJsonOrbSell__json["medal"] = (SysJsonData)(long) __data.medal;
            return SimJsonOrbSell__json;
        }
    }
}
#pragma warning restore

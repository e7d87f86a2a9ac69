/*
 * Converts SimJsonPassword to and from JSON. DeserializeJsonReader fills a new object from the
 * key/value tokens of a SysJsonReader. SerializeJsonData writes res, msg and stat into a
 * SysJsonData dictionary, and Serialize renders it as text.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPasswordSerializer
    {
        public static string Serialize(SimJsonPassword __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        static Dictionary<string, int> fieldIndexMap;
        public static SimJsonPassword DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonPassword SimJsonPassword__result = new SimJsonPassword();
            // Each pass reads one token. ObjectBegin is skipped, ObjectEnd or Eof returns the
            // object so far, and any other token is a key whose value is the next token. Missing
            // keys keep their defaults, and a repeated key overwrites the earlier value.
            while (true) {
                SysJsonToken   token = __reader.GetToken();

                switch (token.type) {
                case SysJsonToken.Type.ObjectBegin:
                    continue;
                case SysJsonToken.Type.ObjectEnd:
                    return SimJsonPassword__result;
                case SysJsonToken.Type.Eof:
                    return SimJsonPassword__result;
                default:
                    switch (token.GetString()) {
                    case "res":
                        // This is a plain long-to-int cast, so 4294967297 would wrap to 1.
                        SimJsonPassword__result.res = (int)__reader.GetToken().GetLong();
                        break;

                    case "msg":
                        SimJsonPassword__result.msg = __reader.GetToken().GetString();
                        break;

                    case "stat":
                        SimJsonPassword__result.stat = (int)__reader.GetToken().GetLong();
                        break;

                    default:
                        // Unknown keys are passed with the reader to
                        // SysJsonUtil.CheckOptionParams, which decides what becomes of their
                        // value.
                        SysJsonUtil.CheckOptionParams("SimJsonPassword", token.GetString(), __reader);
                        break;
                    } /* end switch */
                    break;
                } /* end switch */
            } /* end while */
        }

        public static SysJsonData SerializeJsonData(SimJsonPassword __data)
        {
            SysJsonData SimJsonPassword__json = SysJsonData.CreateDictionary();
            SimJsonPassword__json["res"] = (SysJsonData)(long) __data.res;
            SimJsonPassword__json["msg"] = (SysJsonData)__data.msg;
            SimJsonPassword__json["stat"] = (SysJsonData)(long) __data.stat;
            return SimJsonPassword__json;
        }
    }
}
#pragma warning restore

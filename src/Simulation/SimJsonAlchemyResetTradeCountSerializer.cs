/*
 * Declares the four-field response used by SimSeqHttpRequestAlchemyResetTradeCount and converts it
 * to and from JSON. The serializer writes the fields to a SysJsonData dictionary and reads them
 * back key by key from a SysJsonReader. Both the request and its dummy server produce this type.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAlchemyResetTradeCount
    {
        public int res;
        /// <summary>
        /// Empty rather than null, so a response without msg still gives GetErrorMessage a string.
        /// </summary>
        public string msg = string.Empty;
        public int stat;
        public int restRestTrade;
    }

    public class SimJsonAlchemyResetTradeCountSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAlchemyResetTradeCount __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAlchemyResetTradeCount DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonAlchemyResetTradeCount ret = new SimJsonAlchemyResetTradeCount();

            // Each pass reads a key, then its value, until ObjectEnd or End. Missing keys leave 0
            // or the empty msg, and unknown keys go to CheckOptionParams.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "res":
                    ret.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    ret.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    ret.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "restRestTrade":
                    ret.restRestTrade = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAlchemyResetTradeCount", __token.GetString(), __reader);
                    break;
                }
            }

            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAlchemyResetTradeCount __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            // The ints are widened to long. They are read back with GetLong and cast to int, so
            // their values come back unchanged.
            json["res"] = (SysJsonData)((long)__data.res);
            json["msg"] = (SysJsonData)__data.msg;
            json["stat"] = (SysJsonData)((long)__data.stat);
            json["restRestTrade"] = (SysJsonData)((long)__data.restRestTrade);

            return json;
        }
    }
}

/*
 * Declares the response of the after-close request and converts it to and from JSON.
 * SimJsonAfterClose holds numeric codes, two flags, an array of text lines and a user name. Its
 * strings and its array start empty rather than null. SimJsonAfterCloseSerializer writes each
 * field into a SysJsonData dictionary and reads the fields back key by key from a SysJsonReader.
 * The after-close HTTP request and its dummy server both use this type as their result.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonAfterClose
    {
        public int res;
        /// <summary>
        /// Defaults to an empty string, so msg is non-null when the key is missing from the JSON.
        /// </summary>
        public string msg = string.Empty;
        public int stat;
        public int cp_buy;
        public bool is_applied;
        public bool can_apply;
        public int status_code;
        public string[] description = new string[0];
        public string user_name = string.Empty;
    }

    public class SimJsonAfterCloseSerializer
    {
        /** 文字列からハッシュテーブルへの変換 */
        private static Dictionary<string, int> JSONKEY_HASHTABLE;

        /** 文字列化 */
        public static string Serialize(SimJsonAfterClose __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /** JSON デシリアライズ */
        public static SimJsonAfterClose DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonAfterClose ret = new SimJsonAfterClose();

            // Each pass reads a key, then its value, until ObjectEnd or End. A missing key leaves
            // the default, and a repeated key overwrites the earlier value.
            for (;;) {
                SysJsonToken __token = __reader.GetToken();
                if (__token.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if (__token.type == SysJsonToken.Type.ObjectEnd) { break; }
                if (__token.type == SysJsonToken.Type.End) { break; }
                switch (__token.GetString()) {
                case "res":
                    // The long is cast to int. In C#'s default unchecked context a value past
                    // int.MaxValue, such as 2147483648, wraps to -2147483648.
                    ret.res = (int)__reader.GetToken().GetLong();
                    break;
                case "msg":
                    ret.msg = __reader.GetToken().GetString();
                    break;
                case "stat":
                    ret.stat = (int)__reader.GetToken().GetLong();
                    break;
                case "cp_buy":
                    ret.cp_buy = (int)__reader.GetToken().GetLong();
                    break;
                case "is_applied":
                    ret.is_applied = __reader.GetToken().GetBool();
                    break;
                case "can_apply":
                    ret.can_apply = __reader.GetToken().GetBool();
                    break;
                case "status_code":
                    ret.status_code = (int)__reader.GetToken().GetLong();
                    break;
                case "description":
                    {
                        List<string> reserved = new List<string>();
                        // Collects string elements until ArrayEnd, skipping the ArrayBegin token.
                        // An End token stops the loop with the strings read so far, and an empty
                        // array [] yields a zero-length description.
                        for (;;) {
                            SysJsonToken __elem = __reader.GetToken();
                            if (__elem.type == SysJsonToken.Type.ArrayBegin) { continue; }
                            if (__elem.type == SysJsonToken.Type.ArrayEnd) { break; }
                            if (__elem.type == SysJsonToken.Type.End) { break; }
                            reserved.Add(__elem.GetString());
                        }
                        ret.description = reserved.ToArray();
                    }
                    break;
                case "user_name":
                    ret.user_name = __reader.GetToken().GetString();
                    break;
                default:
                    SysJsonUtil.CheckOptionParams("SimJsonAfterClose", __token.GetString(), __reader);
                    break;
                }
            }

            return ret;
        }

        /** SysJsonData への変換 */
        public static SysJsonData SerializeJsonData(SimJsonAfterClose __data)
        {
            SysJsonData json = SysJsonData.CreateDictionary();

            json["res"] = (SysJsonData)((long)__data.res);
            json["msg"] = (SysJsonData)__data.msg;
            json["stat"] = (SysJsonData)((long)__data.stat);
            json["cp_buy"] = (SysJsonData)((long)__data.cp_buy);
            json["is_applied"] = (SysJsonData)__data.is_applied;
            json["can_apply"] = (SysJsonData)__data.can_apply;
            json["status_code"] = (SysJsonData)((long)__data.status_code);
            // Elements are appended one by one under the description key, so their order survives
            // a write and read back.
            foreach (var __val in __data.description) {
                json["description"].Add((SysJsonData)__val);
            }
            json["user_name"] = (SysJsonData)__data.user_name;

            return json;
        }
    }
}

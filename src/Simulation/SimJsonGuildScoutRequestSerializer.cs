/*
 * Converts SimJsonGuildScoutRequest to and from the DRAROTEC JSON types. DeserializeJsonReader
 * reads key tokens until the object or the input ends and fills the three fields.
 * SerializeJsonData writes the same three keys, and Serialize renders them as text.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildScoutRequestSerializer
    {
        public static string Serialize(SimJsonGuildScoutRequest __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Absent keys keep their defaults of 0 and an empty msg, and a repeated key keeps its last
        /// value. res and stat are read as long and narrowed to int.
        /// </summary>
        public static SimJsonGuildScoutRequest DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildScoutRequest __result = new SimJsonGuildScoutRequest();

            while (true)
            {
                SysJsonToken t = __reader.GetToken();
                if (t.type == SysJsonToken.Type.ObjectBegin) continue;
                if (t.type == SysJsonToken.Type.ObjectEnd) break;
                if (t.type == SysJsonToken.Type.End) break;

                switch (t.GetString())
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

                    default:
                        // Any key other than the three known ones is passed to
                        // SysJsonUtil.CheckOptionParams with this type's name.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildScoutRequest", t.GetString(), __reader);
                        break;
                }
            }

            return __result;
        }

        /// <summary>
        /// Writes every field unconditionally, so the output always has all three keys.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonGuildScoutRequest __data)
        {
            SysJsonData __dst = SysJsonData.CreateDictionary();

            __dst["res"] = __data.res;
            __dst["msg"] = __data.msg;
            __dst["stat"] = __data.stat;

            return __dst;
        }
    }
}

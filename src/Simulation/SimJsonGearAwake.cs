/*
 * Defines the gear-awake reply body, which carries only res, msg and stat, together with its
 * serializer. DeserializeJsonReader loops over keys until the closing brace or end of input,
 * narrows numbers to int and hands unknown keys to CheckOptionParams; SerializeJsonData writes the
 * same three keys back. SimSeqHttpRequestGearAwake reads these fields for its result code, error
 * text and status.
 */
namespace Simulation
{
    public class SimJsonGearAwake
    {
        public int res;
        public string msg = string.Empty;
        public int stat;

        public SimJsonGearAwake()
        { }
    }

    public class SimJsonGearAwakeSerializer
    {
        static System.Collections.Generic.Dictionary<string, int> bky;
        public SimJsonGearAwakeSerializer() { }

        public static string Serialize(SimJsonGearAwake __data)
        { return SerializeJsonData(__data).ToString(true, true); }

        public static SimJsonGearAwake DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        { var __result = new SimJsonGearAwake();
            for(;;) { var __token = __reader.GetToken();
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) { continue; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) { break; }
                if(__token.type == DRAROTEC.SysJsonToken.Type.End) { break; }
                switch(__token.GetString()) {
                    case "res":
                        // An absent res stays 0, the same value the dummy server's default reply
                        // carries.
                        __result.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __result.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __result.stat = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                    DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearAwake", __token.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// Key names match the ones the reader accepts, so this output can be fed back into
        /// DeserializeJsonReader.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGearAwake __data)
        { var __result = DRAROTEC.SysJsonData.CreateDictionary();
            __result["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
            __result["msg"] = (DRAROTEC.SysJsonData)__data.msg;
            __result["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
            return __result;
        }
    }
}

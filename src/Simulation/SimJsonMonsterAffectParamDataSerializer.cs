/*
 * Converts one monster affect entry to and from the DRAROTEC JSON form, handing its parameter
 * field to SimJsonAffectParamDataSerializer in both directions. Reading shares one reader with
 * that serializer, so the nested object's tokens are all consumed before this loop reads its next
 * key.
 */
namespace Simulation
{
    using System;

    public class SimJsonMonsterAffectParamDataSerializer
    {
        public static string Serialize(SimJsonMonsterAffectParamData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Stops at this object's end token or the end of input; keys may come in any order, and a
        /// later duplicate overwrites an earlier one.
        /// </summary>
        public static SimJsonMonsterAffectParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            SimJsonMonsterAffectParamData __data = new SimJsonMonsterAffectParamData();
            while (true)
            {
                DRAROTEC.SysJsonToken __jsonToken = __reader.GetToken();
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
                {
                    continue;
                }
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
                {
                    break;
                }
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                {
                    break;
                }
                string __key = __jsonToken.GetString();
                switch (__key)
                {
                    case "guard":
                    {
                        __data.guard = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "condFlag":
                    {
                        __data.condFlag = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "parameter":
                    {
                        // The nested reader starts on the parameter object's opening brace, which
                        // it skips, and returns after that object's end, so this loop resumes at
                        // the next key.
                        __data.parameter = SimJsonAffectParamDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    }
                    default:
                    {
                        // Keys with no case go to CheckOptionParams along with the type name and
                        // the reader.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterAffectParamData", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            return __data;
        }

        /// <summary>
        /// The nested parameter is stored as the object returned by its SerializeJsonData method.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterAffectParamData __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // Ints are widened to long, and the reader narrows them back with an int cast.
            __node["guard"] = (DRAROTEC.SysJsonData)(long)__data.guard;
            __node["condFlag"] = (DRAROTEC.SysJsonData)(long)__data.condFlag;
            __node["parameter"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.parameter);
            return __node;
        }
    }
}

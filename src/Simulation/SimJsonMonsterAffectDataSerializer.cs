/*
 * Converts a monster affect list record to and from the DRAROTEC JSON form. The reader walks the
 * object's keys, and for the affects key it reads each array element through the affect parameter
 * serializer on the shared reader. The writer appends each entry's node under the affects key of a
 * new dictionary, and Serialize renders that node as text.
 */
namespace Simulation
{
    using System;
    using System.Collections.Generic;

    public class SimJsonMonsterAffectDataSerializer
    {
        public static string Serialize(SimJsonMonsterAffectData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads until this object's end token or the end of input. The opening brace is skipped if
        /// present, so a caller may already have consumed it.
        /// </summary>
        public static SimJsonMonsterAffectData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            SimJsonMonsterAffectData __data = new SimJsonMonsterAffectData();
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
                    case "affects":
                    {
                        // Entries are collected in a list until the array end, then copied to a
                        // new array that replaces the empty default; [] yields a zero-length
                        // array.
                        List<SimJsonMonsterAffectParamData> __list = new List<SimJsonMonsterAffectParamData>();
                        while (true)
                        {
                            // For each element this consumes the element's opening brace before
                            // the nested call, which the nested reader accepts because it treats
                            // an object begin as optional.
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add(SimJsonMonsterAffectParamDataSerializer.DeserializeJsonReader(__reader));
                        }
                        __data.affects = __list.ToArray();
                        break;
                    }
                    default:
                    {
                        // Keys with no case are passed to CheckOptionParams together with this
                        // type's name.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterAffectData", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            return __data;
        }

        /// <summary>
        /// Each element is serialized to a SysJsonData node before being
        /// appended.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterAffectData __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // affects must be non-null here, because foreach over null throws.
            foreach (SimJsonMonsterAffectParamData var in __data.affects)
            {
                __node["affects"].Add(SimJsonMonsterAffectParamDataSerializer.SerializeJsonData(var));
            }
            return __node;
        }
    }
}

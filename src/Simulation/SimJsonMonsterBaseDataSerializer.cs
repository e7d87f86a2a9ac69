/*
 * Converts the monster base record to and from the DRAROTEC JSON form. Reading walks keys from a
 * SysJsonReader and fills ints, strings and one bool from the value token after each key. Writing
 * puts all eleven fields into a dictionary node under the same keys, so output reads back through
 * the reader. Unknown input keys go to SysJsonUtil.CheckOptionParams.
 */
namespace Simulation
{
    using System;

    public class SimJsonMonsterBaseDataSerializer
    {
        public static string Serialize(SimJsonMonsterBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads from the reader's current position to this object's end token or the end of input,
        /// skipping an opening brace if there is one. Absent keys keep the defaults of the new
        /// instance, so a missing name stays an empty string.
        /// </summary>
        public static SimJsonMonsterBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            SimJsonMonsterBaseData __data = new SimJsonMonsterBaseData();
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
                // Every token that is not an object begin, object end or end of input is treated
                // as a key, so its value token must follow directly.
                string __key = __jsonToken.GetString();
                switch (__key)
                {
                    case "monsterId":
                    {
                        // The id arrives as a long and is narrowed to int by a cast, which is
                        // unchecked in the default context.
                        __data.monsterId = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "name":
                    {
                        // Whatever string the token gives replaces the empty default, including an
                        // empty string from the input.
                        __data.name = __reader.GetToken().GetString();
                        break;
                    }
                    case "rarity":
                    {
                        __data.rarity = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "property":
                    {
                        __data.property = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "classis":
                    {
                        __data.classis = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "classisText":
                    {
                        __data.classisText = __reader.GetToken().GetString();
                        break;
                    }
                    case "familia":
                    {
                        __data.familia = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "familiaText":
                    {
                        __data.familiaText = __reader.GetToken().GetString();
                        break;
                    }
                    case "fgType":
                    {
                        __data.fgType = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "listNo":
                    {
                        __data.listNo = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "isDummy":
                    {
                        // isDummy is the only bool in this record and is read with GetBool, not
                        // GetLong.
                        __data.isDummy = __reader.GetToken().GetBool();
                        break;
                    }
                    default:
                    {
                        // Keys with no case are passed, along with the type name and the reader,
                        // to CheckOptionParams.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterBaseData", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            return __data;
        }

        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterBaseData __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // Ints are widened to long, so the reader's GetLong and int cast give back the same
            // value.
            __node["monsterId"] = (DRAROTEC.SysJsonData)(long)__data.monsterId;
            // Strings go in unchanged; an instance built by the constructor holds empty strings,
            // not null, in these fields.
            __node["name"] = (DRAROTEC.SysJsonData)(__data.name);
            __node["rarity"] = (DRAROTEC.SysJsonData)(long)__data.rarity;
            __node["property"] = (DRAROTEC.SysJsonData)(long)__data.property;
            __node["classis"] = (DRAROTEC.SysJsonData)(long)__data.classis;
            __node["classisText"] = (DRAROTEC.SysJsonData)(__data.classisText);
            __node["familia"] = (DRAROTEC.SysJsonData)(long)__data.familia;
            __node["familiaText"] = (DRAROTEC.SysJsonData)(__data.familiaText);
            __node["fgType"] = (DRAROTEC.SysJsonData)(long)__data.fgType;
            __node["listNo"] = (DRAROTEC.SysJsonData)(long)__data.listNo;
            // The bool goes through the SysJsonData conversion directly, matching the GetBool call
            // on the read side.
            __node["isDummy"] = (DRAROTEC.SysJsonData)(__data.isDummy);
            return __node;
        }
    }
}

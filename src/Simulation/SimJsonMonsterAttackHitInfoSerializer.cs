/*
 * Converts one monster attack hit record to and from the DRAROTEC JSON form. The reader maps each
 * of eight keys to an int field, and the writer emits the same eight keys as long values, so a
 * written node reads back to equal fields. Serialize renders the node as text. The action
 * parameter serializer calls this reader for each element of its hitInfos array.
 */
namespace Simulation
{
    using System;

    public class SimJsonMonsterAttackHitInfoSerializer
    {
        public static string Serialize(SimJsonMonsterAttackHitInfo __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// May start on the object's opening brace or on its first key, because the opening brace
        /// is skipped when present. The hitInfos loop in the action parameter serializer relies on
        /// the second case, since it consumes the brace itself.
        /// </summary>
        public static SimJsonMonsterAttackHitInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            SimJsonMonsterAttackHitInfo __data = new SimJsonMonsterAttackHitInfo();
            // Each pass handles one key and its value.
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
                // The end of input ends the loop without an error, returning whatever fields were
                // read.
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                {
                    break;
                }
                // The key must be followed directly by its value token, which each case consumes.
                string __key = __jsonToken.GetString();
                switch (__key)
                {
                    case "frame":
                    {
                        // Values outside the int range wrap under the default unchecked cast, so
                        // 2147483648 becomes -2147483648.
                        __data.frame = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "rate":
                    {
                        __data.rate = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "guard":
                    {
                        __data.guard = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "shrinkRate":
                    {
                        __data.shrinkRate = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "downRate":
                    {
                        __data.downRate = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "affectRef":
                    {
                        __data.affectRef = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "affectTarget":
                    {
                        __data.affectTarget = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "attribute":
                    {
                        __data.attribute = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    default:
                    {
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterAttackHitInfo", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            return __data;
        }

        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterAttackHitInfo __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // Each int widens to long with no loss.
            __node["frame"] = (DRAROTEC.SysJsonData)(long)__data.frame;
            __node["rate"] = (DRAROTEC.SysJsonData)(long)__data.rate;
            __node["guard"] = (DRAROTEC.SysJsonData)(long)__data.guard;
            __node["shrinkRate"] = (DRAROTEC.SysJsonData)(long)__data.shrinkRate;
            __node["downRate"] = (DRAROTEC.SysJsonData)(long)__data.downRate;
            __node["affectRef"] = (DRAROTEC.SysJsonData)(long)__data.affectRef;
            __node["affectTarget"] = (DRAROTEC.SysJsonData)(long)__data.affectTarget;
            __node["attribute"] = (DRAROTEC.SysJsonData)(long)__data.attribute;
            return __node;
        }
    }
}

/*
 * Converts the monster detail response to and from the DRAROTEC JSON form. Three scalar fields are
 * handled here, and the monster object is handed to SimJsonMonsterpediaDataSerializer on the same
 * reader and node tree. SimSeqHttpRequestMonsterDetail feeds response text through
 * DeserializeJsonReader.
 */
namespace Simulation
{
    using System;

    public class SimJsonMonsterDetailSerializer
    {
        public static string Serialize(SimJsonMonsterDetail __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads to the object's end token or the end of input. If the input has no monster key,
        /// the field keeps the non-null instance the constructor created.
        /// </summary>
        public static SimJsonMonsterDetail DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            SimJsonMonsterDetail __data = new SimJsonMonsterDetail();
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
                    case "res":
                    {
                        // The request class reports res, msg and stat through GetResCode,
                        // GetErrorMessage and GetResStatus.
                        __data.res = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "msg":
                    {
                        __data.msg = __reader.GetToken().GetString();
                        break;
                    }
                    case "stat":
                    {
                        __data.stat = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "monster":
                    {
                        // The nested reader consumes the monster object's tokens, including its
                        // end token, so this loop resumes at the next key.
                        __data.monster = SimJsonMonsterpediaDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    }
                    default:
                    {
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterDetail", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            return __data;
        }

        /// <summary>
        /// monster is stored as the nested node from its SerializeJsonData method.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterDetail __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // Ints widen to long for the node and are narrowed back on read.
            __node["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
            __node["msg"] = (DRAROTEC.SysJsonData)(__data.msg);
            __node["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
            __node["monster"] = SimJsonMonsterpediaDataSerializer.SerializeJsonData(__data.monster);
            return __node;
        }
    }
}

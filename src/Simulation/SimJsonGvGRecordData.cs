/*
 * Describes one entry of the guild battle record list: title, rival name, win flag, rank text,
 * time and id. A serializer reads and writes exactly these six keys. SimJsonGvGRecordSerializer
 * calls DeserializeJsonReader once per array element, after the element's opening token has
 * already been taken from the reader.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    public class SimJsonGvGRecordData
    {
        public bool win;
        /// <summary>
        /// Kept as a full long; unlike id, time is not narrowed when read.
        /// </summary>
        public long time;
        public int id;
        public string title = string.Empty;
        public string rivalName = string.Empty;
        public string rank = string.Empty;
    }

    public class SimJsonGvGRecordDataSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        public static string Serialize(SimJsonGvGRecordData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        /// <summary>
        /// Skips an opening brace, which also covers being called either before or after it. Stops
        /// at the closing brace or an Unknown token. A key that never appears keeps its default:
        /// false, 0 or an empty string.
        /// </summary>
        public static SimJsonGvGRecordData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRecordData result = new SimJsonGvGRecordData();

            while (true) {
                SysJsonToken token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) {
                    continue;
                } else if (token.type == SysJsonToken.Type.ObjectEnd) {
                    break;
                } else if (token.type == SysJsonToken.Type.Unknown) {
                    break;
                }

                switch(token.GetString())
                {
                case "title":
                    result.title = __reader.GetToken().GetString();
                    break;
                case "rivalName":
                    result.rivalName = __reader.GetToken().GetString();
                    break;
                case "win":
                    result.win = __reader.GetToken().GetBool();
                    break;
                case "rank":
                    result.rank = __reader.GetToken().GetString();
                    break;
                case "time":
                    result.time = __reader.GetToken().GetLong();
                    break;
                case "id":
                    // Narrowed from long to int; in the default unchecked context 4294967297 would
                    // become 1.
                    result.id = ((int)__reader.GetToken().GetLong());
                    break;
                default:
                    // Unknown keys are handed to SysJsonUtil.CheckOptionParams under the name
                    // SimJsonGvGRecordData.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRecordData", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        public static SysJsonData SerializeJsonData(SimJsonGvGRecordData __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["title"] = (SysJsonData) __data.title;
            result["rivalName"] = (SysJsonData) __data.rivalName;
            result["win"] = (SysJsonData) __data.win;
            result["rank"] = (SysJsonData) __data.rank;
            result["time"] = (SysJsonData) __data.time;
            result["id"] = (SysJsonData) __data.id;
            return result;
        }

        
    }
}

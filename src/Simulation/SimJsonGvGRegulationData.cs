/*
 * Describes one guild battle regulation entry: an icon id, a title, a text and an array of bonus
 * flags. It comes with a serializer that reads and writes those four keys. Booleans in the bonus
 * array are read straight from each element's token, and written back one by one in the same
 * order.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    public class SimJsonGvGRegulationData
    {
        public int iconId;
        public string title = string.Empty;
        public string text = string.Empty;
        /// <summary>
        /// Empty by default, so serialization works even when "bonus" never arrived.
        /// </summary>
        public bool[] bonus = new bool[0];
    }

    public class SimJsonGvGRegulationDataSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        public static string Serialize(SimJsonGvGRegulationData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        /// <summary>
        /// Skips an opening brace and stops at the closing brace or an Unknown token. Each other
        /// token is a key whose value is read next.
        /// </summary>
        public static SimJsonGvGRegulationData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRegulationData result = new SimJsonGvGRegulationData();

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
                case "iconId":
                    result.iconId = ((int)__reader.GetToken().GetLong());
                    break;
                case "title":
                    result.title = __reader.GetToken().GetString();
                    break;
                case "text":
                    result.text = __reader.GetToken().GetString();
                    break;
                case "bonus":
                    // Collects flags until the closing bracket or an Unknown token. Each element's
                    // value is taken from the token just tested, so [true, false] gives {true,
                    // false}.
                    List<bool> __valuebonus = new List<bool>();

                    while (true) {
                        SysJsonToken __token = __reader.GetToken();

                        if (__token.type == SysJsonToken.Type.ArrayBegin) {
                            continue;
                        } else if (__token.type == SysJsonToken.Type.ArrayEnd) {
                            break;
                        } else if (__token.type == SysJsonToken.Type.Unknown) {
                            break;
                        }

                        __valuebonus.Add(__token.GetBool());
                    }

                    
                    result.bonus = __valuebonus.ToArray();
                    break;
                default:
                    // Unknown keys are handed to SysJsonUtil.CheckOptionParams with the name
                    // SimJsonGvGRegulationData.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRegulationData", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        public static SysJsonData SerializeJsonData(SimJsonGvGRegulationData __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["iconId"] = (SysJsonData) __data.iconId;
            result["title"] = (SysJsonData) __data.title;
            result["text"] = (SysJsonData) __data.text;
            // Appends each flag in order; an empty array adds nothing under "bonus".
            foreach(var bonusFlag in __data.bonus)
            {
                result["bonus"].Add((SysJsonData) bonusFlag);
            }

            return result;
        }

        
    }
}

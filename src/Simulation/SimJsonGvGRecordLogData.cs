/*
 * Holds the full detail of one guild battle and converts it to and from JSON. The detail includes
 * scores, rates with their display texts, points, rankings, MVP names and three integer arrays.
 * The deserializer reads scalars directly from the next token and reads arrays through the
 * ReadIntArray helper. The serializer writes every key in a fixed order, with floats widened to
 * double and array elements widened to long. SimJsonGvGRecordLogSerializer reaches this type
 * through its "record" key.
 */
using DRAROTEC;
using System.Collections.Generic;
using System;

namespace Simulation
{
    public class SimJsonGvGRecordLogData
    {
        public bool win;
        public int rating;
        public long time;
        public int guildScore;
        public int rivalScore;
        /// <summary>
        /// Held as float; the JSON value is read as a double and narrowed on the way in.
        /// </summary>
        public float guildRate;
        public int guildPoint;
        public int playerScore;
        public float playerRate;
        public int playerPoint;
        public string title = string.Empty;
        public string name = string.Empty;
        public string rivalName = string.Empty;
        public string rank = string.Empty;
        public string guildRateText = string.Empty;
        /// <summary>
        /// Empty by default, so serializing never iterates over null even when the key was absent.
        /// </summary>
        public int[] battleScore = new int[0];
        public int[] guardBattle = new int[0];
        public int[] guardDefeat = new int[0];
        public string mvpGuild = string.Empty;
        public string mvpName = string.Empty;
        public string playerRateText = string.Empty;
        public string guildRanking = string.Empty;
        public string rivalRanking = string.Empty;
    }

    public class SimJsonGvGRecordLogDataSerializer {
                private static Dictionary<string, int> fieldIndex;

        
        public static string Serialize(SimJsonGvGRecordLogData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        
        /// <summary>
        /// Reads one array of integers. An opening bracket is skipped and the loop stops at the
        /// closing bracket or an Unknown token. Unlike arrays of objects, each element's value
        /// comes from the same token that was tested, so no further GetToken is needed. For [3, 0,
        /// 5] the result is {3, 0, 5}.
        /// </summary>
        private static int[] ReadIntArray(SysJsonReader __reader)
        {
            List<int> __value = new List<int>();

            while (true) {
                SysJsonToken __token = __reader.GetToken();

                if (__token.type == SysJsonToken.Type.ArrayBegin) {
                    continue;
                } else if (__token.type == SysJsonToken.Type.ArrayEnd) {
                    break;
                } else if (__token.type == SysJsonToken.Type.Unknown) {
                    break;
                }

                // Each element is narrowed from long to int.
                __value.Add((int)__token.GetLong());
            }

            return __value.ToArray();
        }

        
        /// <summary>
        /// Same key loop as the other serializers: skip the opening brace, match each key, read its
        /// value with one more GetToken, and stop at the closing brace or an Unknown token.
        /// </summary>
        public static SimJsonGvGRecordLogData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGRecordLogData result = new SimJsonGvGRecordLogData();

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
                case "name":
                    result.name = __reader.GetToken().GetString();
                    break;
                case "rivalName":
                    result.rivalName = __reader.GetToken().GetString();
                    break;
                case "win":
                    result.win = __reader.GetToken().GetBool();
                    break;
                case "rating":
                    result.rating = ((int)__reader.GetToken().GetLong());
                    break;
                case "rank":
                    result.rank = __reader.GetToken().GetString();
                    break;
                case "time":
                    result.time = __reader.GetToken().GetLong();
                    break;
                case "guildScore":
                    result.guildScore = ((int)__reader.GetToken().GetLong());
                    break;
                case "rivalScore":
                    result.rivalScore = ((int)__reader.GetToken().GetLong());
                    break;
                case "guildRate":
                    // Narrowed from double to float, so digits beyond float precision are lost.
                    result.guildRate = ((float)__reader.GetToken().GetDouble());
                    break;
                case "guildRateText":
                    result.guildRateText = __reader.GetToken().GetString();
                    break;
                case "guildPoint":
                    result.guildPoint = ((int)__reader.GetToken().GetLong());
                    break;
                case "battleScore":
                    // battleScore, guardBattle and guardDefeat all go through ReadIntArray; an
                    // empty JSON array gives a zero-length array.
                    result.battleScore = ReadIntArray(__reader);
                    break;
                case "guardBattle":
                    result.guardBattle = ReadIntArray(__reader);
                    break;
                case "guardDefeat":
                    result.guardDefeat = ReadIntArray(__reader);
                    break;
                case "mvpGuild":
                    result.mvpGuild = __reader.GetToken().GetString();
                    break;
                case "mvpName":
                    result.mvpName = __reader.GetToken().GetString();
                    break;
                case "playerScore":
                    result.playerScore = ((int)__reader.GetToken().GetLong());
                    break;
                case "playerRate":
                    result.playerRate = ((float)__reader.GetToken().GetDouble());
                    break;
                case "playerRateText":
                    result.playerRateText = __reader.GetToken().GetString();
                    break;
                case "playerPoint":
                    result.playerPoint = ((int)__reader.GetToken().GetLong());
                    break;
                case "guildRanking":
                    result.guildRanking = __reader.GetToken().GetString();
                    break;
                case "rivalRanking":
                    result.rivalRanking = __reader.GetToken().GetString();
                    break;
                default:
                    // Unrecognised keys are passed to SysJsonUtil.CheckOptionParams under this
                    // type's name.
                    SysJsonUtil.CheckOptionParams("SimJsonGvGRecordLogData", token.GetString(), __reader);
                    break;
                }
            }

            return result;
        }

        
        public static SysJsonData SerializeJsonData(SimJsonGvGRecordLogData __data)
        {
            SysJsonData result = SysJsonData.CreateDictionary();

            result["title"] = (SysJsonData) __data.title;
            result["name"] = (SysJsonData) __data.name;
            result["rivalName"] = (SysJsonData) __data.rivalName;
            result["win"] = (SysJsonData) __data.win;
            result["rating"] = (SysJsonData) __data.rating;
            result["rank"] = (SysJsonData) __data.rank;
            result["time"] = (SysJsonData) __data.time;
            result["guildScore"] = (SysJsonData) __data.guildScore;
            result["rivalScore"] = (SysJsonData) __data.rivalScore;
            // The float is widened to double before the cast. A float like 0.1f therefore becomes
            // 0.100000001490116, not exactly 0.1.
            result["guildRate"] = (SysJsonData)(double) __data.guildRate;
            result["guildRateText"] = (SysJsonData) __data.guildRateText;
            result["guildPoint"] = (SysJsonData) __data.guildPoint;
            // Each element is widened to long and appended. An empty array writes nothing under
            // its key.
            foreach(var value in __data.battleScore)
            {
                result["battleScore"].Add((SysJsonData)(long) value);
            }

            foreach(var value in __data.guardBattle)
            {
                result["guardBattle"].Add((SysJsonData)(long) value);
            }

            foreach(var value in __data.guardDefeat)
            {
                result["guardDefeat"].Add((SysJsonData)(long) value);
            }

            result["mvpGuild"] = (SysJsonData) __data.mvpGuild;
            result["mvpName"] = (SysJsonData) __data.mvpName;
            result["playerScore"] = (SysJsonData) __data.playerScore;
            result["playerRate"] = (SysJsonData)(double) __data.playerRate;
            result["playerRateText"] = (SysJsonData) __data.playerRateText;
            result["playerPoint"] = (SysJsonData) __data.playerPoint;
            result["guildRanking"] = (SysJsonData) __data.guildRanking;
            result["rivalRanking"] = (SysJsonData) __data.rivalRanking;
            return result;
        }

        
    }
}

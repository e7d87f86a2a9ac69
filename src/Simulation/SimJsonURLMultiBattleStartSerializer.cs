/*
 * Converts SimJsonURLMultiBattleStart between its fields and JSON using the DRAROTEC reader and
 * data types. DeserializeJsonReader pulls tokens from a SysJsonReader, treating each string token
 * as a key and reading the next token as that key's value, until the object closes or the reader
 * reports an invalid token. The questData key is handed to SimJsonQuestDataSerializer on the same
 * reader, so the nested value is read in place. SerializeJsonData goes the other way, filling a
 * dictionary SysJsonData with one entry per field, and Serialize renders that dictionary as text.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonURLMultiBattleStartSerializer
    {
        public SimJsonURLMultiBattleStartSerializer()
        {
        }

        /// <summary>
        /// Builds the dictionary with SerializeJsonData and turns it into a string; the two true
        /// arguments are passed straight to SysJsonData.ToString.
        /// </summary>
        public static string Serialize(SimJsonURLMultiBattleStart __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Starts from a new instance, so any key absent from the input keeps the field's default
        /// from SimJsonURLMultiBattleStart, and a stream that ends early or goes invalid returns
        /// the fields read so far.
        /// </summary>
        public static SimJsonURLMultiBattleStart DeserializeJsonReader(SysJsonReader __reader)
        {
            var simJsonURLMultiBattleStart = new SimJsonURLMultiBattleStart();
            while (true)
            {
                var token = __reader.GetToken();
                // Object-begin tokens in key position are skipped, which lets the loop start
                // either before or just after the object's opening brace.
                if (token.type == SysJsonToken.Type.ObjectBegin)
                {
                    continue;
                }
                if (token.type == SysJsonToken.Type.ObjectEnd)
                {
                    break;
                }
                if (token.type == SysJsonToken.Type.Invalid)
                {
                    break;
                }
                // Keys are compared exactly and case-sensitively; if a key repeats, the later
                // value overwrites the earlier one.
                switch (token.GetString())
                {
                    case "res":
                        // Integer values are read as long and cast to int; in an unchecked context
                        // an out-of-range number wraps, e.g. 4294967297 becomes 1.
                        simJsonURLMultiBattleStart.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        simJsonURLMultiBattleStart.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        simJsonURLMultiBattleStart.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "continueLimit":
                        simJsonURLMultiBattleStart.continueLimit = (int)__reader.GetToken().GetLong();
                        break;
                    case "auto":
                        simJsonURLMultiBattleStart.auto = (int)__reader.GetToken().GetLong();
                        break;
                    case "expired":
                        simJsonURLMultiBattleStart.expired = __reader.GetToken().GetBool();
                        break;
                    case "questId":
                        simJsonURLMultiBattleStart.questId = (int)__reader.GetToken().GetLong();
                        break;
                    case "rec":
                        simJsonURLMultiBattleStart.rec = __reader.GetToken().GetBool();
                        break;
                    case "deckNo":
                        simJsonURLMultiBattleStart.deckNo = (int)__reader.GetToken().GetLong();
                        break;
                    case "msHost":
                        simJsonURLMultiBattleStart.msHost = __reader.GetToken().GetString();
                        break;
                    case "msPort":
                        simJsonURLMultiBattleStart.msPort = (int)__reader.GetToken().GetLong();
                        break;
                    case "questData":
                        simJsonURLMultiBattleStart.questData =
                            SimJsonQuestDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "isPassword":
                        simJsonURLMultiBattleStart.isPassword = __reader.GetToken().GetBool();
                        break;
                    case "password":
                        simJsonURLMultiBattleStart.password = (int)__reader.GetToken().GetLong();
                        break;
                    case "requirement":
                        simJsonURLMultiBattleStart.requirement = (int)__reader.GetToken().GetLong();
                        break;
                    case "comment":
                        simJsonURLMultiBattleStart.comment = __reader.GetToken().GetString();
                        break;
                    case "superMulti":
                        simJsonURLMultiBattleStart.superMulti = (int)__reader.GetToken().GetLong();
                        break;
                    case "superMultiMessage":
                        simJsonURLMultiBattleStart.superMultiMessage = __reader.GetToken().GetString();
                        break;
                    default:
                        // Any other key is passed, with this type's name and the reader, to
                        // SysJsonUtil.CheckOptionParams, which is left to deal with that key's
                        // value.
                        SysJsonUtil.CheckOptionParams("SimJsonURLMultiBattleStart", token.GetString(), __reader);
                        break;
                }
            }
            return simJsonURLMultiBattleStart;
        }

        /// <summary>
        /// Writes every field under the same key names DeserializeJsonReader matches, in
        /// declaration order, with nested questData produced by
        /// SimJsonQuestDataSerializer.Serialize.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonURLMultiBattleStart __data)
        {
            var sysJsonData = SysJsonData.CreateDictionary();
            sysJsonData["res"] = __data.res;
            sysJsonData["msg"] = __data.msg;
            sysJsonData["stat"] = __data.stat;
            sysJsonData["continueLimit"] = __data.continueLimit;
            sysJsonData["auto"] = __data.auto;
            sysJsonData["expired"] = __data.expired;
            sysJsonData["questId"] = __data.questId;
            sysJsonData["rec"] = __data.rec;
            sysJsonData["deckNo"] = __data.deckNo;
            sysJsonData["msHost"] = __data.msHost;
            sysJsonData["msPort"] = __data.msPort;
            sysJsonData["questData"] = SimJsonQuestDataSerializer.Serialize(__data.questData);
            sysJsonData["isPassword"] = __data.isPassword;
            sysJsonData["password"] = __data.password;
            sysJsonData["requirement"] = __data.requirement;
            sysJsonData["comment"] = __data.comment;
            sysJsonData["superMulti"] = __data.superMulti;
            sysJsonData["superMultiMessage"] = __data.superMultiMessage;
            return sysJsonData;
        }
    }
}

/*
 * Reads a player profile from a SysJsonReader, one key token and then one value token at a time,
 * matching keys by exact name. The degreeData and hunter values are handed to their own
 * serializers, which read from the same reader, so the loop here carries on from wherever they
 * stop. Writing builds a dictionary SysJsonData with one entry per field: ints are widened to
 * long, and strings and bools are stored as they are. Serialize renders that tree as text. Key
 * names must match on both sides for a value to survive a round trip.
 */
using Simulation;
using System;
using System.Text;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Converts a player profile record to and from the JSON tree and token reader in DRAROTEC. It reads
    /// every listed key and passes unlisted keys to the option check, so a newer server field does
    /// not stop parsing.
    /// </summary>
    public class SimJsonPlayerDataSerializer
    {
        /// <summary>
        /// Builds the tree with SerializeJsonData and turns it into text; the two flags are passed
        /// unchanged to the tree's ToString.
        /// </summary>
        public static string Serialize(SimJsonPlayerData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads one object from the reader's current position into a new record. Each pass reads a
        /// key token, and the matching case then reads the value token, so keys and values are
        /// consumed in pairs. The loop stops at the object's end token or at an Unknown token. A
        /// key that is missing from the input leaves that field as the new record had it.
        /// </summary>
        public static SimJsonPlayerData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __result = new SimJsonPlayerData();
            for(; ; ) {
                var __key = __reader.GetToken();
                // The opening brace is the first token this method sees, whether the object is at
                // top level or nested and reached through a parent's case, so it is skipped rather
                // than treated as a key.
                if(__key.type == SysJsonToken.Type.ObjectBegin) { continue; }
                if(__key.type == SysJsonToken.Type.ObjectEnd) { break; }
                // An Unknown token also ends the loop, and the record is returned with whatever
                // fields were read before it.
                if(__key.type == SysJsonToken.Type.Unknown) { break; }
                // Matching is exact and case-sensitive, as with any C# string switch; a key that
                // appears twice is assigned twice, so the later value wins.
                switch(__key.GetString()) {
                case "userId":
                    // The number is read as a long and cast to int; in an unchecked context a
                    // value outside the int range keeps only its low 32 bits, so 4294967297
                    // becomes 1. The same holds for every (int) case below.
                    __result.userId = (int)__reader.GetToken().GetLong();
                    break;
                case "name":
                    __result.name = __reader.GetToken().GetString();
                    break;
                case "level":
                    __result.level = (int)__reader.GetToken().GetLong();
                    break;
                case "loginTime":
                    __result.loginTime = __reader.GetToken().GetString();
                    break;
                case "message":
                    __result.message = __reader.GetToken().GetString();
                    break;
                case "degreeData":
                    // The child serializer reads from this same reader, starting at this value's
                    // opening brace and ending at its closing one, so the next pass here reads the
                    // following key.
                    __result.degreeData = SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader);
                    break;
                case "degree":
                    __result.degree = __reader.GetToken().GetString();
                    break;
                case "rank":
                    __result.rank = (int)__reader.GetToken().GetLong();
                    break;
                case "friend":
                    __result.friend = (int)__reader.GetToken().GetLong();
                    break;
                case "limitTime":
                    __result.limitTime = __reader.GetToken().GetString();
                    break;
                case "fp":
                    __result.fp = __reader.GetToken().GetString();
                    break;
                case "favorite":
                    __result.favorite = __reader.GetToken().GetBool();
                    break;
                case "hunter":
                    __result.hunter = SimJsonHunterDataSerializer.DeserializeJsonReader(__reader);
                    break;
                case "costMax":
                    __result.costMax = (int)__reader.GetToken().GetLong();
                    break;
                case "friendcode":
                    __result.friendcode = __reader.GetToken().GetString();
                    break;
                case "firstface":
                    __result.firstface = (int)__reader.GetToken().GetLong();
                    break;
                case "isOutOfRank":
                    __result.isOutOfRank = __reader.GetToken().GetBool();
                    break;
                case "guildStatus":
                    __result.guildStatus = (int)__reader.GetToken().GetLong();
                    break;
                case "guildId":
                    __result.guildId = (int)__reader.GetToken().GetLong();
                    break;
                case "guildName":
                    __result.guildName = __reader.GetToken().GetString();
                    break;
                case "guildLv":
                    __result.guildLv = (int)__reader.GetToken().GetLong();
                    break;
                case "isGuildMember":
                    __result.isGuildMember = __reader.GetToken().GetBool();
                    break;
                case "guildPosition":
                    __result.guildPosition = (int)__reader.GetToken().GetLong();
                    break;
                case "guildExp":
                    __result.guildExp = (int)__reader.GetToken().GetLong();
                    break;
                case "guildRanking":
                    __result.guildRanking = (int)__reader.GetToken().GetLong();
                    break;
                case "mainMonsterId":
                    __result.mainMonsterId = (int)__reader.GetToken().GetLong();
                    break;
                case "mainMonsterLevel":
                    __result.mainMonsterLevel = (int)__reader.GetToken().GetLong();
                    break;
                case "gvgScore":
                    __result.gvgScore = (int)__reader.GetToken().GetLong();
                    break;
                case "gvgRanking":
                    __result.gvgRanking = (int)__reader.GetToken().GetLong();
                    break;
                case "pvpRanking":
                    __result.pvpRanking = (int)__reader.GetToken().GetLong();
                    break;
                case "pvpRankingZone":
                    __result.pvpRankingZone = (int)__reader.GetToken().GetLong();
                    break;
                default:
                    // The key goes to CheckOptionParams together with this type's name, and the
                    // loop then resumes at whatever position that call leaves the reader in.
                    SysJsonUtil.CheckOptionParams("SimJsonPlayerData", __key.GetString(), __reader);
                    break;
                }
            }
            return __result;
        }

        /// <summary>
        /// Builds a dictionary node that stores every field under the key names the reader matches.
        /// Widening int to long and narrowing it back on reading returns the same int, so these
        /// fields round-trip unchanged.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonPlayerData __data)
        {
            SysJsonData ____json = SysJsonData.CreateDictionary();
            ____json["userId"] = (long)__data.userId;
            ____json["name"] = __data.name;
            ____json["level"] = (long)__data.level;
            ____json["loginTime"] = __data.loginTime;
            ____json["message"] = __data.message;
            // The nested record is stored as a child dictionary, the object the reader expects.
            ____json["degreeData"] = SimJsonDegreeDataSerializer.SerializeJsonData(__data.degreeData);
            ____json["degree"] = __data.degree;
            ____json["rank"] = (long)__data.rank;
            ____json["friend"] = (long)__data.friend;
            ____json["limitTime"] = __data.limitTime;
            ____json["fp"] = __data.fp;
            ____json["favorite"] = __data.favorite;
            // The hunter record is nested the same way as degreeData, as the dictionary its child
            // serializer builds.
            ____json["hunter"] = SimJsonHunterDataSerializer.SerializeJsonData(__data.hunter);
            ____json["costMax"] = (long)__data.costMax;
            ____json["friendcode"] = __data.friendcode;
            ____json["firstface"] = (long)__data.firstface;
            ____json["isOutOfRank"] = __data.isOutOfRank;
            ____json["guildStatus"] = (long)__data.guildStatus;
            ____json["guildId"] = (long)__data.guildId;
            ____json["guildName"] = __data.guildName;
            ____json["guildLv"] = (long)__data.guildLv;
            ____json["isGuildMember"] = __data.isGuildMember;
            ____json["guildPosition"] = (long)__data.guildPosition;
            ____json["guildExp"] = (long)__data.guildExp;
            ____json["guildRanking"] = (long)__data.guildRanking;
            ____json["mainMonsterId"] = (long)__data.mainMonsterId;
            ____json["mainMonsterLevel"] = (long)__data.mainMonsterLevel;
            ____json["gvgScore"] = (long)__data.gvgScore;
            ____json["gvgRanking"] = (long)__data.gvgRanking;
            ____json["pvpRanking"] = (long)__data.pvpRanking;
            ____json["pvpRankingZone"] = (long)__data.pvpRankingZone;
            return ____json;
        }
    }
}

/*
 * Converts quest room records between SimJsonQuestRoomData and the SysJsonData and SysJsonReader
 * JSON types, key by key. DeserializeJsonReader walks one object's tokens and assigns each
 * recognised key's value to its field. It passes the nested player and QuestQualifyData objects to
 * their own serializers on the same reader. SerializeJsonData writes every field back into a
 * dictionary node, and Serialize renders that node as text.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestRoomDataSerializer {

    public SimJsonQuestRoomDataSerializer() { }
    
    /// <summary>
    /// SimJsonQuestRoomListSerializer calls this for each room; it returns the text of the node
    /// from SerializeJsonData.
    /// </summary>
    public static string Serialize(SimJsonQuestRoomData __data) {
        return SerializeJsonData(__data).ToString(true, true);
    }
    
    /// <summary>
    /// Returns a new record. A field whose key is absent keeps the class initial value:
    /// string.Empty for msHost, comment and superMultiMessage, zero or false for scalars, and fresh
    /// instances for player and QuestQualifyData. A repeated key overwrites the earlier value.
    /// </summary>
    public static SimJsonQuestRoomData DeserializeJsonReader(SysJsonReader __reader) {
        SimJsonQuestRoomData __data = new SimJsonQuestRoomData();
        for (;;) {
            // The opening brace is skipped, and the closing brace or end of input ends the loop;
            // every other token is read as a key.
            SysJsonToken token = __reader.GetToken();
            if (token.type == SysJsonToken.Type.ObjectBegin) {
                continue;
            }
            if (token.type == SysJsonToken.Type.ObjectEnd) {
                break;
            }
            if (token.type == SysJsonToken.Type.End) {
                break;
            }
            string id = token.GetString();
            switch (id) {
            
            case "msHost" :
                // String fields take the string value of the next token.
                __data.msHost = __reader.GetToken().GetString();
                break;
            
            case "msPort" :
                // Numeric values are read as long and narrowed to int with an explicit cast, so
                // values beyond the int range are not kept as sent.
                __data.msPort = (int)__reader.GetToken().GetLong();
                break;
            
            case "distSpid" :
                __data.distSpid = (int)__reader.GetToken().GetLong();
                break;
            
            case "lobbySpid" :
                __data.lobbySpid = (int)__reader.GetToken().GetLong();
                break;
            
            case "roomSpid" :
                __data.roomSpid = (int)__reader.GetToken().GetLong();
                break;
            
            case "questType" :
                __data.questType = (int)__reader.GetToken().GetLong();
                break;
            
            case "eventType" :
                __data.eventType = (int)__reader.GetToken().GetLong();
                break;
            
            case "questId" :
                __data.questId = (int)__reader.GetToken().GetLong();
                break;
            
            case "joinNum" :
                __data.joinNum = (int)__reader.GetToken().GetLong();
                break;
            
            case "isPassword" :
                // isPassword is the only boolean in this record and is read with GetBool.
                __data.isPassword = __reader.GetToken().GetBool();
                break;
            
            case "rank" :
                __data.rank = (int)__reader.GetToken().GetLong();
                break;
            
            case "level" :
                __data.level = (int)__reader.GetToken().GetLong();
                break;
            
            case "friend" :
                __data.friend = (int)__reader.GetToken().GetLong();
                break;
            
            case "totalPower" :
                __data.totalPower = (int)__reader.GetToken().GetLong();
                break;
            
            case "gender" :
                __data.gender = (int)__reader.GetToken().GetLong();
                break;
            
            case "weaponGearId" :
                __data.weaponGearId = (int)__reader.GetToken().GetLong();
                break;
            
            case "headGearId" :
                __data.headGearId = (int)__reader.GetToken().GetLong();
                break;
            
            case "bodyGearId" :
                __data.bodyGearId = (int)__reader.GetToken().GetLong();
                break;
            
            case "armGearId" :
                __data.armGearId = (int)__reader.GetToken().GetLong();
                break;
            
            case "face" :
                __data.face = (int)__reader.GetToken().GetLong();
                break;
            
            case "userId" :
                __data.userId = (int)__reader.GetToken().GetLong();
                break;
            
            case "rec" :
                __data.rec = (int)__reader.GetToken().GetLong();
                break;
            
            case "player" :
                // The nested player object is read by its own serializer from the same reader. Its
                // opening token is not consumed here.
                __data.player = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "QuestQualifyData" :
                // The key is matched with its capital Q exactly as written; a lower-case spelling
                // would fall through to the default case.
                __data.QuestQualifyData = SimJsonQuestQualifyDataSerializer.DeserializeJsonReader(__reader);
                break;
            
            case "requirement" :
                __data.requirement = (int)__reader.GetToken().GetLong();
                break;
            
            case "comment" :
                __data.comment = __reader.GetToken().GetString();
                break;
            
            case "continueLimit" :
                __data.continueLimit = (int)__reader.GetToken().GetLong();
                break;
            
            case "auto" :
                __data.auto = (int)__reader.GetToken().GetLong();
                break;
            
            case "superMulti" :
                __data.superMulti = (int)__reader.GetToken().GetLong();
                break;
            
            case "superMultiMessage" :
                __data.superMultiMessage = __reader.GetToken().GetString();
                break;
            
            default :
                // Unrecognised keys go to SysJsonUtil.CheckOptionParams with the type name, the
                // key and the reader, and the loop then reads the next token.
                SysJsonUtil.CheckOptionParams("SimJsonQuestRoomData", token.GetString(), __reader);
                break;
            }
        }
        return __data;
    }
    
    public static SysJsonData SerializeJsonData(SimJsonQuestRoomData __data) {
        // Every field is written unconditionally, whether it is zero, false or an empty string.
        SysJsonData __json = SysJsonData.CreateDictionary();
        // Scalars become nodes through SysJsonData's explicit conversions from string, int and
        // bool.
        __json["msHost"] = (SysJsonData)__data.msHost;
        __json["msPort"] = (SysJsonData)__data.msPort;
        __json["distSpid"] = (SysJsonData)__data.distSpid;
        __json["lobbySpid"] = (SysJsonData)__data.lobbySpid;
        __json["roomSpid"] = (SysJsonData)__data.roomSpid;
        __json["questType"] = (SysJsonData)__data.questType;
        __json["eventType"] = (SysJsonData)__data.eventType;
        __json["questId"] = (SysJsonData)__data.questId;
        __json["joinNum"] = (SysJsonData)__data.joinNum;
        __json["isPassword"] = (SysJsonData)__data.isPassword;
        __json["rank"] = (SysJsonData)__data.rank;
        __json["level"] = (SysJsonData)__data.level;
        __json["friend"] = (SysJsonData)__data.friend;
        __json["totalPower"] = (SysJsonData)__data.totalPower;
        __json["gender"] = (SysJsonData)__data.gender;
        __json["weaponGearId"] = (SysJsonData)__data.weaponGearId;
        __json["headGearId"] = (SysJsonData)__data.headGearId;
        __json["bodyGearId"] = (SysJsonData)__data.bodyGearId;
        __json["armGearId"] = (SysJsonData)__data.armGearId;
        __json["face"] = (SysJsonData)__data.face;
        __json["userId"] = (SysJsonData)__data.userId;
        __json["rec"] = (SysJsonData)__data.rec;
        // The nested objects are built as SysJsonData nodes and stored under their keys.
        __json["player"] =  SimJsonPlayerDataSerializer.SerializeJsonData(__data.player);
        // QuestQualifyData is passed to its serializer as it stands; the field starts as a new
        // instance.
        __json["QuestQualifyData"] =  SimJsonQuestQualifyDataSerializer.SerializeJsonData(__data.QuestQualifyData);
        __json["requirement"] = (SysJsonData)__data.requirement;
        __json["comment"] = (SysJsonData)__data.comment;
        __json["continueLimit"] = (SysJsonData)__data.continueLimit;
        __json["auto"] = (SysJsonData)__data.auto;
        __json["superMulti"] = (SysJsonData)__data.superMulti;
        __json["superMultiMessage"] = (SysJsonData)__data.superMultiMessage;
        return __json;
    }
}
}

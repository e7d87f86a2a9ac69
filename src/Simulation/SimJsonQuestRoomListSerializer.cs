/*
 * Converts the quest room list response between SimJsonQuestRoomList and JSON. Deserialization
 * reads res, msg and stat directly. It gathers the room array by calling
 * SimJsonQuestRoomDataSerializer once per element on the shared reader. Serialization writes the
 * three scalars and then one entry per room.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestRoomListSerializer {

    public SimJsonQuestRoomListSerializer() { }
    
    public static string Serialize(SimJsonQuestRoomList __data) {
        return SerializeJsonData(__data).ToString(true, true);
    }
    
    /// <summary>
    /// Fields whose key is missing keep their initial values: 0, string.Empty and an empty room
    /// array.
    /// </summary>
    public static SimJsonQuestRoomList DeserializeJsonReader(SysJsonReader __reader) {
        SimJsonQuestRoomList __data = new SimJsonQuestRoomList();
        for (;;) {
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
            
            case "res" :
                __data.res = (int)__reader.GetToken().GetLong();
                break;
            
            case "msg" :
                __data.msg = __reader.GetToken().GetString();
                break;
            
            case "stat" :
                __data.stat = (int)__reader.GetToken().GetLong();
                break;
            
            case "room" :
            {
                // The loop skips the opening bracket and stops at the closing bracket or end of
                // input. Each other token, such as a room object's opening brace, is consumed
                // before one room is read. An empty array leaves room as a zero-length array.
                System.Collections.Generic.List<SimJsonQuestRoomData> __list = new System.Collections.Generic.List<SimJsonQuestRoomData>();
                for (;;) {
                    SysJsonToken tk = __reader.GetToken();
                    if (tk.type == SysJsonToken.Type.ArrayBegin) {
                        continue;
                    }
                    if (tk.type == SysJsonToken.Type.ArrayEnd) {
                        break;
                    }
                    if (tk.type == SysJsonToken.Type.End) {
                        break;
                    }
                    __list.Add(SimJsonQuestRoomDataSerializer.DeserializeJsonReader(__reader));
                }
                __data.room = __list.ToArray();
                break;
            }
            
            default :
                SysJsonUtil.CheckOptionParams("SimJsonQuestRoomList", token.GetString(), __reader);
                break;
            }
        }
        return __data;
    }
    
    public static SysJsonData SerializeJsonData(SimJsonQuestRoomList __data) {
        SysJsonData __json = SysJsonData.CreateDictionary();
        __json["res"] = (SysJsonData)__data.res;
        __json["msg"] = (SysJsonData)__data.msg;
        __json["stat"] = (SysJsonData)__data.stat;
        foreach(SimJsonQuestRoomData tmp in __data.room) {
            // Each room is added as the string from SimJsonQuestRoomDataSerializer.Serialize
            // converted to a SysJsonData, not as the node SerializeJsonData returns. With no
            // rooms, the room key is never referenced.
            __json["room"].Add((SysJsonData) SimJsonQuestRoomDataSerializer.Serialize(tmp));
        }
        return __json;
    }
}
}

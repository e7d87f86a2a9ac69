/*
 * Converts SimJsonURLMultiRoom values to and from JSON and hands each room entry to
 * SimJsonQuestRoomDataSerializer. The reading loop matches the other result serializers, with an
 * extra inner loop that gathers the room array.
 */
using System.Collections.Generic;
using DRAROTEC;


namespace Simulation
{
	public class SimJsonURLMultiRoomSerializer {
		public static string Serialize(SimJsonURLMultiRoom __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonURLMultiRoom DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonURLMultiRoom __data = new SimJsonURLMultiRoom();
			while ( true ) {
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if (__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				else if (__token.type == SysJsonToken.Type.Unknown) {
					break;
				}
				switch (__token.GetString()) {
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "expired":
					__data.expired = __reader.GetToken().GetBool();
					break;
				case "room":
				{
					List<SimJsonQuestRoomData> __array__room = new List<SimJsonQuestRoomData>();
					while ( true ) {
						SysJsonToken __token2 = __reader.GetToken();
						if (__token2.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if (__token2.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						else if (__token2.type == SysJsonToken.Type.Unknown) {
							break;
						}
						// Example: for a room array holding two objects, the ArrayBegin token is
						// skipped and token2 consumes the first element's opening brace. The
						// element serializer then reads fields up to that element's closing brace.
						// The second element follows the same path, and ArrayEnd ends the loop.
						__array__room.Add(SimJsonQuestRoomDataSerializer.DeserializeJsonReader(__reader));

					}
					// The parsed list replaces the default empty array; if the key never appears,
					// room stays empty.
					__data.room = __array__room.ToArray();
					}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonURLMultiRoom", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static SysJsonData SerializeJsonData(SimJsonURLMultiRoom __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			__node["expired"] = (SysJsonData)__data.expired; 
			// With an empty room array this loop never runs, so the node's "room" entry is never
			// touched.
			foreach (SimJsonQuestRoomData __value in __data.room) {
				__node["room"].Add(SimJsonQuestRoomDataSerializer.SerializeJsonData(__value));
			}
			return __node;
		}
	}
}

/*
 * Converts the friend-list reply between the data class and the DRAROTEC JSON tree. Reading takes
 * key and value tokens until the closing object token or the end of input. Each element of
 * friendList is parsed by the player serializer and collected into a list. Writing stores the
 * scalar fields and appends one serialized entry per player under friendList.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the friend-list reply, with its player array, to and from the DRAROTEC JSON tree.
	/// </summary>
	public class SimJsonFriendListSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendList DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendList obj = new SimJsonFriendList();
			while (true)
			{
				DRAROTEC.SysJsonToken tk = __reader.GetToken();
				if(tk.type==DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(tk.type==DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(tk.type==DRAROTEC.SysJsonToken.Type.None)
				{
					break;
				}
				switch(tk.GetString())
				{
					//	Item
				case "res":
					obj.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					obj.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					obj.stat = (int)__reader.GetToken().GetLong();
					break;
					//	配列
				case "friendList":
					{
						System.Collections.Generic.List<SimJsonPlayerData> objArray = new System.Collections.Generic.List<SimJsonPlayerData>();
						// The opening bracket is skipped, and the closing bracket or the end of
						// input ends the array. For the input [] nothing is added, and friendList
						// becomes a zero-length array.
						while (true)
						{
							DRAROTEC.SysJsonToken tkArray = __reader.GetToken();
							if(tkArray.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							else if (tkArray.type==DRAROTEC.SysJsonToken.Type.ArrayEnd)
							{
								break;
							}
							else if (tkArray.type==DRAROTEC.SysJsonToken.Type.None)
							{
								//	要素なしの空配列
								break;
							}
							// The element's first token has already been read by this loop, so the
							// player deserializer continues from the token after it.
							objArray.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
						}
						// The array is assigned only when the key is present. Otherwise the
						// zero-length default remains.
						obj.friendList = objArray.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendList",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendList __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			
			//	フィールド
			json["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
			json["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			json["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
			// When friendList is empty, nothing is appended.
			foreach(SimJsonPlayerData data in __data.friendList)
			{
				json["friendList"].Add((DRAROTEC.SysJsonData)SimJsonPlayerDataSerializer.Serialize(data));
			}
			
			return json;
		}
		
	}
}

/*
 * Converts the opponent-history reply between the data class and the DRAROTEC JSON tree.
 * DeserializeJsonReader reads keys and values from a token stream and hands each user_list element
 * to the player serializer. It stops at the closing object token or the end of input.
 * SerializeJsonData writes the three scalar fields and then appends each player to user_list.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the opponent-history reply, including its player list, to and from the DRAROTEC JSON
	/// tree.
	/// </summary>
	public class SimJsonFriendBattleRecordSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendBattleRecord __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendBattleRecord DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendBattleRecord obj = new SimJsonFriendBattleRecord();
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
				case "user_list":
					{
						System.Collections.Generic.List<SimJsonPlayerData> objArray = new System.Collections.Generic.List<SimJsonPlayerData>();
						// In the array loop, the opening bracket is skipped and the closing
						// bracket or the end of input stops it. For the input [] no element is
						// added, so user_list becomes a zero-length array.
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
							// The token just read is consumed before the player deserializer runs,
							// so that deserializer starts reading after it.
							objArray.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
						}
						// The default array is replaced only when the user_list key was present in
						// the input.
						obj.user_list = objArray.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendBattleRecord",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendBattleRecord __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			
			//	フィールド
			json["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
			json["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			json["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
			// When user_list is empty, this loop adds nothing to the tree.
			foreach(SimJsonPlayerData data in __data.user_list)
			{
				json["user_list"].Add((DRAROTEC.SysJsonData)SimJsonPlayerDataSerializer.Serialize(data));
			}
			
			return json;
		}
		
	}
}

/*
 * Converts the accept reply between the data class and the DRAROTEC JSON tree. Serialize builds
 * the tree through SerializeJsonData and renders it as text. DeserializeJsonReader pulls tokens
 * from a reader and fills a fresh object key by key until it meets the closing object token or the
 * end of input.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the accept reply to and from the DRAROTEC JSON tree.
	/// </summary>
	public class SimJsonFriendAcceptSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendAccept __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendAccept DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendAccept obj = new SimJsonFriendAccept();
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
				// Any other token is taken as a key name, and the token after it as the value.
				// Keys may arrive in any order. A key missing from the input leaves its field at
				// the default: 0, or an empty string for msg.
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
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendAccept",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendAccept __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			
			//	フィールド
			json["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
			json["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			json["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
			
			return json;
		}
		
	}
}

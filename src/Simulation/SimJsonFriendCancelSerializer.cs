/*
 * Turns the cancel reply into a DRAROTEC JSON tree or text, and rebuilds it from a token reader.
 * Reading skips the opening object token, then treats each token as a key and the token after it
 * as that key's value. It ends at the closing object token or when the reader runs out.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the cancel reply to and from the DRAROTEC JSON tree.
	/// </summary>
	public class SimJsonFriendCancelSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendCancel __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendCancel DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendCancel obj = new SimJsonFriendCancel();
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
				// The keys are matched by exact name in any order. A key that is absent keeps the
				// field initializer's value, so the input {} yields res 0, stat 0 and an empty
				// msg.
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
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendCancel",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendCancel __data)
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

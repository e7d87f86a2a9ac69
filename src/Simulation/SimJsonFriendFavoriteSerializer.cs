/*
 * Converts the favourite reply between the data class and the DRAROTEC JSON tree. Writing goes
 * through SerializeJsonData, which fills a dictionary, and Serialize renders that as a string.
 * Reading builds a new object and consumes tokens pairwise, a key then its value, until the
 * closing object token or the end of input stops the loop.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the favourite reply to and from the DRAROTEC JSON tree.
	/// </summary>
	public class SimJsonFriendFavoriteSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendFavorite __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendFavorite DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendFavorite obj = new SimJsonFriendFavorite();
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
				// The order of keys does not matter. Numbers are read as long and narrowed to int.
				// Any field the input omits stays at its default, which is 0 for the numbers or an
				// empty msg.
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
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendFavorite",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendFavorite __data)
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

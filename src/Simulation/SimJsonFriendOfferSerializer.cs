/*
 * Converts the offer reply, which has one more integer than the other friend replies, between the
 * data class and the DRAROTEC JSON tree. Serialize renders the dictionary built by
 * SerializeJsonData as text. DeserializeJsonReader reads key and value token pairs into a new
 * object until the closing object token or the end of input.
 */
namespace Simulation
{
	/// <summary>
	/// Converts the offer reply, including offer_result, to and from the DRAROTEC JSON tree.
	/// </summary>
	public class SimJsonFriendOfferSerializer
	{
		/// <summary>
		/// シリアライズ(文字列)
		/// </summary>
		public static string Serialize( SimJsonFriendOffer __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// 逆シリアライズ
		/// </summary>
		public static SimJsonFriendOffer DeserializeJsonReader( DRAROTEC.SysJsonReader __reader)
		{
			SimJsonFriendOffer obj = new SimJsonFriendOffer();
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
				// Any key order is accepted. A missing offer_result stays 0, like res and stat,
				// and a missing msg stays empty. Unmatched keys are passed to CheckOptionParams.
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
				case "offer_result":
					obj.offer_result = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendOffer",tk.GetString(),__reader);
					break;
				}
			}
			return obj;
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonFriendOffer __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			
			//	フィールド
			json["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
			json["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			json["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
			// offer_result is written after the three fields it shares with the other friend
			// replies.
			json["offer_result"] = (DRAROTEC.SysJsonData)(long)__data.offer_result;
			
			return json;
		}
		
	}
}

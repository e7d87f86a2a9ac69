/*
 * Converts SimJsonCompleteIapPurchaseGoogle to and from the SysJsonReader and SysJsonData types.
 * Deserializing reads key/value token pairs until ObjectEnd or None, ignoring any ObjectBegin, and
 * narrows integer values from GetLong to Int32. The nested cp_result is handed to
 * SimJsonCpPurchaseResultSerializer on the shared reader. Serializing writes the five keys in a
 * fixed order, and Serialize renders the tree as text.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompleteIapPurchaseGoogleSerializer
	{
		static Dictionary<string, int> fieldIndex;
		public static string Serialize(SimJsonCompleteIapPurchaseGoogle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonCompleteIapPurchaseGoogle DeserializeJsonReader(SysJsonReader __reader)
		{
			string key;
			SimJsonCompleteIapPurchaseGoogle data = new SimJsonCompleteIapPurchaseGoogle();
			while (true) {
				SysJsonToken token = __reader.GetToken();
				if (token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if (token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if (token.type == SysJsonToken.Type.None) {
					break;
				}

				key = token.GetString();
				switch (key) {
					case "res":
						data.res = (Int32) __reader.GetToken().GetLong();
						break;
					case "msg":
						data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						data.stat = (Int32) __reader.GetToken().GetLong();
						break;
					case "cp_result":
						// cp_result changes only if its key is present, so a response without it
						// keeps the instance created by the field initializer.
						data.cp_result = SimJsonCpPurchaseResultSerializer.DeserializeJsonReader(__reader);
						break;
					case "cp_destination":
						data.cp_destination = (Int32) __reader.GetToken().GetLong();
						break;
					// Keys outside the five handled above reach CheckOptionParams after their key
					// token is consumed, so the value is left for that call.
					default:{
						SysJsonUtil.CheckOptionParams("SimJsonCompleteIapPurchaseGoogle", token.GetString(), __reader);
						break;}
				}
			}
			return data;
		}
		public static SysJsonData SerializeJsonData(SimJsonCompleteIapPurchaseGoogle __data)
		{
			SysJsonData json = SysJsonData.CreateDictionary();
			json["res"] = (SysJsonData) __data.res;
			json["msg"] = (SysJsonData) __data.msg;
			json["stat"] = (SysJsonData) __data.stat;
			json["cp_result"] = (SysJsonData) SimJsonCpPurchaseResultSerializer.Serialize(__data.cp_result);
			json["cp_destination"] = (SysJsonData) __data.cp_destination;
			return json;
		}
	}
}

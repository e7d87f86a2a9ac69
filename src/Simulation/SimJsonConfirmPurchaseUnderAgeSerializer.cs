/*
 * Converts SimJsonConfirmPurchaseUnderAge to and from the SysJsonReader and SysJsonData types.
 * Reading takes key/value token pairs until ObjectEnd or None, skipping any ObjectBegin. res and
 * stat are narrowed from GetLong to Int32, and msg, item_id and uniq_id are read with GetString.
 * Writing emits the five keys in a fixed order, and Serialize renders them as text.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonConfirmPurchaseUnderAgeSerializer
	{
		static Dictionary<string, int> fieldIndex;
		public static string Serialize(SimJsonConfirmPurchaseUnderAge __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonConfirmPurchaseUnderAge DeserializeJsonReader(SysJsonReader __reader)
		{
			string key;
			SimJsonConfirmPurchaseUnderAge data = new SimJsonConfirmPurchaseUnderAge();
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
					case "item_id":
						// item_id and uniq_id start as String.Empty, so a response lacking either
						// key leaves an empty string rather than null.
						data.item_id = __reader.GetToken().GetString();
						break;
					case "uniq_id":
						data.uniq_id = __reader.GetToken().GetString();
						break;
					default:{
						// Unknown keys go to CheckOptionParams with this type's name, and their
						// key token is already consumed.
						SysJsonUtil.CheckOptionParams("SimJsonConfirmPurchaseUnderAge", token.GetString(), __reader);
						break;}
				}
			}
			return data;
		}
		public static SysJsonData SerializeJsonData(SimJsonConfirmPurchaseUnderAge __data)
		{
			SysJsonData json = SysJsonData.CreateDictionary();
			json["res"] = (SysJsonData) __data.res;
			json["msg"] = (SysJsonData) __data.msg;
			json["stat"] = (SysJsonData) __data.stat;
			json["item_id"] = (SysJsonData) __data.item_id;
			json["uniq_id"] = (SysJsonData) __data.uniq_id;
			return json;
		}
	}
}

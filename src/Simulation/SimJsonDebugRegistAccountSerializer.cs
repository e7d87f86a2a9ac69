/*
 * Converts SimJsonDebugRegistAccount to and from JSON with the DRAROTEC token reader and data
 * tree. DeserializeJsonReader treats each token that is not an object boundary or End as a key and
 * reads the following token as its value. SerializeJsonData writes the four fields in declaration
 * order, and Serialize renders that tree as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDebugRegistAccountSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDebugRegistAccount __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDebugRegistAccount DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDebugRegistAccount simJsonDebugRegistAccount = new SimJsonDebugRegistAccount();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
				{
				case "res":
					// The long from the token is narrowed by the cast; in an unchecked context
					// 2147483648 would become -2147483648.
					simJsonDebugRegistAccount.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonDebugRegistAccount.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonDebugRegistAccount.stat = (int)__reader.GetToken().GetLong();
					break;
				case "account_id":
					simJsonDebugRegistAccount.account_id = __reader.GetToken().GetString();
					break;
				default:
					// Unrecognised keys are handed, with the type name and the reader, to
					// CheckOptionParams instead of being read here.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDebugRegistAccount", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDebugRegistAccount;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDebugRegistAccount __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			sysJsonData["account_id"] = __data.account_id;
			return sysJsonData;
		}
	}
}

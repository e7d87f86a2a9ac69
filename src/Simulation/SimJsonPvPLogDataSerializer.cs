/*
 * Converts PvP log entries between JSON and SimJsonPvPLogData. Deserialize parses text, and
 * DeserializeJsonData picks each of the four keys from the tree, verifies its type, and then
 * checks the object with VerifyEmptyObject. DeserializeJsonReader reads the same keys from a token
 * stream, and SerializeJsonData and Serialize write them back. All four keys are required on both
 * read paths.
 */
using System.Collections.Generic;

namespace Simulation {
	///
	/// PvPLogDataを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonPvPLogDataSerializer {
		
		#region Public static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPLogData Deserialize(string __jsonText)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonPvPLogData data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonPvPLogData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		#endregion Public static method.

		#region Private static variable.

		private static Dictionary<string, int> andSerializeMemberTable_ = null;

		#endregion Private static variable.
		
		#region Private static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPLogData DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			SimJsonPvPLogData v_data = new SimJsonPvPLogData();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("id");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPLogData.id", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					// id and time are long fields, so they keep the full 64-bit value. Only
					// category is narrowed to int.
					v_data.id = elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("category");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPLogData.category", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.category = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("text");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPLogData.text", ref elementData, DRAROTEC.SysJsonType.String, isNecessary: true)) {
					v_data.text = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("time");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPLogData.time", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.time = elementData.GetLong();
				}
			}

			// This must stay after the four Pickout blocks, so it sees the object only after every
			// known key has been taken.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonPvPLogData", __jsonData);

			return v_data;
		}		
		
		///
		/// DRAROTEC.SysJsonReaderを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPLogData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// All four keys are required, so each has a flag. A missing key is logged after the
			// loop, but the object is still returned.
			bool v_foundId = false;
			bool v_foundCategory = false;
			bool v_foundText = false;
			bool v_foundTime = false;

			SimJsonPvPLogData v_data = new SimJsonPvPLogData();
			while(true) {
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if(token.type == DRAROTEC.SysJsonToken.Type.Undefined) {
					break;
				}
				// The key token selects the case, and that case reads the value from the next
				// token, so keys may come in any order.
				switch(token.GetString()) {
				case "id" : {
					v_foundId = true;
					v_data.id = __reader.GetToken().GetLong();
				} break;
				case "category" : {
					v_foundCategory = true;
					v_data.category = (int) __reader.GetToken().GetLong();
				} break;
				case "text" : {
					v_foundText = true;
					v_data.text = __reader.GetToken().GetString();
				} break;
				case "time" : {
					v_foundTime = true;
					v_data.time = __reader.GetToken().GetLong();
				} break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonPvPLogData", token.GetString(), __reader);
					break;
				}
			}
			if(v_foundId == false) {
				DRAROTEC.SysJsonUtil.LogError("'id' not Found");
			}
			if(v_foundCategory == false) {
				DRAROTEC.SysJsonUtil.LogError("'category' not Found");
			}
			if(v_foundText == false) {
				DRAROTEC.SysJsonUtil.LogError("'text' not Found");
			}
			if(v_foundTime == false) {
				DRAROTEC.SysJsonUtil.LogError("'time' not Found");
			}

			return v_data;
		}

		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonPvPLogData __data)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			// Values are written as-is. id and time go out as 64-bit numbers, matching how both
			// readers take them back.
			jsonData["id"] = __data.id;
			jsonData["category"] = __data.category;
			jsonData["text"] = __data.text;
			jsonData["time"] = __data.time;

			return jsonData;
		}
		
		#endregion Private static method.
	}
}

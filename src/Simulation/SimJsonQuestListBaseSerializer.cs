/*
 * Converts a quest list response between JSON and SimJsonQuestListBase using a parsed SysJsonData
 * tree. DeserializeJsonData picks res, msg, hash and the worldBase list, passing each world entry
 * to SimJsonWorldBaseDataSerializer. SerializeJsonData writes them back, and Serialize renders the
 * result as text.
 */
using System.Collections.Generic;

namespace Simulation {

	///
	/// QuestListBaseを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonQuestListBaseSerializer {

		#region Public static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonQuestListBase Deserialize(string __jsonText)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonQuestListBase data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonQuestListBase __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		#endregion Public static method.
		
		#region Private static method.

		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonQuestListBase DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			SimJsonQuestListBase v_data = new SimJsonQuestListBase();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("res");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestListBase.res", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.res = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("msg");
				// msg is the only optional key here. res, hash and worldBase are required.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestListBase.msg", ref elementData, DRAROTEC.SysJsonType.String)) {
					v_data.msg = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("hash");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestListBase.hash", ref elementData, DRAROTEC.SysJsonType.String, isNecessary: true)) {
					v_data.hash = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("worldBase");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestListBase.worldBase", ref elementData, DRAROTEC.SysJsonType.List, isNecessary: true)) {
					v_data.worldBase = new SimJsonWorldBaseData[elementData.Count];
					for(int scan = 0; scan < elementData.Count; scan++) {
						// Each world entry is turned back into text and read by its own new
						// reader, so entries never share a reader position.
						v_data.worldBase[scan] = SimJsonWorldBaseDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(elementData[scan].ToString()));
					}
				}
			}

			// This runs last, after res, msg, hash and worldBase have all been picked.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonQuestListBase", __jsonData);

			return v_data;
		}

		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonQuestListBase __data)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["res"] = __data.res;
			jsonData["msg"] = __data.msg;
			jsonData["hash"] = __data.hash;
			// worldBase must not be null, because foreach over a null array throws
			// NullReferenceException.
			foreach(var worldBase in __data.worldBase) {
				jsonData["worldBase"].Add(SimJsonWorldBaseDataSerializer.Serialize(worldBase));
			}

			return jsonData;
		}

		#endregion Private static method.
	}
}

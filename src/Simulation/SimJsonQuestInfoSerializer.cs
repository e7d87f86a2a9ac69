/*
 * Converts quest entries between JSON and SimJsonQuestInfo, reading only from a parsed SysJsonData
 * tree. DeserializeJsonData picks and verifies each key and passes the nested QuestQualifyData to
 * its own serializer as re-read text. SerializeJsonData writes the four keys back, and Serialize
 * renders them as text.
 */
namespace Simulation {
	///
	/// QuestInfoを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonQuestInfoSerializer {
		
		#region Public static method.
		
		///
		/// jsonCreatorを使って復元.
		///
		public static SimJsonQuestInfo Deserialize(string __jsonText)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonQuestInfo data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonSerializerでシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonQuestInfo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		#endregion Public static method.

		#region Private static method.
		
		///
		/// jsonCreatorを使って復元.
		///
		/// jsonCreater
		public static SimJsonQuestInfo DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			SimJsonQuestInfo v_data = new SimJsonQuestInfo();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("questId");
				// Only questId is required. eventMessage, numClear and QuestQualifyData are
				// optional and keep their defaults when absent.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestInfo.questId", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.questId = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("eventMessage");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestInfo.eventMessage", ref elementData, DRAROTEC.SysJsonType.String)) {
					v_data.eventMessage = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("numClear");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestInfo.numClear", ref elementData, DRAROTEC.SysJsonType.Long)) {
					v_data.numClear = (int)elementData.GetLong();
				}
			}
			{
				// The key is spelled with a capital Q, exactly as the field is, so the writer and
				// the reader must keep the same spelling.
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("QuestQualifyData");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonQuestInfo.QuestQualifyData", ref elementData, DRAROTEC.SysJsonType.Dictionary)) {
					// The subtree is turned back into text so the qualify data serializer's token
					// reader can start at its ObjectBegin.
					v_data.QuestQualifyData = SimJsonQuestQualifyDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(elementData.ToString()));
				}
			}

			// This runs after all four Pickout blocks and checks what remains of the object.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonQuestInfo", __jsonData);

			return v_data;
		}

		///
		/// jsonSerializerでシリアライズ.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonQuestInfo __data)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["questId"] = __data.questId;
			jsonData["eventMessage"] = __data.eventMessage;
			jsonData["numClear"] = __data.numClear;
			// Written as a Dictionary, as DeserializeJsonData expects for this key.
			jsonData["QuestQualifyData"] = SimJsonQuestQualifyDataSerializer.SerializeJsonData(__data.QuestQualifyData);

			return jsonData;
		}
		
		#endregion Private static method.
	}
}

/*
 * Converts a PvP opponent entry between JSON and SimJsonPvPBattleHunerData. Deserialize parses
 * text, and DeserializeJsonData then picks and verifies each key from the tree.
 * DeserializeJsonReader reads the same keys from a token stream, and SerializeJsonData and
 * Serialize write them back. Reading the two nested types, formation entries and rival quest data,
 * is left to SimJsonPvPFormationDataSerializer and SimJsonPvPRivalQuestDataSerializer. The tree
 * path gives those serializers a new reader over each nested value's text, while the token path
 * passes its own reader so they continue from its current position.
 */
using System.Collections.Generic;

namespace Simulation {
	///
	/// PvPBattleHunerDataを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonPvPBattleHunerDataSerializer {
		
		#region Public static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPBattleHunerData Deserialize(string __jsonText)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonPvPBattleHunerData data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonPvPBattleHunerData __data)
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
		public static SimJsonPvPBattleHunerData DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			SimJsonPvPBattleHunerData v_data = new SimJsonPvPBattleHunerData();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("id");
				// Every key of this type is read with isNecessary: true. If Verify fails, the
				// field keeps its constructor default, which for the arrays is a zero-length
				// array.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.id", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.id = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("rank");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.rank", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.rank = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("date");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.date", ref elementData, DRAROTEC.SysJsonType.List, isNecessary: true)) {
					v_data.date = new long[elementData.Count];
					for(int scan = 0; scan < elementData.Count; scan++) {
						// There is no cast here because date is long[], so each value keeps all 64
						// bits, unlike the int fields.
						v_data.date[scan] = elementData[scan].GetLong();
					}
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("time");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.time", ref elementData, DRAROTEC.SysJsonType.List, isNecessary: true)) {
					v_data.time = new string[elementData.Count];
					for(int scan = 0; scan < elementData.Count; scan++) {
						v_data.time[scan] = elementData[scan].GetString();
					}
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("rate");
				// rate is kept as the JSON string itself and is not parsed as a number.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.rate", ref elementData, DRAROTEC.SysJsonType.String, isNecessary: true)) {
					v_data.rate = elementData.GetString();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("isScout");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.isScout", ref elementData, DRAROTEC.SysJsonType.Bool, isNecessary: true)) {
					v_data.isScout = elementData.GetBool();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("scoutGold");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.scoutGold", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.scoutGold = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("formation");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.formation", ref elementData, DRAROTEC.SysJsonType.List, isNecessary: true)) {
					v_data.formation = new SimJsonPvPFormationData[elementData.Count];
					for(int scan = 0; scan < elementData.Count; scan++) {
						// Each formation element is turned back into JSON text and read by a new
						// SysJsonReader, so the nested token-based reader starts at that element's
						// own opening token. Because each element gets its own reader, elements
						// never share a reader position.
						v_data.formation[scan] = SimJsonPvPFormationDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(elementData[scan].ToString()));
					}
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("rivalQuestData");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonPvPBattleHunerData.rivalQuestData", ref elementData, DRAROTEC.SysJsonType.Dictionary, isNecessary: true)) {
					// The single nested object takes the same text round trip, and only when
					// Verify sees a Dictionary.
					v_data.rivalQuestData = SimJsonPvPRivalQuestDataSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(elementData.ToString()));
				}
			}

			// This runs after all nine Pickout blocks, so any field added to this type must be
			// picked above this point.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonPvPBattleHunerData", __jsonData);

			return v_data;
		}		
		
		///
		/// DRAROTEC.SysJsonReaderを使って復元.
		///
		/// jsonテキスト
		public static SimJsonPvPBattleHunerData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Each of the nine keys is required, so each has a flag that is checked once the loop
			// ends.
			bool v_foundId = false;
			bool v_foundRank = false;
			bool v_foundDate = false;
			bool v_foundTime = false;
			bool v_foundRate = false;
			bool v_foundIsScout = false;
			bool v_foundScoutGold = false;
			bool v_foundFormation = false;
			bool v_foundRivalQuestData = false;

			SimJsonPvPBattleHunerData v_data = new SimJsonPvPBattleHunerData();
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
				switch(token.GetString()) {
				case "id" : {
					v_foundId = true;
					v_data.id = (int) __reader.GetToken().GetLong();
				} break;
				case "rank" : {
					v_foundRank = true;
					v_data.rank = (int) __reader.GetToken().GetLong();
				} break;
				case "date" : {
					v_foundDate = true;
					List<long> v_list = new List<long>();
					// Values are collected until ArrayEnd or Undefined. An empty list [] yields a
					// zero-length array.
					while(true) {
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.Undefined) {
							break;
						}
						v_list.Add(elementToken.GetLong());
					}
					v_data.date = v_list.ToArray();
				} break;
				case "time" : {
					v_foundTime = true;
					List<string> v_list = new List<string>();
					while(true) {
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.Undefined) {
							break;
						}
						v_list.Add(elementToken.GetString());
					}
					v_data.time = v_list.ToArray();
				} break;
				case "rate" : {
					v_foundRate = true;
					v_data.rate = __reader.GetToken().GetString();
				} break;
				case "isScout" : {
					v_foundIsScout = true;
					v_data.isScout = __reader.GetToken().GetBool();
				} break;
				case "scoutGold" : {
					v_foundScoutGold = true;
					v_data.scoutGold = (int) __reader.GetToken().GetLong();
				} break;
				case "formation" : {
					v_foundFormation = true;
					List<SimJsonPvPFormationData> v_list = new List<SimJsonPvPFormationData>();
					while(true) {
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.Undefined) {
							break;
						}
						// The token just read is the element's opening ObjectBegin, and the nested
						// reader skips ObjectBegin anyway. For [ {..}, {..} ] the order is:
						// ArrayBegin is skipped, ObjectBegin triggers one nested read up to its
						// ObjectEnd, the next ObjectBegin triggers another, and ArrayEnd ends the
						// loop.
						v_list.Add(SimJsonPvPFormationDataSerializer.DeserializeJsonReader(__reader));
					}
					v_data.formation = v_list.ToArray();
				} break;
				case "rivalQuestData" : {
					v_foundRivalQuestData = true;
					// The shared reader is passed here with no text round trip. The nested reader
					// consumes the object's ObjectBegin itself and stops at its ObjectEnd, which
					// leaves this loop positioned at the next key.
					v_data.rivalQuestData = SimJsonPvPRivalQuestDataSerializer.DeserializeJsonReader(__reader);
				} break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonPvPBattleHunerData", token.GetString(), __reader);
					break;
				}
			}
			// A missing key is only logged, and the partly filled object is still returned.
			if(v_foundId == false) {
				DRAROTEC.SysJsonUtil.LogError("'id' not Found");
			}
			if(v_foundRank == false) {
				DRAROTEC.SysJsonUtil.LogError("'rank' not Found");
			}
			if(v_foundDate == false) {
				DRAROTEC.SysJsonUtil.LogError("'date' not Found");
			}
			if(v_foundTime == false) {
				DRAROTEC.SysJsonUtil.LogError("'time' not Found");
			}
			if(v_foundRate == false) {
				DRAROTEC.SysJsonUtil.LogError("'rate' not Found");
			}
			if(v_foundIsScout == false) {
				DRAROTEC.SysJsonUtil.LogError("'isScout' not Found");
			}
			if(v_foundScoutGold == false) {
				DRAROTEC.SysJsonUtil.LogError("'scoutGold' not Found");
			}
			if(v_foundFormation == false) {
				DRAROTEC.SysJsonUtil.LogError("'formation' not Found");
			}
			if(v_foundRivalQuestData == false) {
				DRAROTEC.SysJsonUtil.LogError("'rivalQuestData' not Found");
			}

			return v_data;
		}

		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonPvPBattleHunerData __data)
		{
			// Lists are built by appending under their key. date, time and formation must not be
			// null, because foreach over a null array throws NullReferenceException.
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["id"] = __data.id;
			jsonData["rank"] = __data.rank;
			foreach(var element in __data.date) {
				jsonData["date"].Add(element);
			}
			foreach(var element in __data.time) {
				jsonData["time"].Add(element);
			}
			jsonData["rate"] = __data.rate;
			jsonData["isScout"] = __data.isScout;
			jsonData["scoutGold"] = __data.scoutGold;
			foreach(var element in __data.formation) {
				jsonData["formation"].Add(SimJsonPvPFormationDataSerializer.Serialize(element));
			}
			jsonData["rivalQuestData"] = SimJsonPvPRivalQuestDataSerializer.Serialize(__data.rivalQuestData);

			return jsonData;
		}
		
		#endregion Private static method.
	}
}

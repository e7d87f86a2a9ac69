/*
 * Converts monster breed records between JSON and SimJsonMonsterBreedData, with two read paths and
 * one write path. Deserialize parses text into a SysJsonData tree and passes it to
 * DeserializeJsonData. That method picks out each known key, checks its type with Verify, copies
 * the value, and then calls VerifyEmptyObject on what remains. DeserializeJsonReader instead walks
 * a SysJsonReader token stream one key at a time, so other serializers can read from a shared
 * reader, and it logs any required key it never saw. SerializeJsonData builds a dictionary with
 * the same keys, and Serialize turns it into text.
 */
namespace Simulation {
	///
	/// MonsterBreedDataを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonMonsterBreedDataSerializer {
		
		#region Public static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonMonsterBreedData Deserialize(string __jsonText)
		{
			// Parsing and field mapping are separate steps, so a caller that already holds a
			// SysJsonData tree can call DeserializeJsonData directly.
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateFromJsonText(__jsonText);

			SimJsonMonsterBreedData data = DeserializeJsonData(jsonData);

			return data;
		}
		
		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static string Serialize(SimJsonMonsterBreedData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		#endregion Public static method.

		#region Private static variable.

		private static System.Collections.Generic.Dictionary<string, int> andSerializeMemberTable_ = null;

		#endregion Private static variable.
		
		#region Private static method.
		
		///
		/// jsonテキストを使って復元.
		///
		/// jsonテキスト
		public static SimJsonMonsterBreedData DeserializeJsonData(DRAROTEC.SysJsonData __jsonData)
		{
			// A field whose key is absent or fails Verify keeps the value the
			// SimJsonMonsterBreedData constructor gave it.
			SimJsonMonsterBreedData v_data = new SimJsonMonsterBreedData();

			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("id");
				// id, level, attack, hp, defense and isNew are passed with isNecessary: true, so
				// they count as required. elementData goes to Verify by ref, so Verify may replace
				// it before the value is read, and the field is assigned only when Verify returns
				// true.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.id", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					// GetLong returns a 64-bit value, and in the default unchecked context the
					// explicit cast keeps only its low 32 bits, so 4294967297 becomes 1.
					v_data.id = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("level");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.level", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.level = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("exceedLimit");
				// exceedLimit, exp, sally and defeat are passed without isNecessary, so a missing
				// key is tolerated.
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.exceedLimit", ref elementData, DRAROTEC.SysJsonType.Long)) {
					v_data.exceedLimit = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("attack");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.attack", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.attack = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("hp");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.hp", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.hp = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("defense");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.defense", ref elementData, DRAROTEC.SysJsonType.Long, isNecessary: true)) {
					v_data.defense = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("exp");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.exp", ref elementData, DRAROTEC.SysJsonType.Long)) {
					v_data.exp = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("sally");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.sally", ref elementData, DRAROTEC.SysJsonType.List)) {
					// The array is sized from the list's Count, so an empty JSON list gives a
					// zero-length array, while a missing key leaves the default.
					v_data.sally = new int[elementData.Count];
					for(int scan = 0; scan < elementData.Count; scan++) {
						v_data.sally[scan] = (int)elementData[scan].GetLong();
					}
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("defeat");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.defeat", ref elementData, DRAROTEC.SysJsonType.Long)) {
					v_data.defeat = (int)elementData.GetLong();
				}
			}
			{
				DRAROTEC.SysJsonData elementData = __jsonData.Pickout("isNew");
				if(DRAROTEC.SysJsonUtil.Verify("SimJsonMonsterBreedData.isNew", ref elementData, DRAROTEC.SysJsonType.Bool, isNecessary: true)) {
					v_data.isNew = elementData.GetBool();
				}
			}

			// This call must stay below every Pickout block, because it checks the object as it
			// stands after all known keys have been picked. A new field must be picked above it.
			DRAROTEC.SysJsonUtil.VerifyEmptyObject("SimJsonMonsterBreedData", __jsonData);

			return v_data;
		}		
		
		///
		/// DRAROTEC.SysJsonReaderを使って復元.
		///
		/// jsonテキスト
		public static SimJsonMonsterBreedData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Only required keys get a flag. The checks after the loop only log, so the object is
			// returned even when keys are missing.
			bool v_foundId = false;
			bool v_foundLevel = false;
			bool v_foundAttack = false;
			bool v_foundHp = false;
			bool v_foundDefense = false;
			bool v_foundIsNew = false;

			SimJsonMonsterBreedData v_data = new SimJsonMonsterBreedData();
			// Each pass reads one key token, and the case for that key reads its value with the
			// next GetToken call, which keeps key and value in step. Keys may come in any order,
			// and a repeated key overwrites the earlier value.
			while(true) {
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				// As in the other readers, an Undefined token from a truncated stream also ends
				// this loop.
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd || token.type == DRAROTEC.SysJsonToken.Type.Undefined) {
					break;
				}
				switch(token.GetString()) {
				case "id" : {
					v_foundId = true;
					v_data.id = (int) __reader.GetToken().GetLong();
				} break;
				case "level" : {
					v_foundLevel = true;
					v_data.level = (int) __reader.GetToken().GetLong();
				} break;
				case "exceedLimit" : {
					v_data.exceedLimit = (int) __reader.GetToken().GetLong();
				} break;
				case "attack" : {
					v_foundAttack = true;
					v_data.attack = (int) __reader.GetToken().GetLong();
				} break;
				case "hp" : {
					v_foundHp = true;
					v_data.hp = (int) __reader.GetToken().GetLong();
				} break;
				case "defense" : {
					v_foundDefense = true;
					v_data.defense = (int) __reader.GetToken().GetLong();
				} break;
				case "exp" : {
					v_data.exp = (int) __reader.GetToken().GetLong();
				} break;
				case "sally" : {
					System.Collections.Generic.List<int> v_list = new System.Collections.Generic.List<int>();
					// The ArrayBegin token is skipped and numbers are collected until ArrayEnd.
					// For example, [3, 5] arrives as ArrayBegin, 3, 5, ArrayEnd and yields the
					// array {3, 5}.
					while(true) {
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || elementToken.type == DRAROTEC.SysJsonToken.Type.Undefined) {
							break;
						}
						v_list.Add((int)elementToken.GetLong());
					}
					v_data.sally = v_list.ToArray();
				} break;
				case "defeat" : {
					v_data.defeat = (int) __reader.GetToken().GetLong();
				} break;
				case "isNew" : {
					v_foundIsNew = true;
					v_data.isNew = __reader.GetToken().GetBool();
				} break;
				default:
					// An unknown key is passed to CheckOptionParams together with the reader. The
					// loop then reads its next token as a key, so whatever that call consumes
					// decides where parsing resumes.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterBreedData", token.GetString(), __reader);
					break;
				}
			}
			if(v_foundId == false) {
				DRAROTEC.SysJsonUtil.LogError("'id' not Found");
			}
			if(v_foundLevel == false) {
				DRAROTEC.SysJsonUtil.LogError("'level' not Found");
			}
			if(v_foundAttack == false) {
				DRAROTEC.SysJsonUtil.LogError("'attack' not Found");
			}
			if(v_foundHp == false) {
				DRAROTEC.SysJsonUtil.LogError("'hp' not Found");
			}
			if(v_foundDefense == false) {
				DRAROTEC.SysJsonUtil.LogError("'defense' not Found");
			}
			if(v_foundIsNew == false) {
				DRAROTEC.SysJsonUtil.LogError("'isNew' not Found");
			}

			return v_data;
		}

		///
		/// jsonテキストにシリアライズ.
		/// まだ、サーバー向けフォーマットを固定しないため、暫定的にここに.
		///
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterBreedData __data)
		{
			DRAROTEC.SysJsonData jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["id"] = __data.id;
			jsonData["level"] = __data.level;
			jsonData["exceedLimit"] = __data.exceedLimit;
			jsonData["attack"] = __data.attack;
			jsonData["hp"] = __data.hp;
			jsonData["defense"] = __data.defense;
			jsonData["exp"] = __data.exp;

			// sally must not be null, because foreach over a null array throws
			// NullReferenceException. Each number is appended under the "sally" key.
			foreach(var element in __data.sally) {
				jsonData["sally"].Add(element);
			}
			jsonData["defeat"] = __data.defeat;
			jsonData["isNew"] = __data.isNew;

			return jsonData;
		}
		
		#endregion Private static method.
	}
}

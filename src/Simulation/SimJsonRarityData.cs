/*
 * Holds five gold amounts as plain integers and converts them to and from JSON.
 * DeserializeJsonReader walks a token stream key by key and fills a fresh object.
 * SerializeJsonData builds a dictionary node with the same five keys, and Serialize turns that
 * node into text. Both directions use the same key strings, so renaming a field means changing its
 * case label and its dictionary key together.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimJsonRarityData {
	///<summary>
	///ex_slot1解放のゴールド
	///</summary>
	public int ex_slot1_gold;
	///<summary>
	///ex_slot2解放のゴールド
	///</summary>
	public int ex_slot2_gold;
	///<summary>
	///ex_slot3解放のゴールド
	///</summary>
	public int ex_slot3_gold;
	///<summary>
	///ex_slot4解放のゴールド
	///</summary>
	public int ex_slot4_gold;
	///<summary>
	///レアスロットアップのゴールド
	///</summary>
	public int lvup_slot_gold;
}
public class SimJsonRarityDataSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRarityData __data) {
		return SimJsonRarityDataSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Reads tokens until an ObjectEnd or End token. ObjectBegin is skipped, so the reader may
	/// start at or just before the opening brace. Keys absent from the input leave their field at
	/// 0.
	/// </summary>
	public static SimJsonRarityData DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRarityData __data = new SimJsonRarityData();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "ex_slot1_gold": __data.ex_slot1_gold = (int)__reader.GetToken().GetLong(); break;
				case "ex_slot2_gold": __data.ex_slot2_gold = (int)__reader.GetToken().GetLong(); break;
				case "ex_slot3_gold": __data.ex_slot3_gold = (int)__reader.GetToken().GetLong(); break;
				case "ex_slot4_gold": __data.ex_slot4_gold = (int)__reader.GetToken().GetLong(); break;
				case "lvup_slot_gold": __data.lvup_slot_gold = (int)__reader.GetToken().GetLong(); break;
				// A key with no case, such as a misspelled one, goes to
				// SysJsonUtil.CheckOptionParams together with this type's name and the reader.
				default: SysJsonUtil.CheckOptionParams("SimJsonRarityData", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRarityData __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["ex_slot1_gold"] = (SysJsonData)((long)__data.ex_slot1_gold);
		__json["ex_slot2_gold"] = (SysJsonData)((long)__data.ex_slot2_gold);
		__json["ex_slot3_gold"] = (SysJsonData)((long)__data.ex_slot3_gold);
		__json["ex_slot4_gold"] = (SysJsonData)((long)__data.ex_slot4_gold);
		__json["lvup_slot_gold"] = (SysJsonData)((long)__data.lvup_slot_gold);
		
		return __json;
	}
}
}

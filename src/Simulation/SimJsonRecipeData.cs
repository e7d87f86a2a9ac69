/*
 * Holds a recipe entry of three integers and converts it to and from JSON using the keys itemId,
 * num and level. The reader fills a new object token by token, and the writer emits a dictionary
 * with the same keys, so the two must be changed together.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimJsonRecipeData {
	///<summary>
	///魔法石データのID
	///</summary>
	public int itemId;
	///<summary>
	///必要数
	///</summary>
	public int num;
	///<summary>
	///必要Lv
	///</summary>
	public int level;
}
public class SimJsonRecipeDataSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRecipeData __data) {
		return SimJsonRecipeDataSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Stops at the first ObjectEnd or End token. Any of the three keys missing from the input
	/// stays 0, and an unrecognised key is passed to SysJsonUtil.CheckOptionParams.
	/// </summary>
	public static SimJsonRecipeData DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRecipeData __data = new SimJsonRecipeData();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "itemId": __data.itemId = (int)__reader.GetToken().GetLong(); break;
				case "num": __data.num = (int)__reader.GetToken().GetLong(); break;
				case "level": __data.level = (int)__reader.GetToken().GetLong(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRecipeData", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRecipeData __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["itemId"] = (SysJsonData)((long)__data.itemId);
		__json["num"] = (SysJsonData)((long)__data.num);
		__json["level"] = (SysJsonData)((long)__data.level);
		
		return __json;
	}
}
}

/*
 * Converts a three-field response, made of res, stat and msg, to and from JSON, using the same
 * key-by-key reader and dictionary writer as the other response types here.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
/// <summary>
/// Only msg has an initialiser, so a fresh object has res and stat at 0 and msg as String.Empty.
/// </summary>
public class SimJsonRegistNoahId {
	public int res;
	public int stat;
	public string msg = String.Empty;
}
public class SimJsonRegistNoahIdSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRegistNoahId __data) {
		return SimJsonRegistNoahIdSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// An input with none of the three keys returns an object with those default values.
	/// </summary>
	public static SimJsonRegistNoahId DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRegistNoahId __data = new SimJsonRegistNoahId();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "res": __data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": __data.msg = __reader.GetToken().GetString(); break;
				case "stat": __data.stat = (int)__reader.GetToken().GetLong(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRegistNoahId", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRegistNoahId __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["res"] = (SysJsonData)((long)__data.res);
		__json["msg"] = (SysJsonData)__data.msg;
		__json["stat"] = (SysJsonData)((long)__data.stat);
		
		return __json;
	}
}
}

/*
 * Holds one gear burst record and converts it to and from JSON through the DRAROTEC JSON types.
 * SimJsonGearBurstBaseData carries numbers and strings plus five affect slots, each grouped with a
 * target, allowGuard and condFlag value; every slot starts as its own empty SimJsonAffectParamData
 * and strings start empty. The serializer's DeserializeJsonReader reads key then value tokens from
 * a SysJsonReader and hands each affect key to SimJsonAffectParamDataSerializer on the same
 * reader. SerializeJsonData writes the same keys back into a SysJsonData dictionary, and Serialize
 * renders that dictionary as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// jsonデータ保持用クラス
	/// </summary>
	public class SimJsonGearBurstBaseData
	{
		public int	id;
		/// <summary>
		/// Starts as string.Empty rather than null, so an input without detail leaves an empty
		/// string; effect and shakeCamId follow the same rule.
		/// </summary>
		public string detail = string.Empty;
		public int	property;
		public int	capacity;
		public int	damageExp;
		public int	damageMax;
		public int	param1;
		public int	param2;
		public int	param3;
		public int	param4;
		/// <summary>
		/// Starts as a fresh instance, so a record whose JSON lacks affect1 still hands
		/// SerializeJsonData a non-null slot; affect2 through affect5 work the same way.
		/// </summary>
		public SimJsonAffectParamData	affect1 = new SimJsonAffectParamData();
		public int	target1;
		public int	allowGuard1;
		public int	condFlag1;
		public SimJsonAffectParamData	affect2 = new SimJsonAffectParamData();
		public int	target2;
		public int	allowGuard2;
		public int	condFlag2;
		public SimJsonAffectParamData	affect3 = new SimJsonAffectParamData();
		public int	target3;
		public int	allowGuard3;
		public int	condFlag3;
		public SimJsonAffectParamData	affect4 = new SimJsonAffectParamData();
		public int	target4;
		public int	allowGuard4;
		public int	condFlag4;
		public SimJsonAffectParamData	affect5 = new SimJsonAffectParamData();
		public int	target5;
		public int	allowGuard5;
		public int	condFlag5;
		public float	delayDamageTime;
		public float	delayEffectTime;
		public string effect = string.Empty;
		public string shakeCamId = string.Empty;
		public int	damageNum;
		public float	damageTime;
		public int	limitNum;

		/// <summary>
		/// MemberwiseClone makes a shallow copy. Numbers are copied and strings are immutable, but
		/// the five affect slots still refer to the same SimJsonAffectParamData objects, so
		/// changing a field inside clone.affect1 also changes it in the original. Assigning a new
		/// object to a slot on the clone leaves the original untouched.
		/// </summary>
		public SimJsonGearBurstBaseData Clone()
		{
			return	(SimJsonGearBurstBaseData) this.MemberwiseClone();
		}
	}

	/// <summary>
	/// Its deserializer and SerializeJsonData use the same key strings, so adding a field means
	/// adding both a case and an assignment under the same name.
	/// </summary>
	public class SimJsonGearBurstBaseDataSerializer
	{
		static Dictionary<string, int> keyTable;

		public static string Serialize( SimJsonGearBurstBaseData __data )
		{
			return	SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Skips ObjectBegin, treats each other token as a key and reads the next token as its
		/// value, and returns on ObjectEnd or an Unknown token. Keys the input omits keep the field
		/// initializers, and a repeated key keeps its last value.
		/// </summary>
		public static SimJsonGearBurstBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonGearBurstBaseData obj = new SimJsonGearBurstBaseData();

			while(true)
			{
				DRAROTEC.SysJsonToken	token = __reader.GetToken();

				if( token.type != DRAROTEC.SysJsonToken.Type.ObjectBegin )
				{
					if( token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd )
					{
						break;
					}
				
					if( token.type == DRAROTEC.SysJsonToken.Type.Unknown )
					{
						break;
					}

					string key = token.GetString();

					switch(key)
					{
						case "id":
							// Integers are read as long and cast to int; outside a checked context
							// a value past the int range keeps only its low 32 bits.
							obj.id = (int) __reader.GetToken().GetLong();
							break;
							
						case "detail":
							obj.detail = __reader.GetToken().GetString();
							break;
							
						case "property":
							obj.property = (int) __reader.GetToken().GetLong();
							break;
							
						case "capacity":
							obj.capacity = (int) __reader.GetToken().GetLong();
							break;
							
						case "damageExp":
							obj.damageExp = (int) __reader.GetToken().GetLong();
							break;
							
						case "damageMax":
							obj.damageMax = (int) __reader.GetToken().GetLong();
							break;
							
						case "param1":
							obj.param1 = (int) __reader.GetToken().GetLong();
							break;
							
						case "param2":
							obj.param2 = (int) __reader.GetToken().GetLong();
							break;
							
						case "param3":
							obj.param3 = (int) __reader.GetToken().GetLong();
							break;
							
						case "param4":
							obj.param4 = (int) __reader.GetToken().GetLong();
							break;
							
						case "affect1":
							// The affect value is parsed from the reader's current position
							// without reading a token here first. The result replaces the initial
							// slot object entirely rather than filling it in.
							obj.affect1 = SimJsonAffectParamDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "target1":
							obj.target1 = (int) __reader.GetToken().GetLong();
							break;
							
						case "allowGuard1":
							obj.allowGuard1 = (int) __reader.GetToken().GetLong();
							break;
							
						case "condFlag1":
							obj.condFlag1 = (int) __reader.GetToken().GetLong();
							break;
							
						case "affect2":
							obj.affect2 = SimJsonAffectParamDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "target2":
							obj.target2 = (int) __reader.GetToken().GetLong();
							break;
							
						case "allowGuard2":
							obj.allowGuard2 = (int) __reader.GetToken().GetLong();
							break;
							
						case "condFlag2":
							obj.condFlag2 = (int) __reader.GetToken().GetLong();
							break;
							
						case "affect3":
							obj.affect3 = SimJsonAffectParamDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "target3":
							obj.target3 = (int) __reader.GetToken().GetLong();
							break;
							
						case "allowGuard3":
							obj.allowGuard3 = (int) __reader.GetToken().GetLong();
							break;
							
						case "condFlag3":
							obj.condFlag3 = (int) __reader.GetToken().GetLong();
							break;
							
						case "affect4":
							obj.affect4 = SimJsonAffectParamDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "target4":
							obj.target4 = (int) __reader.GetToken().GetLong();
							break;
							
						case "allowGuard4":
							obj.allowGuard4 = (int) __reader.GetToken().GetLong();
							break;
							
						case "condFlag4":
							obj.condFlag4 = (int) __reader.GetToken().GetLong();
							break;
							
						case "affect5":
							obj.affect5 = SimJsonAffectParamDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "target5":
							obj.target5 = (int) __reader.GetToken().GetLong();
							break;
							
						case "allowGuard5":
							obj.allowGuard5 = (int) __reader.GetToken().GetLong();
							break;
							
						case "condFlag5":
							obj.condFlag5 = (int) __reader.GetToken().GetLong();
							break;
							
						case "delayDamageTime":
							// Time values are read as double and stored as float, so they keep
							// only single precision.
							obj.delayDamageTime = (float) __reader.GetToken().GetDouble();
							break;
							
						case "delayEffectTime":
							obj.delayEffectTime = (float) __reader.GetToken().GetDouble();
							break;
							
						case "effect":
							obj.effect = __reader.GetToken().GetString();
							break;
							
						case "shakeCamId":
							obj.shakeCamId = __reader.GetToken().GetString();
							break;
							
						case "damageNum":
							obj.damageNum = (int) __reader.GetToken().GetLong();
							break;
							
						case "damageTime":
							obj.damageTime = (float) __reader.GetToken().GetDouble();
							break;
							
						case "limitNum":
							obj.limitNum = (int) __reader.GetToken().GetLong();
							break;
							
						default:
							// Unrecognized keys go to CheckOptionParams with the type name; this
							// method does not read their value token itself.
							DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearBurstBaseData", token.GetString(), __reader );
							break;
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Writes every field, with each affect slot stored as the nested object produced by its
		/// own SerializeJsonData.
		/// </summary>
		public static DRAROTEC.SysJsonData	SerializeJsonData( SimJsonGearBurstBaseData __data )
		{
			DRAROTEC.SysJsonData	json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = __data.id;
			json["detail"] = __data.detail;
			json["property"] = __data.property;
			json["capacity"] = __data.capacity;
			json["damageExp"] = __data.damageExp;
			json["damageMax"] = __data.damageMax;
			json["param1"] = __data.param1;
			json["param2"] = __data.param2;
			json["param3"] = __data.param3;
			json["param4"] = __data.param4;
			// SerializeJsonData is given the field as it is, so an affect slot set to null reaches it
			// unchanged.
			json["affect1"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.affect1);
			json["target1"] = __data.target1;
			json["allowGuard1"] = __data.allowGuard1;
			json["condFlag1"] = __data.condFlag1;
			json["affect2"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.affect2);
			json["target2"] = __data.target2;
			json["allowGuard2"] = __data.allowGuard2;
			json["condFlag2"] = __data.condFlag2;
			json["affect3"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.affect3);
			json["target3"] = __data.target3;
			json["allowGuard3"] = __data.allowGuard3;
			json["condFlag3"] = __data.condFlag3;
			json["affect4"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.affect4);
			json["target4"] = __data.target4;
			json["allowGuard4"] = __data.allowGuard4;
			json["condFlag4"] = __data.condFlag4;
			json["affect5"] = SimJsonAffectParamDataSerializer.SerializeJsonData(__data.affect5);
			json["target5"] = __data.target5;
			json["allowGuard5"] = __data.allowGuard5;
			json["condFlag5"] = __data.condFlag5;
			// Float fields are written as float, so a value that was read from a double goes back
			// out at the float precision it was stored with.
			json["delayDamageTime"] = __data.delayDamageTime;
			json["delayEffectTime"] = __data.delayEffectTime;
			json["effect"] = __data.effect;
			json["shakeCamId"] = __data.shakeCamId;
			json["damageNum"] = __data.damageNum;
			json["damageTime"] = __data.damageTime;
			json["limitNum"] = __data.limitNum;
	
			return json;
		}
	}
}

/*
 * Holds a response made of res, msg and stat plus four lists of SimJsonGearCategoryBonusData, and
 * converts it to and from JSON through the DRAROTEC JSON types. For each list key,
 * DeserializeJsonReader loops over the array and hands each element to
 * SimJsonGearCategoryBonusDataSerializer on the same reader. SerializeJsonData goes the other way
 * and appends each element's serialized string under the matching key. The four lists start as
 * zero-length arrays, so a fresh instance serializes without meeting a null array.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// jsonデータ保持用クラス
	/// </summary>
	public class SimJsonGearCategoryBonus
	{
		public int	res;					// respons
		public string msg = string.Empty;	// message
		public int	stat;
		/// <summary>
		/// Zero-length rather than null, which lets SerializeJsonData's foreach run over it without
		/// throwing; the other three lists start the same way.
		/// </summary>
		public SimJsonGearCategoryBonusData[]	total = new SimJsonGearCategoryBonusData[0];	// 獲得ボーナス
		public SimJsonGearCategoryBonusData[]	main = new SimJsonGearCategoryBonusData[0];	// 装備ボーナス(リーダー)
		public SimJsonGearCategoryBonusData[]	sub1 = new SimJsonGearCategoryBonusData[0];	// 装備ボーナス(サブ１)
		public SimJsonGearCategoryBonusData[]	sub2 = new SimJsonGearCategoryBonusData[0];	// 装備ボーナス(サブ２)
	}

	public class SimJsonGearCategoryBonusSerializer
	{
		static Dictionary<string, int> keyTable;

		public static string Serialize( SimJsonGearCategoryBonus __data )
		{
			return	SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Stops on ObjectEnd or an Unknown token. Keys absent from the input leave the fields at
		/// their initial values, and a list key seen twice keeps only the last list, since each
		/// case replaces the field with a new array.
		/// </summary>
		public static SimJsonGearCategoryBonus DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonGearCategoryBonus obj = new SimJsonGearCategoryBonus();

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
						case "res":
							obj.res = (int) __reader.GetToken().GetLong();
							break;
							
						case "msg":
							obj.msg = __reader.GetToken().GetString();
							break;
							
						case "stat":
							obj.stat = (int) __reader.GetToken().GetLong();
							break;
							
						case "total":
							// The first token read is the array's ArrayBegin and is skipped. Each
							// later token other than ArrayEnd or Unknown is an element's opening
							// token, after which the element deserializer reads the rest of that
							// element. An empty total list therefore gives a zero-length array,
							// and two objects give two entries.
							List<SimJsonGearCategoryBonusData>	totallist = new List<SimJsonGearCategoryBonusData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	totalToken = __reader.GetToken();

								if(totalToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(totalToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(totalToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								totallist.Add( SimJsonGearCategoryBonusDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.total = totallist.ToArray();
							break;
							
						case "main":
							List<SimJsonGearCategoryBonusData>	mainlist = new List<SimJsonGearCategoryBonusData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	mainToken = __reader.GetToken();

								if(mainToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(mainToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(mainToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								mainlist.Add( SimJsonGearCategoryBonusDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.main = mainlist.ToArray();
							break;
							
						case "sub1":
							List<SimJsonGearCategoryBonusData>	sub1list = new List<SimJsonGearCategoryBonusData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	sub1Token = __reader.GetToken();

								if(sub1Token.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(sub1Token.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(sub1Token.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								sub1list.Add( SimJsonGearCategoryBonusDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.sub1 = sub1list.ToArray();
							break;
							
						case "sub2":
							List<SimJsonGearCategoryBonusData>	sub2list = new List<SimJsonGearCategoryBonusData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	sub2Token = __reader.GetToken();

								if(sub2Token.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(sub2Token.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(sub2Token.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								sub2list.Add( SimJsonGearCategoryBonusDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.sub2 = sub2list.ToArray();
							break;
							
						default:
							// Other keys are passed with the type name and reader to
							// CheckOptionParams; no value token is read here.
							DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearCategoryBonus", token.GetString(), __reader );
							break;
					}
				}
			}

			return obj;
		}

		public static DRAROTEC.SysJsonData	SerializeJsonData( SimJsonGearCategoryBonus __data )
		{
			DRAROTEC.SysJsonData	json = DRAROTEC.SysJsonData.CreateDictionary();
			json["res"] = __data.res;
			json["msg"] = __data.msg;
			json["stat"] = __data.stat;
			// Each element is added as the string that Serialize returns. When a list is empty the
			// loop body never runs and this key is never accessed; a null list makes foreach throw
			// NullReferenceException.
			foreach(var o in __data.total)
			{
				json["total"].Add(SimJsonGearCategoryBonusDataSerializer.Serialize(o));
			}
			foreach(var o in __data.main)
			{
				json["main"].Add(SimJsonGearCategoryBonusDataSerializer.Serialize(o));
			}
			foreach(var o in __data.sub1)
			{
				json["sub1"].Add(SimJsonGearCategoryBonusDataSerializer.Serialize(o));
			}
			foreach(var o in __data.sub2)
			{
				json["sub2"].Add(SimJsonGearCategoryBonusDataSerializer.Serialize(o));
			}
	
			return json;
		}
	}
}

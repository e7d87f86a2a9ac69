/*
 * Carries an event quest list reply: a result code, a message, a status, an array of event quests,
 * an array of items and a region flag. The serializer reads it from a SysJsonReader, passing each
 * questData element to SimJsonEventQuestDataSerializer and each items element to
 * SimJsonItemDataSerializer, and writes it back as a SysJsonData dictionary. Keys missing from the
 * input leave res and stat at 0, msg empty, both arrays empty and regionQuest false.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonEventQuestList
	/// </summary>
	public class SimJsonEventQuestList
	{
		/// <summary>
		/// デフォルト ResultCode.SUCCESS 必須 
		/// </summary>
		public int res;
		/// <summary>
		/// デフォルト String.Empty 必須 
		/// </summary>
		public string msg = String.Empty;
		/// <summary>
		/// デフォルト 0 必須 
		/// </summary>
		public int stat;
		/// <summary>
		/// デフォルト {} 必須 
		/// </summary>
		public SimJsonEventQuestData[] questData = new SimJsonEventQuestData[0];
		/// <summary>
		/// デフォルト {} 必須 
		/// </summary>
		public SimJsonItemData[] items = new SimJsonItemData[0];
		/// <summary>
		/// デフォルト false 必須 
		/// </summary>
		public bool regionQuest;

	}

	/// <summary>
	/// シリアライザー Gaia.struct.SimJsonEventQuestList
	/// </summary>
	public class SimJsonEventQuestListSerializer
	{
#pragma warning disable 0219
		public static string Serialize( SimJsonEventQuestList __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Uses the same token loop as the element readers. Each quest element is read by the
		/// nested reader up to its own ObjectEnd, so this loop then resumes at the next key of the
		/// list object.
		/// </summary>
		public static SimJsonEventQuestList DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonEventQuestList data = new SimJsonEventQuestList();
			while( true ) {
				SysJsonToken token = __reader.GetToken();
				if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				string __valueName = token.GetString();
				switch( __valueName ) {
				case "res": do { data.res = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "msg": do { data.msg = __reader.GetToken().GetString(); break; } while( false ); break;
				case "stat": do { data.stat = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				// For "questData":[{...}], this loop consumes the element's opening token and
				// SimJsonEventQuestDataSerializer reads the body, including that element's own
				// nested questData array.
				case "questData": {
						List<SimJsonEventQuestData> __cache_questData = new List<SimJsonEventQuestData>();
						while( true ) {
							SysJsonToken token__cache_questData = __reader.GetToken();
							if( token__cache_questData.type == SysJsonToken.Type.ArrayEnd || token__cache_questData.type == SysJsonToken.Type.Invalid ) { break; } else if ( token__cache_questData.type == SysJsonToken.Type.ArrayBegin) { continue; }
							__cache_questData.Add( SimJsonEventQuestDataSerializer.DeserializeJsonReader( __reader ) );
						}
						data.questData = __cache_questData.ToArray();
						break;
					}
				// items follows the same pattern with SimJsonItemDataSerializer; a missing key and
				// an empty array both leave items empty.
				case "items": {
						List<SimJsonItemData> __cache_items = new List<SimJsonItemData>();
						while( true ) {
							SysJsonToken token__cache_items = __reader.GetToken();
							if( token__cache_items.type == SysJsonToken.Type.ArrayEnd || token__cache_items.type == SysJsonToken.Type.Invalid ) { break; } else if ( token__cache_items.type == SysJsonToken.Type.ArrayBegin) { continue; }
							__cache_items.Add( SimJsonItemDataSerializer.DeserializeJsonReader( __reader ) );
						}
						data.items = __cache_items.ToArray();
						break;
					}
				case "regionQuest": do { data.regionQuest = __reader.GetToken().GetBool(); break; } while( false ); break;
				// Unknown keys are reported with this type's name, and the value after them is not
				// read here.
				default:
					SysJsonUtil.CheckOptionParams( "SimJsonEventQuestList", __valueName, __reader );
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Writes res, msg and stat, then appends each quest and each item as text from its element
		/// serializer cast to SysJsonData, then writes regionQuest.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonEventQuestList __data )
		{
			SysJsonData jd = SysJsonData.CreateDictionary();
			jd["res"] = (SysJsonData)(long)__data.res;
			jd["msg"] = (SysJsonData)__data.msg;
			jd["stat"] = (SysJsonData)(long)__data.stat;
			foreach( var item in __data.questData ) {
				jd["questData"].Add( (SysJsonData)SimJsonEventQuestDataSerializer.Serialize(item) );
			}
			foreach( var item in __data.items ) {
				jd["items"].Add( (SysJsonData)SimJsonItemDataSerializer.Serialize(item) );
			}
			jd["regionQuest"] = (SysJsonData)__data.regionQuest;
			return jd;
		}
	}
}

/*
 * Holds the reply to an event quest open request, which carries only a result code, a message and
 * a status, and converts it to and from the SysJson types. Reading fills the three fields from
 * their keys and leaves them at 0, empty and 0 when a key is absent. Writing puts them into a
 * SysJsonData dictionary that Serialize renders as text.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonEventQuestOpen
	/// </summary>
	public class SimJsonEventQuestOpen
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

	}

	/// <summary>
	/// シリアライザー Gaia.struct.SimJsonEventQuestOpen
	/// </summary>
	public class SimJsonEventQuestOpenSerializer
	{
#pragma warning disable 0219
		public static string Serialize( SimJsonEventQuestOpen __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Stops at ObjectEnd or Invalid and skips ObjectBegin. Any key other than res, msg or stat
		/// goes to SysJsonUtil.CheckOptionParams without its value being read here. res and stat
		/// are narrowed from long with (int).
		/// </summary>
		public static SimJsonEventQuestOpen DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonEventQuestOpen data = new SimJsonEventQuestOpen();
			while( true ) {
				SysJsonToken token = __reader.GetToken();
				if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				string __valueName = token.GetString();
				switch( __valueName ) {
				case "res": do { data.res = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "msg": do { data.msg = __reader.GetToken().GetString(); break; } while( false ); break;
				case "stat": do { data.stat = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				default:
					SysJsonUtil.CheckOptionParams( "SimJsonEventQuestOpen", __valueName, __reader );
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData( SimJsonEventQuestOpen __data )
		{
			SysJsonData jd = SysJsonData.CreateDictionary();
			jd["res"] = (SysJsonData)(long)__data.res;
			jd["msg"] = (SysJsonData)__data.msg;
			jd["stat"] = (SysJsonData)(long)__data.stat;
			return jd;
		}
	}
}

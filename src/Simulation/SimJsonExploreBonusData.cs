/*
 * Holds one explore bonus entry, an icon id and three display strings, and converts it to and from
 * the SysJson types. Reading matches the four keys and leaves a missing string empty and a missing
 * iconId at 0. Writing puts the four fields into a SysJsonData dictionary that Serialize renders
 * as text.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonExploreBonusData
	/// </summary>
	public class SimJsonExploreBonusData
	{
		/// <summary>
		/// デフォルト 0 必須 アイコンID
		/// </summary>
		public int iconId;
		/// <summary>
		/// デフォルト String.Empty 必須 ボーナスのタイトル
		/// </summary>
		public string title = String.Empty;
		/// <summary>
		/// デフォルト String.Empty 必須 ボーナス説明
		/// </summary>
		public string detail = String.Empty;
		/// <summary>
		/// デフォルト String.Empty 必須 レア度説明
		/// </summary>
		public string rate = String.Empty;

	}

	/// <summary>
	/// シリアライザー Gaia.struct.SimJsonExploreBonusData
	/// </summary>
	public class SimJsonExploreBonusDataSerializer
	{
#pragma warning disable 0219

		public static string Serialize( SimJsonExploreBonusData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Reads keys until ObjectEnd or Invalid, skipping ObjectBegin. iconId is narrowed from
		/// long with (int), and title, detail and rate take the value token's string. Any other key
		/// goes to CheckOptionParams without its value being read here.
		/// </summary>
		public static SimJsonExploreBonusData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonExploreBonusData data = new SimJsonExploreBonusData();
			while( true ) {
				SysJsonToken token = __reader.GetToken();
				if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				string __valueName = token.GetString();
				switch( __valueName ) {
				case "iconId": do { data.iconId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "title": do { data.title = __reader.GetToken().GetString(); break; } while( false ); break;
				case "detail": do { data.detail = __reader.GetToken().GetString(); break; } while( false ); break;
				case "rate": do { data.rate = __reader.GetToken().GetString(); break; } while( false ); break;
				default:
					SysJsonUtil.CheckOptionParams( "SimJsonExploreBonusData", __valueName, __reader );
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// iconId is widened to long to match GetLong on the read side, and the strings are
		/// converted directly.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonExploreBonusData __data )
		{
			SysJsonData jd = SysJsonData.CreateDictionary();
			jd["iconId"] = (SysJsonData)(long)__data.iconId;
			jd["title"] = (SysJsonData)__data.title;
			jd["detail"] = (SysJsonData)__data.detail;
			jd["rate"] = (SysJsonData)__data.rate;
			return jd;
		}
	}
}

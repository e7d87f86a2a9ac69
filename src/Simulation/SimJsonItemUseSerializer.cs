/*
 * Converts SimJsonItemUse to and from JSON. The reader loop skips ObjectBegin, stops at ObjectEnd
 * or None, and reads each matched key's value from the next token. Unmatched keys go to
 * SysJsonUtil.CheckOptionParams. SerializeJsonData writes the three fields into a dictionary, and
 * Serialize renders that dictionary as text.
 */
using DRAROTEC;
namespace Simulation
{
	public class SimJsonItemUseSerializer
	{
		public static string Serialize( SimJsonItemUse __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		public static SimJsonItemUse DeserializeJsonReader( SysJsonReader __reader )
		{
			var _data = new SimJsonItemUse();
			while ( true )
			{
				var _token = __reader.GetToken();
				if ( _token.type == SysJsonToken.Type.ObjectBegin )
				{
					// skip
				}
				else if ( (_token.type == SysJsonToken.Type.ObjectEnd) || (_token.type == SysJsonToken.Type.None) )
				{
					break;
				}
				else
				{
					switch ( _token.GetString() )
					{
					case "res":
					{
						// Both res and stat are read as long and cast to int.
						_data.res = (int)( __reader.GetToken().GetLong() );
					}
					break;
					case "msg":
					{
						_data.msg = __reader.GetToken().GetString();
					}
					break;
					case "stat":
					{
						_data.stat = (int)( __reader.GetToken().GetLong() );
					}
					break;
					default:
					{
						SysJsonUtil.CheckOptionParams( typeof(SimJsonItemUse).Name, _token.GetString(), __reader );
					}
					break;
					}
				}
			}
			return _data;
		}
		public static SysJsonData SerializeJsonData( SimJsonItemUse __data )
		{
			var _data = SysJsonData.CreateDictionary();
			_data["res"] = __data.res;
			_data["msg"] = __data.msg;
			_data["stat"] = __data.stat;
			return _data;
		}
	}
}

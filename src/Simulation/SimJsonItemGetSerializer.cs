/*
 * Converts SimJsonItemGet to and from JSON. Serialize renders the dictionary built by
 * SerializeJsonData as text. DeserializeJsonReader pulls tokens from a SysJsonReader one at a
 * time, treats each token that is not a brace as a key, and reads that key's value with the next
 * GetToken call. Array elements are handed to SimJsonItemDataSerializer, and unknown keys go to
 * SysJsonUtil.CheckOptionParams.
 */
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
namespace Simulation
{
	public class SimJsonItemGetSerializer
	{
		public static string Serialize( SimJsonItemGet __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		public static SimJsonItemGet DeserializeJsonReader( SysJsonReader __reader )
		{
			var _data = new SimJsonItemGet();
			// The loop stops at ObjectEnd or at None, so input that ends early returns an object
			// whose missing fields keep their defaults.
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
						// The value is read as a long and narrowed to int with an explicit cast.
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
					case "items":
					{
						var _arrayItems = new List<SimJsonItemData>();
						while ( true )
						{
							var _arrayToken = __reader.GetToken();
							if ( _arrayToken.type == SysJsonToken.Type.ArrayBegin )
							{
								// skip
								continue;
							}
							if ( (_arrayToken.type == SysJsonToken.Type.ArrayEnd) || (_arrayToken.type == SysJsonToken.Type.None) )
							{
								break;
							}
							// The token just read is consumed before the element reader starts,
							// and the element reader skips ObjectBegin itself, so it resumes at
							// the first key or the brace.
							_arrayItems.Add( SimJsonItemDataSerializer.DeserializeJsonReader( __reader ) );
						}
						// The array is replaced as a whole; if "items" is absent, the empty
						// default stays.
						_data.items = _arrayItems.ToArray();
					}
					break;
					default:
					{
						SysJsonUtil.CheckOptionParams( typeof(SimJsonItemGet).Name, _token.GetString(), __reader );
					}
					break;
					}
				}
			}
			return _data;
		}
		public static SysJsonData SerializeJsonData( SimJsonItemGet __data )
		{
			var _data = SysJsonData.CreateDictionary();
			_data["res"] = __data.res;
			_data["msg"] = __data.msg;
			_data["stat"] = __data.stat;
			// With an empty items array the loop never touches the "items" entry.
			foreach ( var _elem in __data.items )
			{
				_data["items"].Add( SimJsonItemDataSerializer.SerializeJsonData( _elem ) );
			}
			return _data;
		}
	}
}

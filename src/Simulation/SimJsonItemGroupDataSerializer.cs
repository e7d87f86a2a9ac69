/*
 * Converts SimJsonItemGroupData to and from JSON. Deserialization reads tokens until ObjectEnd or
 * None. Each key token selects a field, and the following token supplies its value. Each itemList
 * element is parsed by SimJsonRewardDataSerializer from the shared reader, so both readers advance
 * the same token stream. Serialize and SerializeJsonData build a dictionary and give each reward
 * element to the reward serializer.
 */
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
namespace Simulation
{
	public class SimJsonItemGroupDataSerializer
	{
		public static string Serialize( SimJsonItemGroupData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		public static SimJsonItemGroupData DeserializeJsonReader( SysJsonReader __reader )
		{
			var _data = new SimJsonItemGroupData();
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
					case "groupId":
					{
						// The value is read as a long and then cast down to int.
						_data.groupId = (int)( __reader.GetToken().GetLong() );
					}
					break;
					case "groupName":
					{
						_data.groupName = __reader.GetToken().GetString();
					}
					break;
					case "itemList":
					{
						var _arrayItems = new List<SimJsonRewardData>();
						while ( true )
						{
							var _arrayToken = __reader.GetToken();
							// A leading ArrayBegin is skipped, and the loop reads the next token.
							if ( _arrayToken.type == SysJsonToken.Type.ArrayBegin )
							{
								// skip
								continue;
							}
							if ( (_arrayToken.type == SysJsonToken.Type.ArrayEnd) || (_arrayToken.type == SysJsonToken.Type.None) )
							{
								break;
							}
							// The reward reader continues from the current reader position until
							// it reaches its own ObjectEnd.
							_arrayItems.Add( SimJsonRewardDataSerializer.DeserializeJsonReader( __reader ) );
						}
						_data.itemList = _arrayItems.ToArray();
					}
					break;
					default:
					{
						// Any key not matched above is passed here with the type name and the
						// reader.
						SysJsonUtil.CheckOptionParams( typeof(SimJsonItemGroupData).Name, _token.GetString(), __reader );
					}
					break;
					}
				}
			}
			return _data;
		}
		public static SysJsonData SerializeJsonData( SimJsonItemGroupData __data )
		{
			var _data = SysJsonData.CreateDictionary();
			_data["groupId"] = __data.groupId;
			_data["groupName"] = __data.groupName;
			// If itemList is empty, no "itemList" entry is written, and reading it back leaves the
			// empty default.
			foreach ( var _elem in __data.itemList )
			{
				_data["itemList"].Add( SimJsonRewardDataSerializer.SerializeJsonData( _elem ) );
			}
			return _data;
		}
	}
}

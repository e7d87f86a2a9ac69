/*
 * Converts SimJsonTickerBaseData to and from JSON through the DRAROTEC reader and data tree.
 * DeserializeJsonReader pulls tokens one at a time from a SysJsonReader and treats each token that
 * is not a brace as a key whose value follows. SerializeJsonData builds a dictionary, and
 * Serialize renders that dictionary as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTickerBaseDataSerializer
	{
		public static string Serialize(SimJsonTickerBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTickerBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTickerBaseData();
			// Keys may arrive in any order. A missing key keeps the field's default, and a
			// repeated key takes its last value.
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "id":
					data.id = (int)__reader.GetToken().GetLong();
					break;
				case "text":
					data.text = __reader.GetToken().GetString();
					break;
				case "tickers":
					var tmp_list_tickers = new System.Collections.Generic.List<string>();
					// Skips ArrayBegin and stops at ArrayEnd or end of text, turning every other
					// token into a string element, so a truncated array keeps the elements read so
					// far.
					for(;;)
					{
						var elementToken = __reader.GetToken();
						if(elementToken.type == SysJsonToken.Type.ArrayBegin){continue;}
						if(elementToken.type == SysJsonToken.Type.ArrayEnd){break;}
						if(elementToken.type == SysJsonToken.Type.EndOfText){break;}
						tmp_list_tickers.Add(	elementToken.GetString());
					}
					
					data.tickers = tmp_list_tickers.ToArray();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTickerBaseData",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTickerBaseData __data)
		{
			var sysd_07	= SysJsonData.CreateDictionary();
			sysd_07["id"]	= (SysJsonData)(__data.id);
			sysd_07["text"]	= (SysJsonData)(__data.text);
			// When tickers is empty this loop never runs, so it adds no tickers entry.
			foreach(var sys_elem_11 in __data.tickers){
				sysd_07["tickers"].Add((SysJsonData)(sys_elem_11));
			}
			return sysd_07;
		}
	}
}

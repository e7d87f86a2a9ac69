/*
 * Maps a requirement record (an id, a kick flag and two strings) to and from JSON.
 * DeserializeJsonReader walks the reader key by key into a fresh instance. SerializeJsonData
 * writes the same four keys into a dictionary that Serialize turns into text, so output from one
 * direction is accepted by the other.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonRequirementBaseData
	{
		public int id;
		public bool kick;
		/// <summary>
		/// Both strings start empty rather than null, so a record read from JSON that lacks these
		/// keys still serializes them as empty strings.
		/// </summary>
		public string name = string.Empty;
		public string detail = string.Empty;
	}

	public class SimJsonRequirementBaseDataSerializer
	{
		public static string Serialize(SimJsonRequirementBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonRequirementBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonRequirementBaseData __output = new SimJsonRequirementBaseData();
			while(true)
			{
				SysJsonToken __token = __reader.GetToken();
				if(__token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if(__token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if(__token.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				// The current token is taken as a key. Its value is read with a separate GetToken
				// inside each case, so keys and values alternate.
				switch(__token.GetString())
				{
				case "id":
					{
						__output.id = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "name":
					{
						__output.name = (__reader.GetToken().GetString());
					}
					break;
				case "detail":
					{
						__output.detail = (__reader.GetToken().GetString());
					}
					break;
				case "kick":
					{
						__output.kick = (__reader.GetToken().GetBool());
					}
					break;
				// Any key not listed above is passed, with the class name and the reader, to
				// SysJsonUtil.CheckOptionParams instead of being stored.
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonRequirementBaseData", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonRequirementBaseData __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["id"] = (long)(__data.id);
			__output["kick"] = (__data.kick);
			__output["name"] = (__data.name);
			__output["detail"] = (__data.detail);
			return __output;
		}
	}
}

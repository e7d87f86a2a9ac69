/*
 * Converts per-monster display and model options: ids, asset-name strings, scale and offsets as
 * floats, a start action, two string arrays of node names, and a property flag. Scalars are read
 * with one GetToken each. Each node list is read by an inner loop that gathers string tokens until
 * ArrayEnd. Writing puts the scalars back in the same key order, appends each node name to its
 * array, and writes propertyFlag last.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterOptionDataSerializer
	{
		public static string Serialize(SimJsonMonsterOptionData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterOptionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterOptionData __data = new SimJsonMonsterOptionData();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
				{
				case "monsterId":
					__data.monsterId = (int)__reader.GetToken().GetLong();
					break;
				case "animPrefix":
					__data.animPrefix = __reader.GetToken().GetString();
					break;
				case "baseModel":
					__data.baseModel = __reader.GetToken().GetString();
					break;
				case "model":
					__data.model = __reader.GetToken().GetString();
					break;
				case "seName":
					__data.seName = __reader.GetToken().GetString();
					break;
				case "size":
					__data.size = __reader.GetToken().GetString();
					break;
				case "scale":
					// scale and the three offsets are stored as float, so the double read from
					// JSON is narrowed.
					__data.scale = (float)__reader.GetToken().GetDouble();
					break;
				case "offsetX":
					__data.offsetX = (float)__reader.GetToken().GetDouble();
					break;
				case "offsetY":
					__data.offsetY = (float)__reader.GetToken().GetDouble();
					break;
				case "offsetZ":
					__data.offsetZ = (float)__reader.GetToken().GetDouble();
					break;
				case "startAction":
					__data.startAction = (int)__reader.GetToken().GetLong();
					break;
				case "effectNodes":
					{
						// Each array gets its own list, so the two node arrays never mix.
						List<string> __list = new List<string>();
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// Here the array element is the sub-token itself, since the strings
							// are scalars and need no nested reader.
							__list.Add(subToken.GetString());
						}
						// An empty array gives a zero-length array. A missing key leaves
						// effectNodes as the constructor set it.
						__data.effectNodes = __list.ToArray();
					}
					break;
				case "weakNodes":
					{
						// weakNodes is parsed the same way as effectNodes, with its own list.
						List<string> __list = new List<string>();
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							__list.Add(subToken.GetString());
						}
						// Values are stored in the order they appear, so a read followed by a
						// write keeps the order.
						__data.weakNodes = __list.ToArray();
					}
					break;
				case "propertyFlag":
					__data.propertyFlag = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterOptionData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterOptionData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["monsterId"] = (long)__data.monsterId;
			json["animPrefix"] = __data.animPrefix;
			json["baseModel"] = __data.baseModel;
			json["model"] = __data.model;
			json["seName"] = __data.seName;
			json["size"] = __data.size;
			// The floats are widened back to double here. A value narrowed on reading keeps the
			// float rounding it picked up.
			json["scale"] = (double)__data.scale;
			json["offsetX"] = (double)__data.offsetX;
			json["offsetY"] = (double)__data.offsetY;
			json["offsetZ"] = (double)__data.offsetZ;
			json["startAction"] = (long)__data.startAction;
			// Each node name is appended one at a time under its key, in array order.
			foreach (string v in __data.effectNodes)
			{
				json["effectNodes"].Add(v);
			}
			foreach (string v in __data.weakNodes)
			{
				json["weakNodes"].Add(v);
			}
			json["propertyFlag"] = (long)__data.propertyFlag;
			return json;
		}
	}
}

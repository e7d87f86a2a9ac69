/*
 * Describes the result reply for a multi-player quest battle: code, status, message and one nested
 * quest result. The nested object is read by passing the shared reader to its own serializer and
 * written as a nested dictionary. SimSeqHttpRequestResultQuestMultiBattle parses into this type.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonResultQuestMultiBattle
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		/// <summary>
		/// Created eagerly so serializing an instance that never received a questResult key still
		/// writes a nested object rather than passing null.
		/// </summary>
		public SimJsonQuestResultData questResult = new SimJsonQuestResultData();
	}

	public class SimJsonResultQuestMultiBattleSerializer
	{
		public static string Serialize(SimJsonResultQuestMultiBattle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonResultQuestMultiBattle DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonResultQuestMultiBattle __output = new SimJsonResultQuestMultiBattle();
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
				switch(__token.GetString())
				{
				case "res":
					{
						__output.res = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "msg":
					{
						__output.msg = (__reader.GetToken().GetString());
					}
					break;
				case "stat":
					{
						__output.stat = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "questResult":
					{
						// The nested serializer takes over the reader until the nested object's
						// ObjectEnd. Control then returns to this loop for the next key.
						__output.questResult = SimJsonQuestResultDataSerializer.DeserializeJsonReader(__reader);
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonResultQuestMultiBattle", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		/// <summary>
		/// The nested result is written as a nested object from its own SerializeJsonData.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonResultQuestMultiBattle __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["res"] = (long)(__data.res);
			__output["msg"] = (__data.msg);
			__output["stat"] = (long)(__data.stat);
			__output["questResult"] = SimJsonQuestResultDataSerializer.SerializeJsonData(__data.questResult);
			return __output;
		}
	}
}

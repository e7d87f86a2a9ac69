/*
 * Describes the result reply for a solo quest battle: code, status, message, next tutorial id and
 * a nested quest result. Reading fills a fresh instance key by key and delegates the nested object
 * to its serializer on the same reader. Writing emits the same five keys.
 * SimSeqHttpRequestResultQuestSoloBattle parses server text into this type.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonResultQuestSoloBattle
	{
		public int res;
		public int stat;
		public int nextTutorialId;
		public string msg = string.Empty;
		/// <summary>
		/// The nested result is constructed at once, so it is non-null even when the questResult
		/// key is missing from the input.
		/// </summary>
		public SimJsonQuestResultData questResult = new SimJsonQuestResultData();
	}

	public class SimJsonResultQuestSoloBattleSerializer
	{
		public static string Serialize(SimJsonResultQuestSoloBattle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonResultQuestSoloBattle DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonResultQuestSoloBattle __output = new SimJsonResultQuestSoloBattle();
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
						// The nested serializer reads from the same reader. It stops at its own
						// ObjectEnd, so this loop resumes at the following key.
						__output.questResult = SimJsonQuestResultDataSerializer.DeserializeJsonReader(__reader);
					}
					break;
				case "nextTutorialId":
					{
						__output.nextTutorialId = (int)(__reader.GetToken().GetLong());
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonResultQuestSoloBattle", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		/// <summary>
		/// Same keys the reader accepts, with the nested result written as an object.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonResultQuestSoloBattle __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["res"] = (long)(__data.res);
			__output["msg"] = (__data.msg);
			__output["stat"] = (long)(__data.stat);
			__output["questResult"] = SimJsonQuestResultDataSerializer.SerializeJsonData(__data.questResult);
			__output["nextTutorialId"] = (long)(__data.nextTutorialId);
			return __output;
		}
	}
}

/*
 * Describes the result reply for a solo ranking event quest: code, status, message, next tutorial
 * id and two nested result objects. For a nested key, the same reader is handed to that nested
 * type's serializer. That serializer consumes the whole nested object, and this loop then
 * continues with the following key. Writing mirrors this by placing each nested dictionary under
 * its key.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonResultEventQuestRankingSolo
	{
		public int res;
		public int stat;
		public int nextTutorialId;
		public string msg = string.Empty;
		/// <summary>
		/// Both nested objects are created up front. A fresh instance, or one read from JSON
		/// without these keys, still has non-null parts to pass to the nested serializers.
		/// </summary>
		public SimJsonQuestResultData questResult = new SimJsonQuestResultData();
		public SimJsonEventQuestRankingResultData questResultRanking = new SimJsonEventQuestRankingResultData();
	}

	public class SimJsonResultEventQuestRankingSoloSerializer
	{
		public static string Serialize(SimJsonResultEventQuestRankingSolo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonResultEventQuestRankingSolo DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonResultEventQuestRankingSolo __output = new SimJsonResultEventQuestRankingSolo();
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
						// No value token is read here. The nested reader meets the value's
						// ObjectBegin, skips it, and stops at the matching ObjectEnd, leaving the
						// reader on this object's next key.
						__output.questResult = SimJsonQuestResultDataSerializer.DeserializeJsonReader(__reader);
					}
					break;
				case "questResultRanking":
					{
						// Same hand-off as above. The two nested objects may appear in either
						// order, because each is matched by key.
						__output.questResultRanking = SimJsonEventQuestRankingResultDataSerializer.DeserializeJsonReader(__reader);
					}
					break;
				case "nextTutorialId":
					{
						__output.nextTutorialId = (int)(__reader.GetToken().GetLong());
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonResultEventQuestRankingSolo", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		/// <summary>
		/// Nested objects are written through their own SerializeJsonData, which returns a nested
		/// dictionary.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonResultEventQuestRankingSolo __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["res"] = (long)(__data.res);
			__output["msg"] = (__data.msg);
			__output["stat"] = (long)(__data.stat);
			__output["questResult"] = SimJsonQuestResultDataSerializer.SerializeJsonData(__data.questResult);
			__output["questResultRanking"] = SimJsonEventQuestRankingResultDataSerializer.SerializeJsonData(__data.questResultRanking);
			// Key order here differs from the field order. The reader matches keys by name, so the
			// order does not affect reading back.
			__output["nextTutorialId"] = (long)(__data.nextTutorialId);
			return __output;
		}
	}
}

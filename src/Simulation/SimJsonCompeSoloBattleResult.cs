/*
 * Models the response after a solo competition battle, holding res, stat and msg plus a quest
 * result and a competition result, and maps it to and from JSON. The compeResult value is handed
 * to SimJsonCompeResultDataSerializer on the same reader, so its nested player and reward lists
 * are parsed in the same pass.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeSoloBattleResult
public class SimJsonCompeSoloBattleResult
{

	public int res;
	public int stat;
	public string msg = string.Empty;
	/// <summary>
	/// Both nested results start as new objects, so they are non-null even when the response omits
	/// their keys.
	/// </summary>
	public SimJsonQuestResultData questResult = new SimJsonQuestResultData();
	public SimJsonCompeResultData compeResult = new SimJsonCompeResultData();

}


/// json.SimJsonCompeSoloBattleResult parser
public class SimJsonCompeSoloBattleResultSerializer
{
	/// 文字列化
	public static string Serialize(SimJsonCompeSoloBattleResult __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// reader から object 化 デフォルトのパーサ
	public static SimJsonCompeSoloBattleResult DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonCompeSoloBattleResult __data = new SimJsonCompeSoloBattleResult();

		// ObjectBegin is skipped, ObjectEnd or EOF ends the loop, and other tokens are keys.
		for(;;)
		{
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
			{
				break;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.EOF)
			{
				break;
			}
			switch(__token.GetString())
			{
				case "res":
				{
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				}
				case "msg":
				{
					__data.msg = __reader.GetToken().GetString();
					break;
				}
				case "stat":
				{
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				}
				case "questResult":
				{
					__data.questResult = SimJsonQuestResultDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "compeResult":
				{
					__data.compeResult = SimJsonCompeResultDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				default:
				{
					// Unknown keys go to CheckOptionParams and leave __data unchanged.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeSoloBattleResult", __token.GetString(), __reader);
					break;
				}
			}
		}

		return __data;
	}

	/// data から SysJsonData 化
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeSoloBattleResult __data)
	{
		// Nested results are written through their own serializers' Serialize, and the five keys
		// match those the parser reads.
		DRAROTEC.SysJsonData __object = DRAROTEC.SysJsonData.CreateDictionary();
		__object["res"] = __data.res;
		__object["msg"] = __data.msg;
		__object["stat"] = __data.stat;
		__object["questResult"] = SimJsonQuestResultDataSerializer.Serialize(__data.questResult);
		__object["compeResult"] = SimJsonCompeResultDataSerializer.Serialize(__data.compeResult);

		return __object;
	}

} // class SimJsonCompeSoloBattleResultSerializer


#pragma warning restore 219, 414
}

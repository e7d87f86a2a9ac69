/*
 * Converts SimJsonGuildLodgeInfo, holding res, msg, stat and a nested lodge object, to and from
 * JSON. DeserializeJsonReader handles the three scalars itself. For the lodge object it hands the
 * same reader to SimJsonGuildLodgeDataSerializer and then resumes. SerializeJsonData mirrors this
 * by embedding that serializer's dictionary, and Serialize renders the whole tree as text.
 */
using System.Collections.Generic;

// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルド 所属情報 のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLodgeInfoSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLodgeInfo __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLodgeInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLodgeInfo data;
        data = new SimJsonGuildLodgeInfo();

        // A closing brace or Invalid token ends this loop. An opening brace is skipped, and keys
        // may come in any order.
        while (true)
        {
            DRAROTEC.SysJsonToken token = __reader.GetToken();
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
            if (token.type == DRAROTEC.SysJsonToken.Type.Invalid) break;

            switch (token.GetString())
            {
            case "res":
            {
				// res and stat are GetLong values narrowed to int by the cast.
				data.res = (int)__reader.GetToken().GetLong();
                break;
            }
            case "msg":
            {
				data.msg = __reader.GetToken().GetString();
                break;
            }
            case "stat":
            {
				data.stat = (int)__reader.GetToken().GetLong();
                break;
            }
            case "lodge":
            {
				// No token is consumed before this call, so the nested reader meets the lodge
				// object's opening brace and skips it. It returns at that object's closing brace,
				// and this loop then reads the next outer key.
				data.lodge = SimJsonGuildLodgeDataSerializer.DeserializeJsonReader(__reader);
                break;
            }
            default:
            {
                // Any other key is passed to CheckOptionParams with the reader. The loop continues
                // either way.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLodgeInfo", token.GetString(), __reader))
                {
                }
                else
                {
                }
                break;
            }
            }
        }
        return data;
	}

    /// <summary>
    /// オブジェクトをJSON化します
    /// </summary>
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLodgeInfo __data)
    {
		DRAROTEC.SysJsonData retJson;
		// lodge must be non-null, because the nested serializer reads its fields directly.
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["res"] = __data.res;
		retJson["msg"] = __data.msg;
		retJson["stat"] = __data.stat;
		// This stores the lodge's data object, so the nested lodge is written as an object.
		retJson["lodge"] = SimJsonGuildLodgeDataSerializer.SerializeJsonData(__data.lodge);
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

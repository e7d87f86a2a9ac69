/*
 * Moves SimJsonGuildLeave, a response holding only res, msg and stat, between object and JSON
 * form. DeserializeJsonReader loops over key tokens from the DRAROTEC reader and reads the next
 * token as each value. SerializeJsonData writes the three fields into a new dictionary, which
 * Serialize turns into text.
 */
using System.Collections.Generic;

// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド 脱退 のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLeaveSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLeave __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLeave DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLeave data;
        data = new SimJsonGuildLeave();

        // The loop ends only at a closing brace or Invalid token. A leading opening brace is
        // skipped, and keys may come in any order.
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
				// The cast narrows GetLong to int, so out-of-range numbers are not kept as sent.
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
            default:
            {
                // Keys other than res, msg and stat are passed to CheckOptionParams together with
                // the reader. The result does not change the flow.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLeave", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLeave __data)
    {
		DRAROTEC.SysJsonData retJson;
		// Keys are written in the order res, msg, stat. DeserializeJsonReader does not depend on
		// that order.
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["res"] = __data.res;
		retJson["msg"] = __data.msg;
		retJson["stat"] = __data.stat;
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

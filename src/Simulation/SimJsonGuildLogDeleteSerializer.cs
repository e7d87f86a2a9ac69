/*
 * Converts SimJsonGuildLogDelete, a response carrying only res, msg and stat, to and from JSON.
 * DeserializeJsonReader pulls key tokens from the DRAROTEC reader and reads each following token
 * as the value. SerializeJsonData places the three fields in a new dictionary for Serialize to
 * render as text.
 */
using System.Collections.Generic;

// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログ削除 のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLogDeleteSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLogDelete __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLogDelete DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLogDelete data;
        data = new SimJsonGuildLogDelete();

        // One key and its value per pass. The opening brace is skipped, and a closing brace or
        // Invalid token returns what was read.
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
				// The cast from long to int means res values past int range do not survive.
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
                // Other keys go to CheckOptionParams with the type name and reader. Neither result
                // changes what follows.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLogDelete", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLogDelete __data)
    {
		DRAROTEC.SysJsonData retJson;
		// All three keys are assigned on every call. A new object yields res 0, stat 0 and an
		// empty msg.
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["res"] = __data.res;
		retJson["msg"] = __data.msg;
		retJson["stat"] = __data.stat;
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

/*
 * Reads and writes SimJsonGuildJoinRequestListView, a response holding only res, msg and stat,
 * using the DRAROTEC JSON types. DeserializeJsonReader pulls key tokens and assigns the value
 * token that follows each known key, in any order. SerializeJsonData puts the same three keys into
 * a new dictionary, and Serialize renders it as text.
 */
using System.Collections.Generic;

// @date 2017/10/06

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得（閲覧数+1） のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildJoinRequestListViewSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildJoinRequestListView __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildJoinRequestListView DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildJoinRequestListView data;
        data = new SimJsonGuildJoinRequestListView();

        // The opening brace is skipped if it is still unread, and a closing brace or Invalid token
        // ends parsing with whatever was filled so far.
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
				// The long from GetLong is cast to int, so a res too large for int comes out
				// altered.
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
                // Unrecognised keys go to CheckOptionParams with this type's name and the reader.
                // Either outcome continues the loop.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildJoinRequestListView", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildJoinRequestListView __data)
    {
		DRAROTEC.SysJsonData retJson;
		// Each call assigns all three keys. A freshly built object writes res 0, stat 0 and an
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

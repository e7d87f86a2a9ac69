/*
 * Converts SimJsonGuildLogData, one log entry, between object and JSON. DeserializeJsonReader
 * reads key tokens from the DRAROTEC reader and fills the seven fields from the value tokens that
 * follow. id and time keep the full long, while the other numbers are narrowed to int.
 * SerializeJsonData writes all seven keys into a dictionary, and Serialize renders it as text.
 */
using System.Collections.Generic;

// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログデータ のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLogDataSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLogData __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLogData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLogData data;
        data = new SimJsonGuildLogData();

        // Stops at a closing brace or Invalid token. An opening brace is skipped, and fields whose
        // keys never appear keep their defaults: 0 or an empty string.
        while (true)
        {
            DRAROTEC.SysJsonToken token = __reader.GetToken();
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
            if (token.type == DRAROTEC.SysJsonToken.Type.Invalid) break;

            switch (token.GetString())
            {
            case "id":
            {
				// id is assigned the long as is, so large IDs survive intact.
				data.id = __reader.GetToken().GetLong();
                break;
            }
            case "category":
            {
				// category, position and userId are cast from long to int, so values beyond int
				// range change.
				data.category = (int)__reader.GetToken().GetLong();
                break;
            }
            case "text":
            {
				data.text = __reader.GetToken().GetString();
                break;
            }
            case "time":
            {
				// time is stored as the full long from GetLong.
				data.time = __reader.GetToken().GetLong();
                break;
            }
            case "name":
            {
				data.name = __reader.GetToken().GetString();
                break;
            }
            case "position":
            {
				data.position = (int)__reader.GetToken().GetLong();
                break;
            }
            case "userId":
            {
				data.userId = (int)__reader.GetToken().GetLong();
                break;
            }
            default:
            {
                // Keys outside the seven known ones are handed to CheckOptionParams. Parsing
                // proceeds either way.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLogData", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLogData __data)
    {
		DRAROTEC.SysJsonData retJson;
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		// Each call writes all seven keys, from id through userId. The reader accepts them in any
		// order.
		retJson["id"] = __data.id;
		retJson["category"] = __data.category;
		retJson["text"] = __data.text;
		retJson["time"] = __data.time;
		retJson["name"] = __data.name;
		retJson["position"] = __data.position;
		retJson["userId"] = __data.userId;
        return retJson;
    }
}

}

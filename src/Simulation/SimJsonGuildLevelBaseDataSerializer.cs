/*
 * Converts SimJsonGuildLevelBaseData, which holds just level and icon, to and from JSON.
 * DeserializeJsonReader reads key tokens from the DRAROTEC reader until the object closes and
 * fills the matching field from the next token. SerializeJsonData builds a two-key dictionary, and
 * Serialize renders it as text.
 */
using System.Collections.Generic;

// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルドレベルベースデータ のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLevelBaseDataSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLevelBaseData __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLevelBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLevelBaseData data;
        data = new SimJsonGuildLevelBaseData();

        // An opening brace is skipped. A closing brace or Invalid token returns the object, so a
        // missing key leaves that field at 0.
        while (true)
        {
            DRAROTEC.SysJsonToken token = __reader.GetToken();
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
            if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
            if (token.type == DRAROTEC.SysJsonToken.Type.Invalid) break;

            switch (token.GetString())
            {
            case "level":
            {
				// Both level and icon arrive as long and are cast to int, which does not preserve
				// values beyond int range.
				data.level = (int)__reader.GetToken().GetLong();
                break;
            }
            case "icon":
            {
				data.icon = (int)__reader.GetToken().GetLong();
                break;
            }
            default:
            {
                // Other keys are given to CheckOptionParams with the type name and reader. Parsing
                // continues after it either way.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLevelBaseData", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLevelBaseData __data)
    {
		DRAROTEC.SysJsonData retJson;
		// Writes level then icon. A default object gives level 0 and icon 0.
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["level"] = __data.level;
		retJson["icon"] = __data.icon;
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

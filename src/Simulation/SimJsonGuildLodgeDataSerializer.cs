/*
 * Converts SimJsonGuildLodgeData, holding level, member counts and a member list, between object
 * and JSON. DeserializeJsonReader reads key tokens from the DRAROTEC reader, taking the three
 * counts as longs cast to int. It collects member entries by calling SimJsonPlayerDataSerializer
 * once per array element. SerializeJsonData reverses this, and Serialize renders the result as
 * text. SimJsonGuildLodgeInfoSerializer also calls both directions for its nested lodge object.
 */
using System.Collections.Generic;

// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルド 所属データ のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildLodgeDataSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildLodgeData __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildLodgeData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildLodgeData data;
        data = new SimJsonGuildLodgeData();

        // Skips an opening brace and stops at the matching closing brace or an Invalid token.
        // Absent keys keep their defaults, such as an empty member array.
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
				// The cast to int narrows the long from GetLong, so values outside int range
				// change.
				data.level = (int)__reader.GetToken().GetLong();
                break;
            }
            case "memberNum":
            {
				data.memberNum = (int)__reader.GetToken().GetLong();
                break;
            }
            case "memberMax":
            {
				data.memberMax = (int)__reader.GetToken().GetLong();
                break;
            }
            case "member":
            {
				List<SimJsonPlayerData> simpleList_member;
				simpleList_member = new List<SimJsonPlayerData>();
				// The array's opening token is skipped, and its closing token or an Invalid token
				// ends collection. For [] the member array becomes empty.
				while (true)
				{
				    DRAROTEC.SysJsonToken loopToken = __reader.GetToken();
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) continue;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) break;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.Invalid) break;
					// The token just read is consumed here, and the player reader continues from
					// the token after it.
					simpleList_member.Add(
						SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader)
					);
				}
				data.member = simpleList_member.ToArray();
                break;
            }
            default:
            {
                // Keys other than level, memberNum, memberMax and member go to CheckOptionParams.
                // The loop then reads the next token regardless.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildLodgeData", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildLodgeData __data)
    {
		DRAROTEC.SysJsonData elem;
		DRAROTEC.SysJsonData retJson;
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["level"] = __data.level;
		retJson["memberNum"] = __data.memberNum;
		retJson["memberMax"] = __data.memberMax;
		// member must not be null, since foreach over null throws. When it is empty, no "member"
		// key is written, and reading that back yields an empty array again.
		foreach (SimJsonPlayerData elemData in __data.member)
		{
		    elem = SimJsonPlayerDataSerializer.SerializeJsonData(elemData);
		    retJson["member"].Add(elem);
		}
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

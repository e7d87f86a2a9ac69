/*
 * Converts SimJsonGuildJoinRequestList objects to and from JSON through the DRAROTEC reader and
 * data types. DeserializeJsonReader takes key tokens one at a time and reads the value that
 * follows each key. It fills res, msg and stat directly and hands each array element to
 * SimJsonPlayerDataSerializer. SerializeJsonData builds the matching dictionary, and Serialize
 * renders that dictionary as text. Keys may arrive in any order, and a key that never appears
 * leaves its field at the initial value, such as an empty array.
 */
using System.Collections.Generic;

// @date 2017/10/05

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得 のレスポンス用データのシリアライザ
/// </summary>
public class SimJsonGuildJoinRequestListSerializer
{
////////////////////////////////////////////////////////////////////////////////////////

    private static Dictionary<string, int> mapOptionParams_;



////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// オブジェクトをJSON化したテキストにします
    /// </summary>
    public static string Serialize(SimJsonGuildJoinRequestList __data)
    {
        return SerializeJsonData(__data).ToString(true, true);
    }

	/// <summary>
	/// JSONをデシリアライズする
	/// </summary>
	public static SimJsonGuildJoinRequestList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
        SimJsonGuildJoinRequestList data;
        data = new SimJsonGuildJoinRequestList();

        // Each pass reads one key token and then its value. An opening brace is skipped, and a
        // closing brace or an Invalid token ends the object, so truncated input returns the fields
        // read so far.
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
				// GetLong is narrowed to int by the cast, so a value outside int range does not
				// come through unchanged.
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
            case "player":
            {
				List<SimJsonPlayerData> simpleList_player;
				simpleList_player = new List<SimJsonPlayerData>();
				// The array's opening token is skipped, and a closing or Invalid token ends the
				// loop, so [] gives an empty array.
				while (true)
				{
				    DRAROTEC.SysJsonToken loopToken = __reader.GetToken();
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) continue;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) break;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.Invalid) break;
					// The token read above is consumed and not passed on, so the element reader
					// starts just after it.
					simpleList_player.Add(
						SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader)
					);
				}
				// The new array replaces the field, so a repeated "player" key overwrites the
				// earlier one rather than adding to it.
				data.player = simpleList_player.ToArray();
                break;
            }
            case "scoutPlayer":
            {
				List<SimJsonPlayerData> simpleList_scoutPlayer;
				simpleList_scoutPlayer = new List<SimJsonPlayerData>();
				while (true)
				{
				    DRAROTEC.SysJsonToken loopToken = __reader.GetToken();
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) continue;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) break;
				    if (loopToken.type == DRAROTEC.SysJsonToken.Type.Invalid) break;
					simpleList_scoutPlayer.Add(
						SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader)
					);
				}
				data.scoutPlayer = simpleList_scoutPlayer.ToArray();
                break;
            }
            default:
            {
                // Any other key goes to CheckOptionParams together with this type's name and the
                // reader. Whatever it answers, the loop moves on to the next token.
                if (DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGuildJoinRequestList", token.GetString(), __reader))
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
    public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGuildJoinRequestList __data)
    {
		DRAROTEC.SysJsonData elem;
		DRAROTEC.SysJsonData retJson;
		retJson = DRAROTEC.SysJsonData.CreateDictionary();
		retJson["res"] = __data.res;
		retJson["msg"] = __data.msg;
		retJson["stat"] = __data.stat;
		// Foreach over a null array throws, so player and scoutPlayer must be non-null. With an
		// empty array this loop never touches the "player" key, and reading that output back
		// leaves the default empty array.
		foreach (SimJsonPlayerData elemData in __data.player)
		{
		    elem = SimJsonPlayerDataSerializer.SerializeJsonData(elemData);
		    retJson["player"].Add(elem);
		}
		foreach (SimJsonPlayerData elemData in __data.scoutPlayer)
		{
		    elem = SimJsonPlayerDataSerializer.SerializeJsonData(elemData);
		    retJson["scoutPlayer"].Add(elem);
		}
        return retJson;
    }


////////////////////////////////////////////////////////////////////////////////////////

}

}

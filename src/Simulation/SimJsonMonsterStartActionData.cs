/*
 * Moves a pair of integers, aiBlockId and startAction, between SimJsonMonsterStartActionData and
 * JSON. DeserializeJsonReader walks the reader's tokens, assigns each known key from the token
 * after it, and sends unknown keys to SysJsonUtil.CheckOptionParams. SerializeJsonData writes both
 * fields as long values into a new dictionary, and Serialize formats that as text.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// モンスター初動ジャスト回避アクションデータ Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterStartActionData
{
	public int aiBlockId = 0;
	public int startAction = 0;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterStartActionDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterStartActionDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterStartActionData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterStartActionData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterStartActionData ret = new SimJsonMonsterStartActionData();
		while(true){
			// A key's value is read with the very next GetToken call, so each known key must be
			// followed directly by its value token.
			var token = __reader.GetToken();
			if( token.type == SysJsonToken.Type.ObjectBegin ){
				continue;
			}else if( token.type == SysJsonToken.Type.ObjectEnd ){
				break;
			}else if( token.type == SysJsonToken.Type.Null ){
				break;
			}else{
				switch( token.GetString() ){
				case "aiBlockId":
					ret.aiBlockId = (int)(__reader.GetToken().GetLong());
					break;
				case "startAction":
					ret.startAction = (int)(__reader.GetToken().GetLong());
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterStartActionData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterStartActionData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		// Both keys are written every time, even when a field still holds its default 0.
		ret["aiBlockId"] = (long)(__data.aiBlockId);
		ret["startAction"] = (long)(__data.startAction);
		return ret;
	}
	
}

} //namespace Simulation

/*
 * Maps a Monsterpedia reward reply: one nested SimJsonRewardData plus a msg string. The "reward"
 * key is read by handing the same SysJsonReader to SimJsonRewardDataSerializer, which must consume
 * the whole nested object before this loop resumes with the next key. When writing, that
 * serializer's SysJsonData is nested under "reward".
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// Monsterpediaの報酬 Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterpediaRewardData
{
	/// <summary>
	/// Built up front, so a reply without a "reward" key still holds a non-null reward object.
	/// </summary>
	public SimJsonRewardData reward = new SimJsonRewardData();
	public string msg = string.Empty;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterpediaRewardDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterpediaRewardDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterpediaRewardData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterpediaRewardData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterpediaRewardData ret = new SimJsonMonsterpediaRewardData();
		while(true){
			var token = __reader.GetToken();
			if( token.type == SysJsonToken.Type.ObjectBegin ){
				continue;
			}else if( token.type == SysJsonToken.Type.ObjectEnd ){
				break;
			}else if( token.type == SysJsonToken.Type.Null ){
				break;
			}else{
				switch( token.GetString() ){
				case "reward":
					// Unlike the scalar keys, no value token is read before this call, so the
					// nested reader starts at the object's opening brace.
					ret.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "msg":
					ret.msg = __reader.GetToken().GetString();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterpediaRewardData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterpediaRewardData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		// The nested reward is written through SimJsonRewardDataSerializer.SerializeJsonData.
		ret["reward"] = SimJsonRewardDataSerializer.SerializeJsonData(__data.reward);
		ret["msg"] = (__data.msg);
		return ret;
	}
	
}

} //namespace Simulation

/*
 * Carries the MonsterSkillSet reply: a result code res, a message msg and a status stat.
 * SimSeqHttpRequestMonsterSkillSet parses replies with DeserializeJsonReader and reports these
 * three fields through GetResCode, GetErrorMessage and GetResStatus. Its dummy server completes
 * with a default instance.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// スキルセット Json形式
/// </summary>
namespace Simulation {
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterSkillSet
{
	/// <summary>
	/// These defaults remain for any key missing from a reply. They are also exactly what the dummy
	/// server returns, since it sends a freshly constructed instance.
	/// </summary>
	public int    res = 0;
	public string msg = string.Empty;
	public int    stat = 0;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterSkillSetSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterSkillSetSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterSkillSet __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterSkillSet DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterSkillSet ret = new SimJsonMonsterSkillSet();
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
				case "res":
					ret.res = (int)(__reader.GetToken().GetLong());
					break;
				case "msg":
					// msg takes the next token's string as it is; a reply without the key leaves
					// string.Empty.
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = (int)(__reader.GetToken().GetLong());
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillSet", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterSkillSet __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["res"] = (long)(__data.res);
		ret["msg"] = (__data.msg);
		ret["stat"] = (long)(__data.stat);
		return ret;
	}
	
}

} //namespace Simulation

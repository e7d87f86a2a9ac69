/*
 * Maps one skill level-up entry, a single id and a single rate, to and from JSON. Unlike
 * SimJsonMonsterSkillLvupGearInfo, rate here is one int read from the token after the key, not a
 * list.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// スキルレベルアップ情報 Json形式
/// </summary>
namespace Simulation {
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterSkillLvupInfo
{
	public int id = 0;
	public int rate = 0;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterSkillLvupInfoSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterSkillLvupInfoSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterSkillLvupInfo __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterSkillLvupInfo DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterSkillLvupInfo ret = new SimJsonMonsterSkillLvupInfo();
		// Missing keys keep their defaults, so {"rate":50} yields id 0 and rate 50, and a null
		// token in place of the object returns both as 0.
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
				case "id":
					ret.id = (int)(__reader.GetToken().GetLong());
					break;
				case "rate":
					ret.rate = (int)(__reader.GetToken().GetLong());
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillLvupInfo", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterSkillLvupInfo __data)
	{
		// Both fields are always written, in the order id then rate, whatever order they were read
		// in.
		var ret = SysJsonData.CreateDictionary();
		ret["id"] = (long)(__data.id);
		ret["rate"] = (long)(__data.rate);
		return ret;
	}
	
}

} //namespace Simulation

/*
 * Reads and writes SimJsonMonsterSkillLvupGearInfo, which is an id with an int array called rate,
 * using the DRAROTEC JSON reader and dictionary. SimJsonMonsterSkillLvupGearDataSerializer calls
 * it as the element serializer for each skillLvup entry.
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
public class SimJsonMonsterSkillLvupGearInfo
{
	public int   id = 0;
	public int[] rate = {};
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterSkillLvupGearInfoSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterSkillLvupGearInfoSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterSkillLvupGearInfo __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterSkillLvupGearInfo DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterSkillLvupGearInfo ret = new SimJsonMonsterSkillLvupGearInfo();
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
					// GetLong returns a long, and in an unchecked context the cast to int keeps
					// only its low 32 bits, so 4294967297 becomes 1.
					ret.id = (int)(__reader.GetToken().GetLong());
					break;
				case "rate":
				{
					var list = new List<int>();
					// Each token between the brackets is itself the number, so "rate":[10,20]
					// gives {10,20}, while "rate":null or "rate":[] give an empty array.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add((int)(t.GetLong()));
						}
					}
					ret.rate = list.ToArray();
				}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillLvupGearInfo", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterSkillLvupGearInfo __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["id"] = (long)(__data.id);
		// Each int is widened to long, as the other integer fields in this serializer are. When
		// rate is empty, the "rate" entry is never touched.
		foreach(var v in __data.rate){
			ret["rate"].Add((long)v);
		}
		return ret;
	}
	
}

} //namespace Simulation

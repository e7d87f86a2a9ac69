/*
 * Converts gear-linked skill level-up records between SimJsonMonsterSkillLvupGearData objects and
 * the DRAROTEC JSON types. DeserializeJsonReader pulls tokens from a SysJsonReader key by key and
 * hands each skillLvup element to SimJsonMonsterSkillLvupGearInfoSerializer on the same reader.
 * SerializeJsonData builds a dictionary, and Serialize turns that dictionary into text.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// ギアに紐づくスキルレベルアップ情報 Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterSkillLvupGearData
{
	public int    id = 0;
	/// <summary>
	/// Starts empty rather than null, so SerializeJsonData can loop over it even when the input had
	/// no skillLvup key.
	/// </summary>
	public SimJsonMonsterSkillLvupGearInfo[]  skillLvup = {};
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterSkillLvupGearDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterSkillLvupGearDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterSkillLvupGearData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterSkillLvupGearData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterSkillLvupGearData ret = new SimJsonMonsterSkillLvupGearData();
		// Keys may come in any order. A leading ObjectBegin is skipped, and ObjectEnd or a null
		// value ends the object, so {"id":3} yields id 3 with skillLvup still empty.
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
				case "skillLvup":
				{
					var list = new List<SimJsonMonsterSkillLvupGearInfo>();
					// A new list is built for each skillLvup key, so a repeated key replaces the
					// earlier array, and a null value gives an empty array.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add(SimJsonMonsterSkillLvupGearInfoSerializer.DeserializeJsonReader(__reader));
						}
					}
					ret.skillLvup = list.ToArray();
				}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillLvupGearData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterSkillLvupGearData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["id"] = (long)(__data.id);
		// An empty skillLvup array leaves the "skillLvup" entry of the dictionary untouched.
		foreach(var v in __data.skillLvup){
			ret["skillLvup"].Add(SimJsonMonsterSkillLvupGearInfoSerializer.Serialize(v));
		}
		return ret;
	}
	
}

} //namespace Simulation

/*
 * Maps a Monsterpedia item entry, a monsterId and an isNew flag, to and from JSON.
 * DeserializeJsonReader reads key and value token pairs until ObjectEnd or null. SerializeJsonData
 * writes both fields into a fresh dictionary, which Serialize formats as text.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// モンスターの項目どうこう Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterpediaItemData
{
	public int monsterId = 0;
	public bool isNew = false;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterpediaItemDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterpediaItemDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterpediaItemData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterpediaItemData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterpediaItemData ret = new SimJsonMonsterpediaItemData();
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
				case "monsterId":
					ret.monsterId = (int)(__reader.GetToken().GetLong());
					break;
				case "isNew":
					// The flag is read with GetBool rather than GetLong, so the token after
					// "isNew" is expected to be a JSON boolean.
					ret.isNew = __reader.GetToken().GetBool();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterpediaItemData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterpediaItemData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["monsterId"] = (long)(__data.monsterId);
		// The bool goes into the dictionary as it is, without the long widening used for
		// monsterId.
		ret["isNew"] = (__data.isNew);
		return ret;
	}
	
}

} //namespace Simulation

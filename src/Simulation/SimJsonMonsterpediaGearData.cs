/*
 * Maps a Monsterpedia gear entry, gearId plus gearGetStatus, to and from JSON, and serves as the
 * element reader and writer for the gear list in SimJsonMonsterpediaDataSerializer. When called
 * from that list loop, reading ends at this element's ObjectEnd, which leaves the reader
 * positioned for the next element or the closing bracket.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// Monsterpediaに所属するギアのデータ Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterpediaGearData
{
	public int gearId = 0;
	public int gearGetStatus = 0;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterpediaGearDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterpediaGearDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterpediaGearData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterpediaGearData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterpediaGearData ret = new SimJsonMonsterpediaGearData();
		while(true){
			// A null token ends reading immediately, so a null in place of the object yields
			// gearId 0 and gearGetStatus 0.
			var token = __reader.GetToken();
			if( token.type == SysJsonToken.Type.ObjectBegin ){
				continue;
			}else if( token.type == SysJsonToken.Type.ObjectEnd ){
				break;
			}else if( token.type == SysJsonToken.Type.Null ){
				break;
			}else{
				switch( token.GetString() ){
				case "gearId":
					ret.gearId = (int)(__reader.GetToken().GetLong());
					break;
				case "gearGetStatus":
					ret.gearGetStatus = (int)(__reader.GetToken().GetLong());
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterpediaGearData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterpediaGearData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		// Both fields are always written, each widened to long.
		ret["gearId"] = (long)(__data.gearId);
		ret["gearGetStatus"] = (long)(__data.gearGetStatus);
		return ret;
	}
	
}

} //namespace Simulation

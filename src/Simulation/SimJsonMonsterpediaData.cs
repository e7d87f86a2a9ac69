/*
 * Maps a monster's Monsterpedia entry: id, length and weight text, kill count, a gear list, a
 * quest list and flavor text. Reading goes key by key through one SysJsonReader, passing gear
 * elements to SimJsonMonsterpediaGearDataSerializer and questData elements to
 * SimJsonQuestDataSerializer on that same reader. Each nested call must therefore leave the reader
 * just past its element's closing brace. Writing builds a dictionary field by field and nests each
 * element's SerializeJsonData result.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// Monsterpediaとかいう新図鑑の送受信クラス Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMonsterpediaData
{
	public int monsterId = 0;
	public string lengthText = string.Empty;
	public string weightText = string.Empty;
	public int killNum = 0;
	/// <summary>
	/// Both arrays start empty, so an entry whose JSON lacks gear or questData still serializes
	/// without null checks.
	/// </summary>
	public SimJsonMonsterpediaGearData[] gear = {};
	public SimJsonQuestData[] questData = {};
	public string flavorText = string.Empty;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMonsterpediaDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMonsterpediaDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMonsterpediaData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMonsterpediaData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMonsterpediaData ret = new SimJsonMonsterpediaData();
		while(true){
			// Keys can arrive in any order, and a repeated key overwrites the earlier value.
			// ObjectEnd or a null value stops the loop and returns whatever has been filled so
			// far.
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
				case "killNum":
					ret.killNum = (int)(__reader.GetToken().GetLong());
					break;
				case "lengthText":
					ret.lengthText = __reader.GetToken().GetString();
					break;
				case "weightText":
					ret.weightText = __reader.GetToken().GetString();
					break;
				case "gear":
				{
					var list = new List<SimJsonMonsterpediaGearData>();
					// Each non-bracket token is taken as the start of one element, and
					// SimJsonMonsterpediaGearDataSerializer reads the rest of it. For example,
					// "gear":[{"gearId":1},{"gearId":2}] yields two entries.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add(SimJsonMonsterpediaGearDataSerializer.DeserializeJsonReader(__reader));
						}
					}
					ret.gear = list.ToArray();
				}
					break;
				case "questData":
				{
					var list = new List<SimJsonQuestData>();
					// questData follows the same pattern: a null value or [] leaves an empty
					// array, and a second questData key replaces the first list.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add(SimJsonQuestDataSerializer.DeserializeJsonReader(__reader));
						}
					}
					ret.questData = list.ToArray();
				}
					break;
				case "flavorText":
					ret.flavorText = __reader.GetToken().GetString();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMonsterpediaData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMonsterpediaData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		// Output order is fixed (monsterId, killNum, lengthText, weightText, gear, questData,
		// flavorText) regardless of input order.
		ret["monsterId"] = (long)(__data.monsterId);
		ret["killNum"] = (long)(__data.killNum);
		ret["lengthText"] = (__data.lengthText);
		ret["weightText"] = (__data.weightText);
		// Elements are added as the SysJsonData that SerializeJsonData returns, so they nest as
		// objects. An empty gear array never touches the "gear" entry.
		foreach(var v in __data.gear){
			ret["gear"].Add(SimJsonMonsterpediaGearDataSerializer.SerializeJsonData(v));
		}
		foreach(var v in __data.questData){
			ret["questData"].Add(SimJsonQuestDataSerializer.SerializeJsonData(v));
		}
		ret["flavorText"] = (__data.flavorText);
		return ret;
	}
	
}

} //namespace Simulation

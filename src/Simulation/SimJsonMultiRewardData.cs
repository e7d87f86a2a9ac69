/*
 * Maps a multi-reward record: an icon id, a text, an array of SimJsonRewardData and an
 * itemParameter int. Reading walks the reader's tokens key by key and hands each reward element to
 * SimJsonRewardDataSerializer on the same reader. Writing builds a dictionary and appends each
 * element as the SysJsonData from that serializer's SerializeJsonData.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// 複数獲得した時の報酬 Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonMultiRewardData
{
	public int iconId = 0;
	public string text = string.Empty;
	/// <summary>
	/// Empty by default, so a record whose JSON has no reward key holds zero rewards rather than
	/// null.
	/// </summary>
	public SimJsonRewardData[] reward = {};
	public int itemParameter = 0;
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonMultiRewardDataSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonMultiRewardDataSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonMultiRewardData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonMultiRewardData DeserializeJsonReader(SysJsonReader __reader){
		SimJsonMultiRewardData ret = new SimJsonMultiRewardData();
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
				case "iconId":
					ret.iconId = (int)(__reader.GetToken().GetLong());
					break;
				case "text":
					ret.text = __reader.GetToken().GetString();
					break;
				case "reward":
				{
					var list = new List<SimJsonRewardData>();
					// ArrayBegin is skipped, ArrayEnd or a null value ends the list, and every
					// other token starts one reward, so "reward":[{...},{...}] yields two entries.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
						}
					}
					ret.reward = list.ToArray();
				}
					break;
				case "itemParameter":
					ret.itemParameter = (int)(__reader.GetToken().GetLong());
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonMultiRewardData", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonMultiRewardData __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["iconId"] = (long)(__data.iconId);
		ret["text"] = (__data.text);
		// Rewards are written in array order; with none, the "reward" entry is never touched.
		foreach(var v in __data.reward){
			ret["reward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(v));
		}
		ret["itemParameter"] = (long)(__data.itemParameter);
		return ret;
	}
	
}

} //namespace Simulation

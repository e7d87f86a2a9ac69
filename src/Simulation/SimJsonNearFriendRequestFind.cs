/*
 * Maps the friend-search reply: the shared res/msg/stat trio, a found count and a user_list of
 * SimJsonPlayerData. SimSeqHttpRequestNearFriendRequestFind parses replies with
 * DeserializeJsonReader and reads res, msg and stat from the result. user_list elements are read
 * by SimJsonPlayerDataSerializer from the same reader, and writing adds each player through that
 * serializer's Serialize.
 */
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// フレンド検索 Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonNearFriendRequestFind
{
	public int res = 0;
	public string msg = string.Empty;
	public int stat = 0;
	/// <summary>
	/// Read and written on its own; nothing here checks it against user_list.Length.
	/// </summary>
	public int found = 0;
	public SimJsonPlayerData[] user_list = {};
}



/// <summary>
/// 送信パラメータクラスのシリアライザー
/// </summary>
public class SimJsonNearFriendRequestFindSerializer
{
	private static Dictionary<string, int> __mapper;

	//デフォルトコンストラクタ
	public SimJsonNearFriendRequestFindSerializer(){}

	/// <summary>
	/// Json形式で出力
	/// </summary>
	public static string Serialize(SimJsonNearFriendRequestFind __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Jsonデータへ変換
	/// </summary>
	public static SimJsonNearFriendRequestFind DeserializeJsonReader(SysJsonReader __reader){
		SimJsonNearFriendRequestFind ret = new SimJsonNearFriendRequestFind();
		while(true){
			// Key order is free. ObjectEnd or a null value ends the object, so a bare null body
			// yields res 0, an empty msg, stat 0, found 0 and no users.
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
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = (int)(__reader.GetToken().GetLong());
					break;
				case "found":
					ret.found = (int)(__reader.GetToken().GetLong());
					break;
				case "user_list":
				{
					var list = new List<SimJsonPlayerData>();
					// Each non-bracket token begins one player, and SimJsonPlayerDataSerializer
					// reads that player to its end before the next token is taken here.
					while(true){
						var t = __reader.GetToken();
						if( t.type == SysJsonToken.Type.ArrayBegin ){
							continue;
						}else if( t.type == SysJsonToken.Type.ArrayEnd ){
							break;
						}else if( t.type == SysJsonToken.Type.Null ){
							break;
						}else{
							list.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
						}
					}
					ret.user_list = list.ToArray();
				}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonNearFriendRequestFind", token.GetString(), __reader);
					break;
				}
			}
		}
		return ret;
	}

	public static SysJsonData SerializeJsonData(SimJsonNearFriendRequestFind __data)
	{
		var ret = SysJsonData.CreateDictionary();
		ret["res"] = (long)(__data.res);
		ret["msg"] = (__data.msg);
		ret["stat"] = (long)(__data.stat);
		ret["found"] = (long)(__data.found);
		// With an empty user_list, the "user_list" entry is never touched.
		foreach(var v in __data.user_list){
			ret["user_list"].Add(SimJsonPlayerDataSerializer.Serialize(v));
		}
		return ret;
	}
	
}

} //namespace Simulation

/*
 * Holds a result with gold, medal and a list of reward entries next to the usual result code,
 * message and status, and converts it to and from JSON. The reader handles the sellReward array
 * with an inner loop that hands each element to SimJsonRewardDataSerializer. The writer adds each
 * element back one at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGearSell
	{
		public int res;		// 結果
		public string msg = String.Empty;		// エラーメッセージ
		public int stat;		// 通信ステータス
		public int gold;
		public int medal;
		/// <summary>
		/// Starts as an empty array rather than null, so the writer's foreach can iterate it even
		/// when no rewards were received.
		/// </summary>
		public SimJsonRewardData[] sellReward = new SimJsonRewardData[0];		// 素材FSアイテムなどのドロップ一覧
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGearSellSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGearSell __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGearSell DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGearSell __data = new SimJsonGearSell();
			
			while (true) {
				SysJsonToken tok = __reader.GetToken();
				if (tok.type == SysJsonToken.Type.ObjectBegin) {
					// オブジェクト開始
					continue;
				}
				else if (tok.type == SysJsonToken.Type.ObjectEnd) {
					// オブジェクト終了
					break;
				}
				else if (tok.type == SysJsonToken.Type.EOF) {
					// ファイル終端オブジェクト
					break;
				}
				
				switch (tok.GetString()) {
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				
				case "gold":
					__data.gold = (int)__reader.GetToken().GetLong();
					break;
				
				case "medal":
					__data.medal = (int)__reader.GetToken().GetLong();
					break;
				
				case "sellReward":
					List<SimJsonRewardData> sellReward_list = new List<SimJsonRewardData>();
					// Reads the array token by token: the array start is skipped, its end or EOF
					// stops the loop, and any other token begins an element. That token is already
					// consumed, so the element reader starts inside the object. For [] the list
					// stays empty and sellReward becomes a zero-length array.
					while (true) {
						SysJsonToken tok_ser = __reader.GetToken();
						if (tok_ser.type == SysJsonToken.Type.ArrayBegin) {
							// 配列開始
							continue;
						}
						else if (tok_ser.type == SysJsonToken.Type.ArrayEnd) {
							// 配列終了
							break;
						}
						else if (tok_ser.type == SysJsonToken.Type.EOF) {
							// ファイル終端オブジェクト
							break;
						}
						else {
							// 要素
							sellReward_list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
							continue;
						}
					}
					__data.sellReward = sellReward_list.ToArray();
					break;
				
				default:
					SysJsonUtil.CheckOptionParams("SimJsonGearSell", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGearSell __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["res"] = __data.res;
			data["msg"] = __data.msg;
			data["stat"] = __data.stat;
			data["gold"] = __data.gold;
			data["medal"] = __data.medal;
			// With an empty array the loop body never runs, so the sellReward key is never touched
			// in the output.
			foreach (SimJsonRewardData sellReward_elem in __data.sellReward) {
				data["sellReward"].Add(SimJsonRewardDataSerializer.Serialize(sellReward_elem));
			}
			return data;
		}
		
	}
	
}

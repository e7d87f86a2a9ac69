/*
 * Holds the breeding data response: a result code, a message, a status, an array of monster
 * entries, the leader ID, a flag, two texts, a bonus rate with its end time, and an icon status.
 * The reader loops over the keys and uses an inner loop for breedData that delegates each element
 * to SimJsonBreedMonsterDataSerializer. The writer rebuilds a SysJsonData dictionary, which
 * Serialize renders as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGetBreedMonsterData
	{
		public int res;		// 結果
		public string msg = String.Empty;		// エラーメッセージ
		public int stat;		// 通信ステータス
		/// <summary>
		/// Defaults to an empty array, which is what remains if the response has no breedData key.
		/// </summary>
		public SimJsonBreedMonsterData[] breedData = new SimJsonBreedMonsterData[0];
		public int mainId;		// リーダーモンスターのキャラID
		public bool isStart;		// 育成中かどうか
		public string exceedText = String.Empty;		// 限界突破テキスト
		public string rewardText = String.Empty;		// 限界突破報酬テキスト
		public int skillBonusRate;		// スキルひらめき確率ボーナス（パーセント）
		/// <summary>
		/// Kept as a long and read below without a cast to int, unlike the other numeric fields.
		/// </summary>
		public long bonusEndDate;		// ボーナスの終了時間
		public int exploreIconStatus;		// 探索アイコンのステータス
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGetBreedMonsterDataSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGetBreedMonsterData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGetBreedMonsterData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGetBreedMonsterData __data = new SimJsonGetBreedMonsterData();
			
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
				
				case "breedData":
					List<SimJsonBreedMonsterData> breedData_list = new List<SimJsonBreedMonsterData>();
					// Consumes tokens up to the array's end. The array start is skipped, and any
					// other token, normally an element's object start, triggers one element read
					// with the reader already past that token. Two elements yield a two-entry
					// list, which is converted to an array once the end is reached.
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
							breedData_list.Add(SimJsonBreedMonsterDataSerializer.DeserializeJsonReader(__reader));
							continue;
						}
					}
					__data.breedData = breedData_list.ToArray();
					break;
				
				case "mainId":
					__data.mainId = (int)__reader.GetToken().GetLong();
					break;
				
				case "exceedText":
					__data.exceedText = __reader.GetToken().GetString();
					break;
				
				case "rewardText":
					__data.rewardText = __reader.GetToken().GetString();
					break;
				
				case "isStart":
					__data.isStart = __reader.GetToken().GetBool();
					break;
				
				case "skillBonusRate":
					__data.skillBonusRate = (int)__reader.GetToken().GetLong();
					break;
				
				case "bonusEndDate":
					// No narrowing happens here, so values beyond the int range, such as
					// 5000000000, are kept whole.
					__data.bonusEndDate = __reader.GetToken().GetLong();
					break;
				
				case "exploreIconStatus":
					__data.exploreIconStatus = (int)__reader.GetToken().GetLong();
					break;
				
				default:
					// Any key not matched above goes to CheckOptionParams together with this class
					// name and the reader.
					SysJsonUtil.CheckOptionParams("SimJsonGetBreedMonsterData", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGetBreedMonsterData __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["res"] = __data.res;
			data["msg"] = __data.msg;
			data["stat"] = __data.stat;
			// Elements are appended one at a time, so an empty breedData never touches the
			// breedData key.
			foreach (SimJsonBreedMonsterData breedData_elem in __data.breedData) {
				data["breedData"].Add(SimJsonBreedMonsterDataSerializer.Serialize(breedData_elem));
			}
			data["mainId"] = __data.mainId;
			data["exceedText"] = __data.exceedText;
			data["rewardText"] = __data.rewardText;
			data["isStart"] = __data.isStart;
			data["skillBonusRate"] = __data.skillBonusRate;
			data["bonusEndDate"] = __data.bonusEndDate;
			data["exploreIconStatus"] = __data.exploreIconStatus;
			return data;
		}
		
	}
	
}

/*
 * Holds a merge result and maps it to and from JSON: a result code, a message, a status, a flag
 * with its own message, and the resulting gear. The reader walks the keys in a loop and hands the
 * gear value to SimJsonGearDataSerializer. The writer stores each field in a SysJsonData
 * dictionary, which Serialize turns into text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGearMerge
	{
		public int res;		// 結果
		public string msg = String.Empty;		// エラーメッセージ
		public int stat;		// 通信ステータス
		public bool isGreate;		// 神ゲット！
		public string message = String.Empty;		// 神ゲットメッセージ
		/// <summary>
		/// Starts as a new SimJsonGearData, so a response without a gear key still leaves a
		/// non-null object here.
		/// </summary>
		public SimJsonGearData gear = new SimJsonGearData();		// 強化した装備
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGearMergeSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGearMerge __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGearMerge DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGearMerge __data = new SimJsonGearMerge();
			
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
				
				case "isGreate":
					__data.isGreate = __reader.GetToken().GetBool();
					break;
				
				case "message":
					__data.message = __reader.GetToken().GetString();
					break;
				
				case "gear":
					// The reader is passed on while it is still positioned at the gear value, so
					// the nested deserializer consumes that whole object before this loop reads
					// the next key.
					__data.gear = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				
				default:
					SysJsonUtil.CheckOptionParams("SimJsonGearMerge", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGearMerge __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["res"] = __data.res;
			data["msg"] = __data.msg;
			data["stat"] = __data.stat;
			data["isGreate"] = __data.isGreate;
			data["message"] = __data.message;
			// The gear goes in as the string returned by SimJsonGearDataSerializer.Serialize, not
			// as a nested SysJsonData.
			data["gear"] = SimJsonGearDataSerializer.Serialize(__data.gear);
			return data;
		}
		
	}
	
}

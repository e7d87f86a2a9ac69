/*
 * Holds a result code, a message text and a status code, and converts them to and from JSON
 * through the DRAROTEC SysJson types. DeserializeJsonReader fills a fresh object key by key from a
 * token stream, while Serialize builds a SysJsonData dictionary through SerializeJsonData and
 * renders it as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGearIsNewOff
	{
		public int res;		// 結果
		public string msg = String.Empty;		// エラーメッセージ
		public int stat;		// 通信ステータス
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGearIsNewOffSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGearIsNewOff __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGearIsNewOff DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGearIsNewOff __data = new SimJsonGearIsNewOff();
			
			// Each pass reads one key token. An object start is skipped, and an object end or EOF
			// stops the loop, so keys absent from the input keep their defaults of 0 and
			// String.Empty.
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
				
				default:
					SysJsonUtil.CheckOptionParams("SimJsonGearIsNewOff", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGearIsNewOff __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["res"] = __data.res;
			data["msg"] = __data.msg;
			data["stat"] = __data.stat;
			return data;
		}
		
	}
	
}

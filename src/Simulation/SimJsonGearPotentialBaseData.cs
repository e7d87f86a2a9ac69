/*
 * Describes one potential entry: an ID, a name, detail text, the affected parameter, an effect
 * amount and an icon ID. It also has a serializer pair for JSON. DeserializeJsonReader sets fields
 * as matching keys arrive and sends any other key to SysJsonUtil.CheckOptionParams.
 * SerializeJsonData writes the six fields back into a SysJsonData dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGearPotentialBaseData
	{
		public int id;		// 装備ID
		public string name = String.Empty;		// 名前
		public string detail = String.Empty;		// 説明文
		public int affectId;		// 影響を受けるパラメータcomEffectPrt
		public int affectValue;		// 効果量
		public int iconId;		// アイコンID
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGearPotentialBaseDataSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGearPotentialBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGearPotentialBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGearPotentialBaseData __data = new SimJsonGearPotentialBaseData();
			
			// Keys may come in any order. An object start is skipped, and the object's end or EOF
			// returns what has been read so far, with missing fields left at 0 or String.Empty.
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
				case "id":
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				
				case "detail":
					__data.detail = __reader.GetToken().GetString();
					break;
				
				case "affectId":
					__data.affectId = (int)__reader.GetToken().GetLong();
					break;
				
				case "affectValue":
					// The value is read as a long and cast to int. In an unchecked context only
					// the low 32 bits survive, so 4294967301 would become 5.
					__data.affectValue = (int)__reader.GetToken().GetLong();
					break;
				
				case "iconId":
					__data.iconId = (int)__reader.GetToken().GetLong();
					break;
				
				default:
					SysJsonUtil.CheckOptionParams("SimJsonGearPotentialBaseData", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGearPotentialBaseData __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["id"] = __data.id;
			data["name"] = __data.name;
			data["detail"] = __data.detail;
			data["affectId"] = __data.affectId;
			data["affectValue"] = __data.affectValue;
			data["iconId"] = __data.iconId;
			return data;
		}
		
	}
	
}

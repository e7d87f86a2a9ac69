/*
 * Holds a gem's ID, owned count and new flag, and reads or writes them as JSON through the SysJson
 * types. Keys are matched in a loop until the object ends, and the writer builds a three-entry
 * dictionary.
 */
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGemData
	{
		public int id;		// ジェムID
		public int num;		// 所持数
		public bool isNew;		// 新規獲得フラグ
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGemDataSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGemData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGemData __data = new SimJsonGemData();
			
			// The loop stops at the object's end or at EOF. A missing isNew stays false and
			// missing numbers stay 0.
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
				
				case "num":
					__data.num = (int)__reader.GetToken().GetLong();
					break;
				
				case "isNew":
					// GetBool is used on this value token, while the numeric fields go through
					// GetLong and a cast to int.
					__data.isNew = __reader.GetToken().GetBool();
					break;
				
				default:
					SysJsonUtil.CheckOptionParams("SimJsonGemData", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGemData __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["id"] = __data.id;
			data["num"] = __data.num;
			data["isNew"] = __data.isNew;
			return data;
		}
		
	}
	
}

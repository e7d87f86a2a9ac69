/*
 * Holds the base description of one gem and converts it to and from JSON: its ID, type, name,
 * rarity, experience, text, monster ID and price. The reader copies the next token after each
 * recognised key into the matching field. The writer puts all eight fields into a SysJsonData
 * dictionary for Serialize to render.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 結果格納用クラス
	public class SimJsonGemBaseData
	{
		public int id;		// ジェムID
		public int type;		// ジェムタイプ
		public string name = String.Empty;		// 名前
		public int rarity;		// 装備レア
		public int exp;		// エリクシール経験値
		public string text = String.Empty;		// 説明文
		public int monsterId;		// フュージョン装備モンスター
		public int price;		// 価格
	}
	
	//----------------------------------------------------------
	// 結果格納用クラスのためのシリアライザ
	public  class SimJsonGemBaseDataSerializer
	{
		private static Dictionary<string, int> ms_fieldIdTable;
		
		// シリアライズ
		public static string Serialize(SimJsonGemBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		// JSONリーダを生成してデシリアライズ
		public static SimJsonGemBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonGemBaseData __data = new SimJsonGemBaseData();
			
			// Each iteration takes a key and, for known keys, exactly one value token after it. A
			// key that appears twice simply overwrites the earlier value.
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
				
				case "type":
					// Read as a long and narrowed to int, as all the integer fields here are.
					// Out-of-range values wrap instead of failing in an unchecked context.
					__data.type = (int)__reader.GetToken().GetLong();
					break;
				
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				
				case "rarity":
					__data.rarity = (int)__reader.GetToken().GetLong();
					break;
				
				case "exp":
					__data.exp = (int)__reader.GetToken().GetLong();
					break;
				
				case "text":
					__data.text = __reader.GetToken().GetString();
					break;
				
				case "monsterId":
					__data.monsterId = (int)__reader.GetToken().GetLong();
					break;
				
				case "price":
					__data.price = (int)__reader.GetToken().GetLong();
					break;
				
				default:
					// Unknown keys are handed over together with this class name and the reader,
					// which is left positioned just after the key.
					SysJsonUtil.CheckOptionParams("SimJsonGemBaseData", tok.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		// SysJsonDataに変換
		public static SysJsonData SerializeJsonData(SimJsonGemBaseData __data)
		{
			SysJsonData data = SysJsonData.CreateDictionary();
			data["id"] = __data.id;
			data["type"] = __data.type;
			data["name"] = __data.name;
			data["rarity"] = __data.rarity;
			data["exp"] = __data.exp;
			data["text"] = __data.text;
			data["monsterId"] = __data.monsterId;
			data["price"] = __data.price;
			return data;
		}
		
	}
	
}

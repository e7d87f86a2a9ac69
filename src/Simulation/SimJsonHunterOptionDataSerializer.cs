/*
 * Converts SimJsonHunterOptionData to and from DRAROTEC JSON with the same token loop as the other
 * record serializers. DeserializeJsonReader fills a new object key by key, SerializeJsonData
 * builds a dictionary node, and Serialize renders it as text. Unlike the hunter serializer, it
 * also carries string fields and a string array whose elements are read straight from the tokens.
 */
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
	//! オプションデータ
	public class SimJsonHunterOptionDataSerializer
	{
		public static string Serialize(SimJsonHunterOptionData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		/// <summary>
		/// Keys missing from the input leave the field initializers in place. For example, input
		/// without gbAddRate yields gbAddRate 100, and input without effectNodes yields an empty
		/// array.
		/// </summary>
		public static SimJsonHunterOptionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonHunterOptionData __self = new SimJsonHunterOptionData();

			while (true)
			{
				var token = __reader.GetToken();

				if (DRAROTEC.SysJsonToken.Type.ObjectBegin == token.type)
				{
					continue;
				}
				else if (DRAROTEC.SysJsonToken.Type.ObjectEnd == token.type)
				{
					break;
				}
				else if (DRAROTEC.SysJsonToken.Type.Eof == token.type)
				{ // 不正な形式なので、強制的に終了します
					break;
				}

				switch (token.GetString())
				{
				case "weaponId":	// 武器ID
					__self.weaponId = (int)__reader.GetToken().GetLong();
					break;
				case "weaponType":	// カスタム武器ウェポンタイプ
					__self.weaponType = (int)__reader.GetToken().GetLong();
					break;
				case "defenceType":	// 防具タイプ
					__self.defenceType = (int)__reader.GetToken().GetLong();
					break;
				case "animPrefix":	// カスタム武器アニメーションプレフィクス
					// String values come from GetString on the single value token, with no
					// narrowing step.
					__self.animPrefix = __reader.GetToken().GetString();
					break;
				case "baseModel":	// カスタム武器ベースモデル
					__self.baseModel = __reader.GetToken().GetString();
					break;
				case "defaultWeapon":	// カスタム武器モデル
					__self.defaultWeapon = __reader.GetToken().GetString();
					break;
				case "revise":	// 攻撃力補正
					__self.revise = (int)__reader.GetToken().GetLong();
					break;
				case "gbAddRate":	// GB上昇間隔
					__self.gbAddRate = (int)__reader.GetToken().GetLong();
					break;
				case "effectNodes":	// 出血を出現させるエフェクトのノード名
					{var tempList = new List<string> ();
					// Each element is a single string token, so the token read as startToken is
					// itself the value. For the token sequence ArrayBegin, "a", "b", ArrayEnd, the
					// loop skips the bracket, adds a and b, and stops, giving a two-element array.
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(startToken.GetString());
					}
					__self.effectNodes = tempList.ToArray();}
					break;
				default:
					// Unrecognised keys go to SysJsonUtil.CheckOptionParams under this type's name
					// instead of being stored.
					SysJsonUtil.CheckOptionParams("SimJsonHunterOptionData", token.GetString(), __reader);
					break;
				}
			}

			return __self;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterOptionData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			// revise is written before gbAddRate; since the reader matches keys by name, that
			// order has no effect on reading back.
			jsonData["weaponId"] = (long)__data.weaponId;
			jsonData["weaponType"] = (long)__data.weaponType;
			jsonData["defenceType"] = (long)__data.defenceType;
			jsonData["animPrefix"] = __data.animPrefix;
			jsonData["baseModel"] = __data.baseModel;
			jsonData["defaultWeapon"] = __data.defaultWeapon;
			jsonData["revise"] = (long)__data.revise;
			jsonData["gbAddRate"] = (long)__data.gbAddRate;
			// effectNodes must be non-null, because foreach over null throws. Each string is
			// appended under the key in array order.
			foreach (var element in __data.effectNodes)
			{
				jsonData["effectNodes"].Add(element);
			}

			return jsonData;
		}
	}
}

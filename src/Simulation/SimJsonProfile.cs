/*
 * Holds a profile reply and converts it to and from SysJson form. The reply carries a result code,
 * message, status, user name, current and earned degrees, level and hunter counters, comment
 * strings, and guild data. DeserializeJsonReader walks key and value tokens into a new
 * SimJsonProfile and passes the degree object and each degrees element to
 * SimJsonDegreeDataSerializer on the same reader. SerializeJsonData writes every field into a
 * dictionary, which Serialize renders. SimSeqHttpRequestProfile parses its reply with this
 * deserializer and reads res, msg and stat from the result.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// Every string field starts empty, degree starts as a new SimJsonDegreeData, and degrees
	/// starts as a zero-length array. As a result, fields the JSON omits are never null, and
	/// SerializeJsonData can iterate degrees directly.
	/// </summary>
	public class SimJsonProfile {
		/**
		 *	エラーコード
		 */
		public int res;
		/**
		 *	エラーメッセージ
		 */
		public string msg = string.Empty;
		/**
		 *	0:エラーなし, 1:警告, 2:アプリアップデート推奨, 3:アプリアップデート必須, 4:メンテナンス
		 */
		public int stat;
		/**
		 *	ユーザ名
		 */
		public string userName = string.Empty;
		/**
		 *	現在の称号
		 */
		public SimJsonDegreeData degree = new SimJsonDegreeData();
		/**
		 *	獲得済称号一覧
		 */
		public SimJsonDegreeData[] degrees = new SimJsonDegreeData[0];
		/**
		 *	ハンターレベル
		 */
		public int level;
		/**
		 *	現在取得済ハンター経験値
		 */
		public int exp;
		/**
		 *	ランク更新に必要な経験値
		 */
		public int expNext;
		/**
		 *	ハンターランクID
		 */
		public int hunterRankId;
		/**
		 *	現在取得済ハンターポイント
		 */
		public int hunterPoint;
		/**
		 *	ハンターランク更新に必要なハンターポイント
		 */
		public int hunterPointNext;
		/**
		 *	一言コメント
		 */
		public string comment = string.Empty;
		/**
		 *	一言コメント（ヘルパー用）
		 */
		public string commentHelper = string.Empty;
		/**
		 *	一言コメント（預かり所用）
		 */
		public string commentFriend = string.Empty;
		/**
		 *	一言コメント（リバイブ用）
		 */
		public string commentGuild = string.Empty;
		/**
		 *	戦闘ステートメント
		 */
		public string battleComment = string.Empty;
		/**
		 *	戦闘ステートメント（ピンチ）
		 */
		public string battleCommentPinch = string.Empty;
		/**
		 *	戦闘ステートメント（ギアブースト）
		 */
		public string battleCommentGearBurst = string.Empty;
		/**
		 *	戦闘ステートメント（死亡）
		 */
		public string battleCommentDeath = string.Empty;
		/**
		 *	所属G名
		 */
		public string guildName = string.Empty;
		/**
		 *	所属Gレベル
		 */
		public int guildLevel;

		public SimJsonProfile() {
		}
	}
	#region Serializer
	public class SimJsonProfileSerializer {
		//========================================================
		//Serialize
		//========================================================
		/**
		 *	JSONにシリアライズする
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static string Serialize(SimJsonProfile __data) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		//========================================================
		//DeserializeJsonReader
		//========================================================
		/**
		 *	JSONをデシリアライズする
		 *	
		 *	@param __reader jsonのパース済の状態
		 */
		public static SimJsonProfile DeserializeJsonReader(SysJsonReader __reader) {
			var dat = new SimJsonProfile();
			// Keys are matched in whatever order they arrive, so the order of the cases below and
			// the serialization order have no effect on reading. A key that appears twice
			// overwrites its earlier value.
			while(true) {
				var token = __reader.GetToken();
				if(token.type==SysJsonToken.Type.ObjectBegin) continue;
				if(token.type==SysJsonToken.Type.ObjectEnd) break;
				if(token.type==SysJsonToken.Type.End_) break;
				switch(token.GetString()) {
				case "res":
					dat.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					dat.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					dat.stat = (int)__reader.GetToken().GetLong();
					break;
				case "userName":
					dat.userName = __reader.GetToken().GetString();
					break;
				case "degree":
					// degree holds an object, so the nested deserializer is called directly on the
					// reader and skips that object's opening token itself.
					dat.degree = SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "degrees":
					var __s16cb = new List<SimJsonDegreeData>();
					// degrees is read like the other arrays: delimiters are skipped or end the
					// loop, and each other token starts a degree element that is read from the
					// tokens after it. If the key is absent, the zero-length default stays.
					while(true) {
						var __tkn16cb = __reader.GetToken();
						if(__tkn16cb.type==SysJsonToken.Type.ArrayBegin) continue;
						if(__tkn16cb.type==SysJsonToken.Type.ArrayEnd) break;
						if(__tkn16cb.type==SysJsonToken.Type.End_) break;
						__s16cb.Add(SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader));
					}
					dat.degrees = __s16cb.ToArray();
					break;
				case "comment":
					dat.comment = __reader.GetToken().GetString();
					break;
				case "commentHelper":
					dat.commentHelper = __reader.GetToken().GetString();
					break;
				case "commentFriend":
					dat.commentFriend = __reader.GetToken().GetString();
					break;
				case "commentGuild":
					dat.commentGuild = __reader.GetToken().GetString();
					break;
				case "battleComment":
					dat.battleComment = __reader.GetToken().GetString();
					break;
				case "battleCommentPinch":
					dat.battleCommentPinch = __reader.GetToken().GetString();
					break;
				case "battleCommentGearBurst":
					dat.battleCommentGearBurst = __reader.GetToken().GetString();
					break;
				case "battleCommentDeath":
					dat.battleCommentDeath = __reader.GetToken().GetString();
					break;
				case "level":
					// level, exp, expNext, hunterRankId, hunterPoint, hunterPointNext and
					// guildLevel are all narrowed from GetLong by an unchecked cast, which keeps
					// the low 32 bits of larger values.
					dat.level = (int)__reader.GetToken().GetLong();
					break;
				case "exp":
					dat.exp = (int)__reader.GetToken().GetLong();
					break;
				case "expNext":
					dat.expNext = (int)__reader.GetToken().GetLong();
					break;
				case "hunterRankId":
					dat.hunterRankId = (int)__reader.GetToken().GetLong();
					break;
				case "hunterPoint":
					dat.hunterPoint = (int)__reader.GetToken().GetLong();
					break;
				case "hunterPointNext":
					dat.hunterPointNext = (int)__reader.GetToken().GetLong();
					break;
				case "guildName":
					dat.guildName = __reader.GetToken().GetString();
					break;
				case "guildLevel":
					dat.guildLevel = (int)__reader.GetToken().GetLong();
					break;
				default:
					// An unknown key is passed to SysJsonUtil.CheckOptionParams together with the
					// type name and the reader. The loop then reads the next token as a key.
					SysJsonUtil.CheckOptionParams("SimJsonProfile",token.GetString(),__reader);
					break;
				}
			}
			return dat;
		}
		//========================================================
		//SerializeJsonData
		//========================================================
		/**
		 *	SimJsonProfileのシリアライズ用
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static SysJsonData SerializeJsonData(SimJsonProfile __data) {
			var __serializeedData__ = SysJsonData.CreateDictionary();
			__serializeedData__["res"] = (SysJsonData)((long)__data.res);
			__serializeedData__["msg"] = (SysJsonData)(__data.msg);
			__serializeedData__["stat"] = (SysJsonData)((long)__data.stat);
			__serializeedData__["userName"] = (SysJsonData)(__data.userName);
			// degree, and each degrees element below it, is first rendered to text by
			// SimJsonDegreeDataSerializer.Serialize, and the resulting string is converted to
			// SysJsonData.
			__serializeedData__["degree"] = (SysJsonData)SimJsonDegreeDataSerializer.Serialize(__data.degree);
			// Entries are appended under the degrees key in array order, and a zero-length array
			// adds none.
			foreach(var __value16cb in __data.degrees) {
				__serializeedData__["degrees"].Add((SysJsonData)SimJsonDegreeDataSerializer.Serialize(__value16cb));
			}
			__serializeedData__["comment"] = (SysJsonData)(__data.comment);
			__serializeedData__["commentHelper"] = (SysJsonData)(__data.commentHelper);
			__serializeedData__["commentFriend"] = (SysJsonData)(__data.commentFriend);
			__serializeedData__["commentGuild"] = (SysJsonData)(__data.commentGuild);
			__serializeedData__["battleComment"] = (SysJsonData)(__data.battleComment);
			__serializeedData__["battleCommentPinch"] = (SysJsonData)(__data.battleCommentPinch);
			__serializeedData__["battleCommentGearBurst"] = (SysJsonData)(__data.battleCommentGearBurst);
			__serializeedData__["battleCommentDeath"] = (SysJsonData)(__data.battleCommentDeath);
			__serializeedData__["level"] = (SysJsonData)((long)__data.level);
			__serializeedData__["exp"] = (SysJsonData)((long)__data.exp);
			__serializeedData__["expNext"] = (SysJsonData)((long)__data.expNext);
			__serializeedData__["hunterRankId"] = (SysJsonData)((long)__data.hunterRankId);
			__serializeedData__["hunterPoint"] = (SysJsonData)((long)__data.hunterPoint);
			__serializeedData__["hunterPointNext"] = (SysJsonData)((long)__data.hunterPointNext);
			__serializeedData__["guildName"] = (SysJsonData)(__data.guildName);
			__serializeedData__["guildLevel"] = (SysJsonData)((long)__data.guildLevel);
			return __serializeedData__;
		}
	}
	#endregion
}

/*
 * Holds the reply to the battle-record history request and converts it to and from JSON.
 * DeserializeJsonReader reads the reader's tokens key by key into a fresh SimJsonPvPRecord. It
 * hands each element of the attack and defense arrays to that element type's serializer, which
 * reads up to the element's closing brace. SerializeJsonData goes the other way and builds a
 * dictionary node, which Serialize turns into text. Keys missing from the input keep their field
 * initializers, so a partial reply still gives zeros, empty strings and zero-length arrays.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
     * json構造体SimJsonPvPRecordのクラス定義
	 * json構造体レスポンス(戦績の履歴を取得)
     */
    public class SimJsonPvPRecord {
        // 結果コード
        public int res = 0;

        //エラーメッセージ
        public string msg = string.Empty;

        // フロージャッジ
        public int stat = 0;

        // 攻撃記録
        public SimJsonPvPAttackRecordData[] attackRecord = new SimJsonPvPAttackRecordData[0] ;

        // 攻撃回数
        public int attackNum = 0;

        // 攻撃勝利数
        public int attackWin = 0;

        // 防衛記録
        public SimJsonPvPDefenseRecordData[] defenseRecord = new SimJsonPvPDefenseRecordData[0] ;

        // 防衛回数
        public int defenseNum = 0;

        // 防衛勝利数
        public int defenseWin = 0;

        // 防衛スキップ数
        public int defenseSkip = 0;

        // 攻撃勝率
        public string defAvg = string.Empty;

        // 戦績加算数用文字列
        public string skipAdd = string.Empty;

        // 加算数あり・戦績バー表示版
        public string deckRate = string.Empty;

        // 戦績表示可能フラグ
        public int show = 0;

    }


    /**
     * json構造体SimJsonPvPRecordのシリアライザ
     */
    public class SimJsonPvPRecordSerializer {
        public SimJsonPvPRecordSerializer() {
        }

        public static string Serialize(SimJsonPvPRecord __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPRecord DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPRecord d__ = new SimJsonPvPRecord();
            // Each pass reads one key, and each case reads exactly one value token or a whole
            // nested array before the next pass. The leading ObjectBegin is skipped, so the method
            // also works when the caller has already used up that token, as the array loops do for
            // each element. ObjectEnd or INVALID stops the loop and returns what has been filled
            // so far.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    // The value is read as a long and narrowed to int. In an unchecked context
                    // only the low 32 bits survive, so 4294967297 would arrive as 1. The other int
                    // fields are read the same way.
                    case "res":		d__.res = (int) __reader.GetToken().GetLong(); break;
                    case "msg":		d__.msg = __reader.GetToken().GetString(); break;
                    case "stat":		d__.stat = (int) __reader.GetToken().GetLong(); break;
                    // Elements go into a local array that is assigned only after the loop, so this
                    // key replaces earlier data rather than adding to it. For [{..},{..}],
                    // ArrayBegin is skipped, and each ObjectBegin adds one slot that the element
                    // serializer fills up to that element's ObjectEnd. ArrayEnd then leaves Length
                    // 2. An empty [] gives a zero-length array, and INVALID keeps the elements
                    // read so far.
                    case "attackRecord":		SimJsonPvPAttackRecordData[] attackRecords = new SimJsonPvPAttackRecordData[0];
                        for(;;) {
                            var elementToken = __reader.GetToken();
                            if(elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                            if(elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                            if(elementToken.type == SysJsonToken.Type.INVALID) break;
                            Array.Resize(ref attackRecords, attackRecords.Length + 1);
                            attackRecords[attackRecords.Length - 1] = SimJsonPvPAttackRecordDataSerializer.DeserializeJsonReader(__reader);
                        }
                        d__.attackRecord = attackRecords;
                        break;
                    case "attackNum":		d__.attackNum = (int) __reader.GetToken().GetLong(); break;
                    case "attackWin":		d__.attackWin = (int) __reader.GetToken().GetLong(); break;
                    // Uses the same element loop as attackRecord, with the defense element types.
                    case "defenseRecord":		SimJsonPvPDefenseRecordData[] defenseRecords = new SimJsonPvPDefenseRecordData[0];
                        for(;;) {
                            var elementToken = __reader.GetToken();
                            if(elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                            if(elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                            if(elementToken.type == SysJsonToken.Type.INVALID) break;
                            Array.Resize(ref defenseRecords, defenseRecords.Length + 1);
                            defenseRecords[defenseRecords.Length - 1] = SimJsonPvPDefenseRecordDataSerializer.DeserializeJsonReader(__reader);
                        }
                        d__.defenseRecord = defenseRecords;
                        break;
                    case "defenseNum":		d__.defenseNum = (int) __reader.GetToken().GetLong(); break;
                    case "defenseWin":		d__.defenseWin = (int) __reader.GetToken().GetLong(); break;
                    case "defenseSkip":		d__.defenseSkip = (int) __reader.GetToken().GetLong(); break;
                    case "defAvg":		d__.defAvg = __reader.GetToken().GetString(); break;
                    case "skipAdd":		d__.skipAdd = __reader.GetToken().GetString(); break;
                    case "deckRate":		d__.deckRate = __reader.GetToken().GetString(); break;
                    case "show":		d__.show = (int) __reader.GetToken().GetLong(); break;
                    // Any key not matched above goes to SysJsonUtil.CheckOptionParams with the
                    // type name and the reader, which sits just past the key token.
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPRecord", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        /// <summary>
        /// Uses the same key names as the deserializer's switch. int fields are widened to long to
        /// match the GetLong reads there.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonPvPRecord __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["res"] = (SysJsonData) (long) __data.res;
            jd__["msg"] = (SysJsonData) __data.msg;
            jd__["stat"] = (SysJsonData) (long) __data.stat;
            // The attackRecord key is indexed only inside the loop body, so an empty array never
            // touches it here. The same holds for defenseRecord below.
            foreach (SimJsonPvPAttackRecordData recordData in __data.attackRecord) {
                jd__["attackRecord"].Add((SysJsonData) SimJsonPvPAttackRecordDataSerializer.Serialize(recordData));
            }
            jd__["attackNum"] = (SysJsonData) (long) __data.attackNum;
            jd__["attackWin"] = (SysJsonData) (long) __data.attackWin;
            foreach (SimJsonPvPDefenseRecordData recordData in __data.defenseRecord) {
                jd__["defenseRecord"].Add((SysJsonData) SimJsonPvPDefenseRecordDataSerializer.Serialize(recordData));
            }
            jd__["defenseNum"] = (SysJsonData) (long) __data.defenseNum;
            jd__["defenseWin"] = (SysJsonData) (long) __data.defenseWin;
            jd__["defenseSkip"] = (SysJsonData) (long) __data.defenseSkip;
            jd__["defAvg"] = (SysJsonData) __data.defAvg;
            jd__["skipAdd"] = (SysJsonData) __data.skipAdd;
            jd__["deckRate"] = (SysJsonData) __data.deckRate;
            jd__["show"] = (SysJsonData) (long) __data.show;
            return jd__;
        }

    }

}

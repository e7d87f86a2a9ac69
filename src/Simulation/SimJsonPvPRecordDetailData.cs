/*
 * Holds one battle record's summary and converts it to and from JSON: title, result, both sides'
 * rank and rate, and a time value. SimJsonPvPRecordDetailSerializer reads it from the detail key
 * by calling DeserializeJsonReader with the reader on this object's opening brace.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
     * json構造体SimJsonPvPRecordDetailDataのクラス定義
	 * 
     */
    public class SimJsonPvPRecordDetailData {
        // タイトル
        public string title = string.Empty;

        // 結果
        public string result = string.Empty;

        // 自分の順位
        public int myRank = 0;

        // 自分の勝率
        public string myRate = string.Empty;

        // 相手の名前
        public string rivalName = string.Empty;

        // 相手の順位
        public int rivalRank = 0;

        // 相手の勝率
        public string rivalRate = string.Empty;

        // 戦闘日時
        public long time = 0;

    }


    /**
     * json構造体SimJsonPvPRecordDetailDataのシリアライザ
     */
    public class SimJsonPvPRecordDetailDataSerializer {
        public SimJsonPvPRecordDetailDataSerializer() {
        }

        public static string Serialize(SimJsonPvPRecordDetailData __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPRecordDetailData DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPRecordDetailData d__ = new SimJsonPvPRecordDetailData();
            // Stops at this object's ObjectEnd, so a caller reading a nested detail object resumes
            // at the next key of the enclosing object. Keys that are not present keep their
            // defaults.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    case "title":		d__.title = __reader.GetToken().GetString(); break;
                    case "result":		d__.result = __reader.GetToken().GetString(); break;
                    // Rank values are read as long and narrowed to int.
                    case "myRank":		d__.myRank = (int) __reader.GetToken().GetLong(); break;
                    case "myRate":		d__.myRate = __reader.GetToken().GetString(); break;
                    case "rivalName":		d__.rivalName = __reader.GetToken().GetString(); break;
                    case "rivalRank":		d__.rivalRank = (int) __reader.GetToken().GetLong(); break;
                    case "rivalRate":		d__.rivalRate = __reader.GetToken().GetString(); break;
                    // time keeps the full long value and is stored as it arrives, with no
                    // conversion to a date type.
                    case "time":		d__.time = __reader.GetToken().GetLong(); break;
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPRecordDetailData", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        /// <summary>
        /// Ranks are widened to long before conversion to match the GetLong reads, while time is
        /// already a long.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonPvPRecordDetailData __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["title"] = (SysJsonData) __data.title;
            jd__["result"] = (SysJsonData) __data.result;
            jd__["myRank"] = (SysJsonData) (long) __data.myRank;
            jd__["myRate"] = (SysJsonData) __data.myRate;
            jd__["rivalName"] = (SysJsonData) __data.rivalName;
            jd__["rivalRank"] = (SysJsonData) (long) __data.rivalRank;
            jd__["rivalRate"] = (SysJsonData) __data.rivalRate;
            jd__["time"] = (SysJsonData) __data.time;
            return jd__;
        }

    }

}

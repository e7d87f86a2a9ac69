/*
 * Holds one wave entry of a battle record (position, monster, clear time, damage and a clear flag)
 * and converts it to and from JSON. The detail reply's deserializer calls DeserializeJsonReader
 * once per array element, after it has already read that element's ObjectBegin. This method then
 * reads keys until the element's ObjectEnd.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
     * json構造体SimJsonPvPRecordWaveDataのクラス定義
	 * 
     */
    public class SimJsonPvPRecordWaveData {
        // 位置
        public int position = 0;

        // モンスターID
        public int monsterId = 0;

        // モンスターレベル
        public int monsterLevel = 0;

        // クリア時間
        public int clearTime = 0;

        // ダメージ量
        public long damage = 0;

        // クリア判定
        public bool isClear = false;

    }


    /**
     * json構造体SimJsonPvPRecordWaveDataのシリアライザ
     */
    public class SimJsonPvPRecordWaveDataSerializer {
        public SimJsonPvPRecordWaveDataSerializer() {
        }

        public static string Serialize(SimJsonPvPRecordWaveData __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPRecordWaveData DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPRecordWaveData d__ = new SimJsonPvPRecordWaveData();
            // The ObjectBegin check lets the method start either before or after the opening
            // brace. ObjectEnd or INVALID ends the element.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    case "position":		d__.position = (int) __reader.GetToken().GetLong(); break;
                    case "monsterId":		d__.monsterId = (int) __reader.GetToken().GetLong(); break;
                    case "monsterLevel":		d__.monsterLevel = (int) __reader.GetToken().GetLong(); break;
                    case "clearTime":		d__.clearTime = (int) __reader.GetToken().GetLong(); break;
                    // damage is read as a long without narrowing, unlike the int fields above it.
                    case "damage":		d__.damage = __reader.GetToken().GetLong(); break;
                    case "isClear":		d__.isClear = __reader.GetToken().GetBool(); break;
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPRecordWaveData", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        public static SysJsonData SerializeJsonData(SimJsonPvPRecordWaveData __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["position"] = (SysJsonData) (long) __data.position;
            jd__["monsterId"] = (SysJsonData) (long) __data.monsterId;
            jd__["monsterLevel"] = (SysJsonData) (long) __data.monsterLevel;
            jd__["clearTime"] = (SysJsonData) (long) __data.clearTime;
            // damage and isClear convert directly, while the int fields are widened to long first.
            jd__["damage"] = (SysJsonData) __data.damage;
            jd__["isClear"] = (SysJsonData) __data.isClear;
            return jd__;
        }

    }

}

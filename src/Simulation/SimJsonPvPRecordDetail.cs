/*
 * Holds the reply to the battle-record detail request, which is a list of per-wave entries plus
 * one detail object, and converts it to and from JSON. DeserializeJsonReader reads keys until the
 * closing brace and hands wave elements and the detail object to their own serializers.
 * SerializeJsonData builds a dictionary node, which Serialize turns into text.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
     * json構造体SimJsonPvPRecordDetailのクラス定義
	 * json構造体レスポンス(戦闘記録の詳細を取得)
     */
    public class SimJsonPvPRecordDetail {
        // 結果コード
        public int res = 0;

        //エラーメッセージ
        public string msg = string.Empty;

        // フロージャッジ
        public int stat = 0;

        // ウェイブ毎の記録
        public SimJsonPvPRecordWaveData[] wave = new SimJsonPvPRecordWaveData[0] ;

        // 記録の詳細
        public SimJsonPvPRecordDetailData detail = new SimJsonPvPRecordDetailData() ;

    }


    /**
     * json構造体SimJsonPvPRecordDetailのシリアライザ
     */
    public class SimJsonPvPRecordDetailSerializer {
        public SimJsonPvPRecordDetailSerializer() {
        }

        public static string Serialize(SimJsonPvPRecordDetail __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPRecordDetail DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPRecordDetail d__ = new SimJsonPvPRecordDetail();
            // Follows the same key loop as the other reply types. ObjectBegin is skipped,
            // ObjectEnd or INVALID returns the object as filled so far, and fields never named
            // keep their defaults.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    case "res":		d__.res = (int) __reader.GetToken().GetLong(); break;
                    case "msg":		d__.msg = __reader.GetToken().GetString(); break;
                    case "stat":		d__.stat = (int) __reader.GetToken().GetLong(); break;
                    // Grows a local array by one slot per element and assigns it after ArrayEnd. A
                    // wave list of three objects gives Length 3, and [] gives a zero-length array.
                    case "wave":		SimJsonPvPRecordWaveData[] waves = new SimJsonPvPRecordWaveData[0];
                        for(;;) {
                            var elementToken = __reader.GetToken();
                            if(elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                            if(elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                            if(elementToken.type == SysJsonToken.Type.INVALID) break;
                            Array.Resize(ref waves, waves.Length + 1);
                            waves[waves.Length - 1] = SimJsonPvPRecordWaveDataSerializer.DeserializeJsonReader(__reader);
                        }
                        d__.wave = waves;
                        break;
                    // The nested serializer is called right after the key. It first meets the
                    // detail object's ObjectBegin and skips it, then stops at that object's
                    // ObjectEnd, which leaves the reader at this object's next key.
                    case "detail":		d__.detail = SimJsonPvPRecordDetailDataSerializer.DeserializeJsonReader(__reader); break;
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPRecordDetail", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        public static SysJsonData SerializeJsonData(SimJsonPvPRecordDetail __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["res"] = (SysJsonData) (long) __data.res;
            jd__["msg"] = (SysJsonData) __data.msg;
            jd__["stat"] = (SysJsonData) (long) __data.stat;
            // For an empty wave array the loop body never runs, so the wave key is not indexed.
            foreach (SimJsonPvPRecordWaveData waveData in __data.wave) {
                jd__["wave"].Add((SysJsonData) SimJsonPvPRecordWaveDataSerializer.Serialize(waveData));
            }
            jd__["detail"] = (SysJsonData) SimJsonPvPRecordDetailDataSerializer.Serialize(__data.detail);
            return jd__;
        }

    }

}

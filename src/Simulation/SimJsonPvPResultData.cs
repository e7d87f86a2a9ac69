/*
 * Holds a PvP result record and converts it to and from JSON. The record covers ranks, badges and
 * rankings with their best values and new-record flags, start and end time values, two reward
 * lists and a rival result. DeserializeJsonReader reads keys until the closing brace. It sends
 * each reward element to SimJsonMultiRewardDataSerializer and the rivalResult object to
 * SimJsonPvPRivalResultDataSerializer. SerializeJsonData builds the matching dictionary node,
 * which Serialize turns into text. Keys the input omits keep their initializers, including
 * zero-length reward arrays and a fresh rival object.
 */
using DRAROTEC;
using System;

namespace Simulation {
    /**
     * json構造体SimJsonPvPResultDataのクラス定義
	 * 
     */
    public class SimJsonPvPResultData {
        // 最高称号ランク
        public int hunteRank = 0;

        // 戦果
        public int badge = 0;

        // クリア判定
        public bool isClear = false;

        // 順位
        public int ranking = 0;

        // 開催開始日時
        public long startTime = 0;

        // 開催終了日時
        public long endTime = 0;

        // 最高ランク
        public int maxRank = 0;

        // 新機ランク記録判定
        public bool isNewMaxRank = false;

        // 最高戦果
        public int maxBadge = 0;

        // 新機戦果記録判定
        public bool isNewMaxBadge = false;

        // 最高順位
        public int maxRanking = 0;

        // 新機順位記録判定
        public bool isNewMaxRanking = false;

        // 最高通常戦果
        public int maxCutBadge = 0;

        // 新機通常戦果記録判定
        public bool isNewMaxCutBadge = false;

        // 獲得報酬一覧
        public SimJsonMultiRewardData[] reward = new SimJsonMultiRewardData[0] ;

        // 累計報酬一覧
        public SimJsonMultiRewardData[] allReward = new SimJsonMultiRewardData[0] ;

        // 通常扱いの戦果
        public int cutBadge = 0;

        // 相手情報
        public SimJsonPvPRivalResultData rivalResult = new SimJsonPvPRivalResultData();

    }


    /**
     * json構造体SimJsonPvPResultDataのシリアライザ
     */
    public class SimJsonPvPResultDataSerializer {
        public SimJsonPvPResultDataSerializer() {
        }

        public static string Serialize(SimJsonPvPResultData __data) {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /**
		 * jsonReaderからのデシリアライズ
		 */
        public static SimJsonPvPResultData DeserializeJsonReader(SysJsonReader __reader) {
            SimJsonPvPResultData d__ = new SimJsonPvPResultData();
            // Follows the same key loop as the other record types. ObjectEnd or INVALID returns
            // the object as filled so far.
            for (;;) {
                var token = __reader.GetToken();
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.INVALID) break;
                switch (token.GetString()) {
                    // Each int field is read as a long and narrowed. With unchecked conversion,
                    // 2147483648 would become -2147483648.
                    case "hunteRank":		d__.hunteRank = (int) __reader.GetToken().GetLong(); break;
                    case "badge":		d__.badge = (int) __reader.GetToken().GetLong(); break;
                    case "isClear":		d__.isClear = __reader.GetToken().GetBool(); break;
                    case "ranking":		d__.ranking = (int) __reader.GetToken().GetLong(); break;
                    // startTime and endTime keep the full long value.
                    case "startTime":		d__.startTime = __reader.GetToken().GetLong(); break;
                    case "endTime":		d__.endTime = __reader.GetToken().GetLong(); break;
                    case "maxRank":		d__.maxRank = (int) __reader.GetToken().GetLong(); break;
                    case "isNewMaxRank":		d__.isNewMaxRank = __reader.GetToken().GetBool(); break;
                    case "maxBadge":		d__.maxBadge = (int) __reader.GetToken().GetLong(); break;
                    case "isNewMaxBadge":		d__.isNewMaxBadge = __reader.GetToken().GetBool(); break;
                    case "maxRanking":		d__.maxRanking = (int) __reader.GetToken().GetLong(); break;
                    case "isNewMaxRanking":		d__.isNewMaxRanking = __reader.GetToken().GetBool(); break;
                    case "maxCutBadge":		d__.maxCutBadge = (int) __reader.GetToken().GetLong(); break;
                    case "isNewMaxCutBadge":		d__.isNewMaxCutBadge = __reader.GetToken().GetBool(); break;
                    // reward and allReward use the same element loop. ArrayBegin is skipped, and
                    // each element's ObjectBegin adds one slot that the reward serializer fills up
                    // to that element's ObjectEnd. ArrayEnd stops the loop. Two rewards give
                    // Length 2, [] gives Length 0, and INVALID keeps the elements already read.
                    case "reward":		SimJsonMultiRewardData[] rewards = new SimJsonMultiRewardData[0];
                        for(;;) {
                            var elementToken = __reader.GetToken();
                            if(elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                            if(elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                            if(elementToken.type == SysJsonToken.Type.INVALID) break;
                            Array.Resize(ref rewards, rewards.Length + 1);
                            rewards[rewards.Length - 1] = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
                        }
                        // Assigned after the loop, so a repeated reward key replaces the earlier
                        // list.
                        d__.reward = rewards;
                        break;
                    // allReward is read into its own array, separate from reward, so a reply may
                    // carry different counts in the two lists.
                    case "allReward":		SimJsonMultiRewardData[] allRewards = new SimJsonMultiRewardData[0];
                        for(;;) {
                            var elementToken = __reader.GetToken();
                            if(elementToken.type == SysJsonToken.Type.ArrayBegin) continue;
                            if(elementToken.type == SysJsonToken.Type.ArrayEnd) break;
                            if(elementToken.type == SysJsonToken.Type.INVALID) break;
                            Array.Resize(ref allRewards, allRewards.Length + 1);
                            allRewards[allRewards.Length - 1] = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
                        }
                        d__.allReward = allRewards;
                        break;
                    case "cutBadge":		d__.cutBadge = (int) __reader.GetToken().GetLong(); break;
                    // The rival serializer starts with the reader on the rival object's
                    // ObjectBegin, which it skips. It returns at that object's ObjectEnd, so the
                    // loop resumes at this object's next key.
                    case "rivalResult":		d__.rivalResult = SimJsonPvPRivalResultDataSerializer.DeserializeJsonReader(__reader); break;
                    default:				SysJsonUtil.CheckOptionParams("SimJsonPvPResultData", token.GetString(), __reader); break;
                }
            }
            return d__;
        }

        /// <summary>
        /// Writes keys in field order, using the names the deserializer matches. int fields are
        /// widened to long, while bool and long fields convert directly.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonPvPResultData __data) {
            SysJsonData jd__ = SysJsonData.CreateDictionary();
            jd__["hunteRank"] = (SysJsonData) (long) __data.hunteRank;
            jd__["badge"] = (SysJsonData) (long) __data.badge;
            jd__["isClear"] = (SysJsonData) __data.isClear;
            jd__["ranking"] = (SysJsonData) (long) __data.ranking;
            jd__["startTime"] = (SysJsonData) __data.startTime;
            jd__["endTime"] = (SysJsonData) __data.endTime;
            jd__["maxRank"] = (SysJsonData) (long) __data.maxRank;
            jd__["isNewMaxRank"] = (SysJsonData) __data.isNewMaxRank;
            jd__["maxBadge"] = (SysJsonData) (long) __data.maxBadge;
            jd__["isNewMaxBadge"] = (SysJsonData) __data.isNewMaxBadge;
            jd__["maxRanking"] = (SysJsonData) (long) __data.maxRanking;
            jd__["isNewMaxRanking"] = (SysJsonData) __data.isNewMaxRanking;
            jd__["maxCutBadge"] = (SysJsonData) (long) __data.maxCutBadge;
            jd__["isNewMaxCutBadge"] = (SysJsonData) __data.isNewMaxCutBadge;
            // The reward and allReward keys are indexed only inside their loop bodies, so an empty
            // list leaves its key untouched here.
            foreach (SimJsonMultiRewardData rewardData in __data.reward) {
                jd__["reward"].Add((SysJsonData) SimJsonMultiRewardDataSerializer.Serialize(rewardData));
            }
            foreach (SimJsonMultiRewardData rewardData in __data.allReward) {
                jd__["allReward"].Add((SysJsonData) SimJsonMultiRewardDataSerializer.Serialize(rewardData));
            }
            jd__["cutBadge"] = (SysJsonData) (long) __data.cutBadge;
            // Written on every call, unlike the two reward lists.
            jd__["rivalResult"] = (SysJsonData) SimJsonPvPRivalResultDataSerializer.Serialize(__data.rivalResult);
            return jd__;
        }

    }

}

/*
 * Computes moncore effect values from a level curve, and caps levels at 30 when the equipped
 * gear's base monsterId is one of two listed ids. CalcEffectValueLvLimit first caps the level
 * through GetDegradeRelicsLv and then evaluates the curve. TotalMoncoreLevel sums the four moncore
 * slot arrays of a hunter and applies the same cap if any of the four gear pieces qualifies.
 * EquipMoncoreSetCheck decides whether all four slots hold moncores from one monster.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimMoncoreUtil
    {
        //! モンコアパラメータ計算
        public static float CalcEffectValue(int lv, int minVal, int maxVal, int maxLv, float multipl)
        {
            int startLv = 4;
            // Level 4 is the curve's zero point: rate = ((lv - 4) / (maxLv - 4)) ^ (multipl /
            // 100). With lv 10, maxLv 16 and multipl 100 the rate is 0.5, so min 10 and max 30
            // give 20; multipl 200 gives 0.25 and 15. Level 4 returns minVal, a level below 4 with
            // a non-integer exponent yields NaN, and maxLv 4 divides by zero.
            float rateByLv = UnityEngine.Mathf.Pow((float)(lv - startLv) / (float)(maxLv - startLv), multipl / 100);
            float param = minVal + (maxVal - minVal) * rateByLv;
            SysDebug.Log("モンコアパラメータ計算 Lv:{0} rate:{1}", lv, param);
            return param;
        }

        //! モンコアパラメータ計算（劣化遺物制限あり）
        public static float CalcEffectValueLvLimit(int lv, int minVal, int maxVal, int maxLv, float multipl, SimJsonGearData gearData)
        {
            // The cap is applied before the curve, so a capped level also caps the effect value.
            lv = GetDegradeRelicsLv(gearData, lv);
            return CalcEffectValue(lv, minVal, maxVal, maxLv, multipl);
        }

        //! 装備しているモンコアが劣化遺物の合計スキルレベルを運命レベル以下にする
        public static int GetDegradeRelicsLv(SimJsonGearData gearData, int lv)
        {
            if (gearData == null)
            {
                return lv;
            }

            // 2018/10/05 劣化遺物の合計レベル30に上限現象
            if (lv > 30 && EquipDegradeRelicsCheck(gearData))
            {
                // The cap applies only above 30 and only for qualifying gear, so 35 becomes 30
                // while 25 stays 25; null gear returns lv unchanged.
                lv = 30;
            }

            return lv;
        }

        //! モンコアの合計レベル取得
        public static int TotalMoncoreLevel(SimJsonHunterData hunterData)
        {
            // Sums every entry of all four slot arrays, so each array must be non-null here.
            int totalLevel = 0;

            for (int j = 0; j < hunterData.moncoreWeapon.Length; j++)
            {
                totalLevel += hunterData.moncoreWeapon[j].moncoreLevel;
            }

            for (int j = 0; j < hunterData.moncoreHelmet.Length; j++)
            {
                totalLevel += hunterData.moncoreHelmet[j].moncoreLevel;
            }

            for (int j = 0; j < hunterData.moncoreArmor.Length; j++)
            {
                totalLevel += hunterData.moncoreArmor[j].moncoreLevel;
            }

            for (int j = 0; j < hunterData.moncoreGauntlet.Length; j++)
            {
                totalLevel += hunterData.moncoreGauntlet[j].moncoreLevel;
            }

            // 2018/10/05 劣化遺物の合計レベル30に上限現象
            if (totalLevel > 30 && EquipHunterGearDegradeRelicsCheck(hunterData))
            {
                // Example: 12 + 12 + 8 + 5 = 37 becomes 30 if any worn gear piece qualifies.
                totalLevel = 30;
            }

            return totalLevel;
        }

        //! モンコアの装備完了チェック
        public static bool EquipMoncoreSetCheck(SimJsonHunterData hunterData)
        {
            // The set is incomplete when any slot array is null or empty, or when its first entry
            // has id 0; only element 0 of each array is inspected.
            if (hunterData.moncoreWeapon == null || hunterData.moncoreWeapon.Length == 0)
                return false;
            if (hunterData.moncoreHelmet == null || hunterData.moncoreHelmet.Length == 0)
                return false;
            if (hunterData.moncoreArmor == null || hunterData.moncoreArmor.Length == 0)
                return false;
            if (hunterData.moncoreGauntlet == null || hunterData.moncoreGauntlet.Length == 0)
                return false;

            // IDが同じかチェック
            if (hunterData.moncoreWeapon[0].id == 0 || hunterData.moncoreHelmet[0].id == 0 || hunterData.moncoreArmor[0].id == 0 || hunterData.moncoreGauntlet[0].id == 0)
            {
                return false;
            }

            // The set is complete only when the first moncore of helmet, armor and gauntlet has
            // the same base monsterId as the weapon's first moncore.
            int monsterId = SimBaseDataUtil.GetBaseData(hunterData.moncoreWeapon[0]).monsterId;
            if (monsterId != SimBaseDataUtil.GetBaseData(hunterData.moncoreHelmet[0]).monsterId)
            {
                return false;
            }
            if (monsterId != SimBaseDataUtil.GetBaseData(hunterData.moncoreArmor[0]).monsterId)
            {
                return false;
            }
            if (monsterId != SimBaseDataUtil.GetBaseData(hunterData.moncoreGauntlet[0]).monsterId)
            {
                return false;
            }

            return true;
        }

        //! 装備遺物が劣化遺物かチェック
        public static bool EquipDegradeRelicsCheck(SimJsonGearData gearData)
        {
            // Gear qualifies when its base monsterId equals either listed id; null gear never
            // qualifies.
            bool rc = false;

            if (gearData == null)
            {
                return false;
            }

            // 2018/10/05 劣化遺物を除去
            if (
                // 劣化遺物
                SimBaseDataUtil.GetBaseData(gearData).monsterId == 1697090400 ||
                SimBaseDataUtil.GetBaseData(gearData).monsterId == 1313210400
            )
            {
                rc = true;
            }

            return rc;
        }
        //! ハンターの装備遺物の装備が劣化遺物かチェック
        public static bool EquipHunterGearDegradeRelicsCheck(SimJsonHunterData hunterData)
        {
            // Returns true when any of weapon, armor, helmet or gauntlet qualifies; a null hunter
            // returns false.
            bool rc = false;

            if (hunterData == null)
            {
                return false;
            }

            // 2018/10/04 劣化遺物を除去
            if (EquipDegradeRelicsCheck(hunterData.weapon)) { rc = true; }
            if (EquipDegradeRelicsCheck(hunterData.armor)) { rc = true; }
            if (EquipDegradeRelicsCheck(hunterData.helmet)) { rc = true; }
            if (EquipDegradeRelicsCheck(hunterData.gauntlet)) { rc = true; }

            return rc;
        }
    }
}

/*
 * Holds one FactorInfo per value of the enum T in an array indexed by the enum's integer value.
 * Set, Clear and the Clear variants switch an entry's behaviour on or off through its Check flag.
 * The getters read direction, remaining time and a clamped effect value. Update is meant to be
 * called once per frame for the owning battler and writes back whatever active state each
 * behaviour reports.
 */
using System;
using Rpg.Battle;
using Rpg.Battle.BuffStatus;

namespace Rpg.Battle
{
    public class BuffStatusSet<T>
        where T : struct
    {
        /// <summary>
        /// Shared record for one factor: its behaviour, the effect amount, the direction (true
        /// means up) and the remaining seconds.
        /// </summary>
        public class FactorInfo
        {
            public AlterBehaviour<T> behaviour;
            public long effectValue;
            public bool status;
            public float effectTime = -1f;

            public FactorInfo(AlterBehaviour<T> behaviour)
            {
                this.behaviour = behaviour;
            }

            public bool IsUp
            {
                get { return status; }
            }

            public bool IsDown
            {
                get { return !status; }
            }
        }

        FactorInfo[] infos;

        public BuffStatusSet(FactorInfo[] infos)
        {
            // The array has one slot per enum value, indexed by Convert.ToInt32. An enum value at
            // or above the count would be out of range. Factors missing from infos leave null
            // slots that every method skips, and a duplicate factor overwrites the earlier one.
            this.infos = new FactorInfo[Enum.GetValues(typeof(T)).Length];
            foreach(FactorInfo info in infos)
            {
                this.infos[Convert.ToInt32(info.behaviour.Factor)] = info;
            }
        }

        public int GetStatus(T factor)
        {
            FactorInfo info = infos[Convert.ToInt32(factor)];
            if (info == null || !info.behaviour.Check)
                return 0;
            // Returns 1 for an active buff, -1 for an active debuff, and 0 when the factor is
            // absent or inactive.
            return info.status ? 1 : -1;
        }

        public float GetRemainTime(T factor)
        {
            FactorInfo info = infos[Convert.ToInt32(factor)];
            // Returns the stored time even when the factor is inactive, so an expired factor can
            // report zero or a negative value.
            return info != null ? info.effectTime : 0f;
        }

        public int GetEffectValue(T factor)
        {
            FactorInfo info = infos[Convert.ToInt32(factor)];
            if (info == null)
                return 0;
            // Values above int.MaxValue are clamped. For example, 3,000,000,000 becomes
            // 2,147,483,647.
            int retVal = (info.effectValue > int.MaxValue) ? int.MaxValue : (int)info.effectValue;
            return retVal;
        }

        /// <summary>
        /// True if any present, active entry passes match; a null match accepts every active entry.
        /// </summary>
        public bool IsAnyActive(Predicate<FactorInfo> match = null)
        {
            foreach (FactorInfo info in infos)
            {
                if (info != null && info.behaviour.Check && (match == null || match(info)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ステータスを新しく登録。逆向きのステータスが有効な場合はそれを解除する。
        /// </summary>
        /// <param name="factor">対象のステータス</param>
        /// <param name="status">上昇、または下降を指定する。true = 上昇</param>
        /// <param name="effectValue">効果値</param>
        /// <param name="effectTime">効果時間。秒。</param>
        public void Set(T factor, bool status, int effectValue, float effectTime = 0f)
        {
            Set(factor, status, (long)effectValue, effectTime);
        }

        /// <summary>
        /// ステータスを新しく登録。逆向きのステータスが有効な場合はそれを解除する。
        /// </summary>
        /// <param name="factor">対象のステータス</param>
        /// <param name="status">上昇、または下降を指定する。true = 上昇</param>
        /// <param name="effectValue">効果値</param>
        /// <param name="effectTime">効果時間。秒。</param>
        public void Set(T factor, bool status, long effectValue, float effectTime = 0f)
        {
            // If the factor is active in the opposite direction, it is only switched off and the
            // new value and time are not stored. For example, an active buff followed by Set with
            // status false leaves the factor inactive. Otherwise the direction, value and time are
            // overwritten and the factor is switched on.
            FactorInfo info = infos[Convert.ToInt32(factor)];
            if (info != null)
            {
                if (info.behaviour.Check && info.status != status)
                {
                    info.behaviour.Check = false;
                }
                else
                {
                    info.status = status;
                    info.effectValue = effectValue;
                    info.effectTime = effectTime;
                    info.behaviour.Check = true;
                }
            }
        }

        public void Clear(T factor)
        {
            FactorInfo info = infos[Convert.ToInt32(factor)];
            if (info != null)
            {
                info.behaviour.Check = false;
            }
        }

        /// <summary>
        /// 全ての上昇ステータスを解除
        /// </summary>
        public void ClearUp()
        {
            // Checks only the direction, so entries that are already inactive also get Check set
            // to false.
            foreach (FactorInfo info in infos)
            {
                if (info != null && info.status)
                {
                    info.behaviour.Check = false;
                }
            }
        }

        /// <summary>
        /// 全ての下降ステータスを解除
        /// </summary>
        public void ClearDown()
        {
            foreach (FactorInfo info in infos)
            {
                if (info != null && !info.status)
                {
                    info.behaviour.Check = false;
                }
            }
        }

        /// <summary>
        /// 全てのステータスを解除
        /// </summary>
        public void ClearAll()
        {
            foreach (FactorInfo info in infos)
            {
                if (info != null)
                {
                    info.behaviour.Check = false;
                }
            }
        }

        public void ResetAll()
        {
            foreach (FactorInfo info in infos)
            {
                if (info != null)
                {
                    info.behaviour.Reset();
                }
            }
        }


        /// <summary>
        /// ステータスの時間を更新。1フレーム(フィールド上の個体による。モンスターなら1モンスター、ハンターでハンターと防具などなど)
        /// に1回、ステータス適用を更新する時に呼ぶ
        /// </summary>
        public void Update(BattleMaster battleMaster, Battler battler)
        {
            foreach (FactorInfo info in infos)
            {
                if (info != null)
                {
                    // The behaviour reports whether it should remain active, and Check is written
                    // back only when that differs.
                    bool check = info.behaviour.Update(battleMaster, battler, info);
                    if (info.behaviour.Check != check)
                    {
                        info.behaviour.Check = check;
                    }
                }
            }
        }
        
    }
}

/*
 * Gathers one guild battle's end-of-battle statistics in optional properties and sends them to the
 * fixed GvGBattleDetail.do path through the SimSeqHttpRequestBase overrides. Each property pairs a
 * backing field with a boolean flag that its setter raises. setupField_ adds a request field only
 * where the flag is raised, so a property never assigned is left out, while one assigned zero is
 * still sent. A JSON string given to Deserialize, or on the dummy-server path the result of a
 * SimSeqDummyServerGvGBattleDetail sequence, becomes the stored SimJsonGvGBattleDetail.
 * GetResCode, GetResStatus and GetErrorMessage read res, stat and msg from it, and return -1 or an
 * empty string while it is null.
 */
namespace Simulation
{
    using UnityEngine;
    using DRAROTEC;

    /// <summary>
    /// ギルドどきどきバトルリザルト バトル終了直後
    /// </summary>
    public class SimSeqHttpRequestGvGBattleDetail : SimSeqHttpRequestBase
    {

        /// <summary>
        /// Backing value and its assignment flag; every property below uses the same pair. The flag
        /// starts false and only the setter turns it true. Nothing in this class sets it back to
        /// false, so once the property has been assigned, every later setupField_ call on this
        /// instance includes it.
        /// </summary>
        long __dmgSum;
        bool __dmgSum__set = false;

        /// <summary>
        /// 与えたダメージ合計
        /// </summary>
        public long dmgSum
        {
            // The getter ignores the flag, so an unassigned dmgSum reads as 0, exactly like one
            // assigned 0. Only setupField_ tells the two apart, by checking __dmgSum__set.
            get
            {
                return __dmgSum;
            }

            // Any value, including 0 or a negative number, raises the flag. Example: after dmgSum
            // = 0, setupField_ adds a field named dmgSum with text "0". If dmgSum is never
            // assigned, no dmgSum field is added at all. Assigning twice keeps only the last
            // value, and the flag stays true.
            set
            {
                __dmgSum = value;
                // The value and the flag are both written inside the setter, so every write
                // through the property reaches setupField_. A write to __dmgSum alone would change
                // the stored number without raising the flag, and setupField_ would then skip it.
                __dmgSum__set = true;
            }
        }

        /// <summary>
        /// Declared long like dmgSum, so totals above int.MaxValue (2147483647) still fit. The
        /// remaining battle-wide counters, stunSum through counterSum, are int.
        /// </summary>
        long __healSum;
        bool __healSum__set = false;

        /// <summary>
        /// 回復量合計
        /// </summary>
        public long healSum
        {
            get
            {
                return __healSum;
            }

            set
            {
                // Same rule as dmgSum: assigning 0 still raises the flag, and healSum is then sent
                // as "0".
                __healSum = value;
                __healSum__set = true;
            }
        }

        /// <summary>
        /// A battle-wide count kept apart from stunSum1 to stunSum4. No code here adds the numbered
        /// values together, so a caller that wants both the total and the per-slot counts sent must
        /// assign each one itself.
        /// </summary>
        int __stunSum;
        bool __stunSum__set = false;

        /// <summary>
        /// 与えたスタン数合計
        /// </summary>
        public int stunSum
        {
            get
            {
                return __stunSum;
            }

            set
            {
                // Overwrites any earlier value; the flag stays raised regardless of what was
                // stored before.
                __stunSum = value;
                __stunSum__set = true;
            }
        }

        /// <summary>
        /// guardSum and justGuardSum are independent fields with independent flags. Neither setter
        /// reads the other, so nothing here keeps justGuardSum at or below guardSum.
        /// </summary>
        int __guardSum;
        bool __guardSum__set = false;

        /// <summary>
        /// ガード回数
        /// </summary>
        public int guardSum
        {
            get
            {
                return __guardSum;
            }

            set
            {
                __guardSum = value;
                __guardSum__set = true;
            }
        }

        /// <summary>
        /// Assigning justGuardSum alone sends only justGuardSum; guardSum stays out of the request
        /// unless it is assigned too.
        /// </summary>
        int __justGuardSum;
        bool __justGuardSum__set = false;

        /// <summary>
        /// ジャストガード回数
        /// </summary>
        public int justGuardSum
        {
            get
            {
                return __justGuardSum;
            }

            set
            {
                __justGuardSum = value;
                __justGuardSum__set = true;
            }
        }

        /// <summary>
        /// gbSum and combineGbSum are stored and sent separately; neither setter reads or changes
        /// the other one's value or flag.
        /// </summary>
        int __gbSum;
        bool __gbSum__set = false;

        /// <summary>
        /// 合体回数
        /// </summary>
        public int gbSum
        {
            get
            {
                return __gbSum;
            }

            set
            {
                __gbSum = value;
                __gbSum__set = true;
            }
        }

        int __combineGbSum;
        bool __combineGbSum__set = false;

        /// <summary>
        /// 合体攻撃成功回数
        /// </summary>
        public int combineGbSum
        {
            get
            {
                return __combineGbSum;
            }

            set
            {
                __combineGbSum = value;
                __combineGbSum__set = true;
            }
        }

        /// <summary>
        /// Last of the eight unsuffixed battle-wide counters (dmgSum through counterSum).
        /// setupField_ adds these eight before any numbered field.
        /// </summary>
        int __counterSum;
        bool __counterSum__set = false;

        /// <summary>
        /// カウンター成功回数
        /// </summary>
        public int counterSum
        {
            get
            {
                return __counterSum;
            }

            set
            {
                __counterSum = value;
                __counterSum__set = true;
            }
        }

        /// <summary>
        /// Opens the group of properties that end in 1. The groups ending in 2, 3 and 4 repeat the
        /// same names with their own backing fields and flags. Each numbered slot is therefore
        /// filled and sent on its own, and a slot left untouched adds no fields.
        /// </summary>
        int __type1;
        bool __type1__set = false;

        /// <summary>
        /// バトル終了時のプレイヤー 職業：ソード=1 ランサー=2 マジシャン=3 ナイト=4 ポーション=5 ガンナー=100
        /// </summary>
        public int type1
        {
            get
            {
                return __type1;
            }

            // The setter stores any int without checking it against the listed codes, so an
            // unlisted value such as 0 or 7 is sent exactly as given.
            set
            {
                __type1 = value;
                __type1__set = true;
            }
        }

        /// <summary>
        /// attackSum1 and attackSpSum1 are separate counters. Neither is derived from the other or
        /// from the attackNToSpecial1 fields further down.
        /// </summary>
        int __attackSum1;
        bool __attackSum1__set = false;

        /// <summary>
        /// 通常攻撃回数
        /// </summary>
        public int attackSum1
        {
            get
            {
                return __attackSum1;
            }

            set
            {
                __attackSum1 = value;
                __attackSum1__set = true;
            }
        }

        int __attackSpSum1;
        bool __attackSpSum1__set = false;

        /// <summary>
        /// スキル攻撃回数
        /// </summary>
        public int attackSpSum1
        {
            get
            {
                return __attackSpSum1;
            }

            set
            {
                __attackSpSum1 = value;
                __attackSpSum1__set = true;
            }
        }

        /// <summary>
        /// The three damage figures of slot 1 (dmgMax1, dmgGbMax1 and dmgSum1) are long, like the
        /// battle-wide dmgSum. No code checks that either maximum stays at or below the total.
        /// </summary>
        long __dmgMax1;
        bool __dmgMax1__set = false;

        /// <summary>
        /// 与えた最大ダメージ（通常）
        /// </summary>
        public long dmgMax1
        {
            get
            {
                return __dmgMax1;
            }

            set
            {
                __dmgMax1 = value;
                __dmgMax1__set = true;
            }
        }

        /// <summary>
        /// Kept apart from dmgMax1. Setting one maximum does not raise the other's flag, so a
        /// caller that has only one of the two figures can send just that one.
        /// </summary>
        long __dmgGbMax1;
        bool __dmgGbMax1__set = false;

        /// <summary>
        /// 与えた最大ダメージ（合体攻撃）
        /// </summary>
        public long dmgGbMax1
        {
            get
            {
                return __dmgGbMax1;
            }

            set
            {
                __dmgGbMax1 = value;
                __dmgGbMax1__set = true;
            }
        }

        /// <summary>
        /// Separate from the unsuffixed dmgSum. Setting dmgSum1 leaves dmgSum and its flag
        /// untouched, so the battle-wide total is sent only if it is assigned on its own.
        /// </summary>
        long __dmgSum1;
        bool __dmgSum1__set = false;

        /// <summary>
        /// 与えたダメージ合計
        /// </summary>
        public long dmgSum1
        {
            get
            {
                return __dmgSum1;
            }

            set
            {
                __dmgSum1 = value;
                __dmgSum1__set = true;
            }
        }

        /// <summary>
        /// Long like healSum; the rest of slot 1's counters are int.
        /// </summary>
        long __healSum1;
        bool __healSum1__set = false;

        /// <summary>
        /// 回復量合計
        /// </summary>
        public long healSum1
        {
            get
            {
                return __healSum1;
            }

            set
            {
                __healSum1 = value;
                __healSum1__set = true;
            }
        }

        /// <summary>
        /// An int counter for slot 1 alone; assigning it has no effect on the battle-wide stunSum.
        /// </summary>
        int __stunSum1;
        bool __stunSum1__set = false;

        /// <summary>
        /// 与えたスタン数合計
        /// </summary>
        public int stunSum1
        {
            get
            {
                return __stunSum1;
            }

            set
            {
                __stunSum1 = value;
                __stunSum1__set = true;
            }
        }

        /// <summary>
        /// Slot 1's guard counts mirror the battle-wide guardSum and justGuardSum but use their own
        /// storage, so the two levels can hold different numbers.
        /// </summary>
        int __guardSum1;
        bool __guardSum1__set = false;

        /// <summary>
        /// ガード回数
        /// </summary>
        public int guardSum1
        {
            get
            {
                return __guardSum1;
            }

            set
            {
                __guardSum1 = value;
                __guardSum1__set = true;
            }
        }

        int __justGuardSum1;
        bool __justGuardSum1__set = false;

        /// <summary>
        /// ジャストガード回数
        /// </summary>
        public int justGuardSum1
        {
            get
            {
                return __justGuardSum1;
            }

            set
            {
                __justGuardSum1 = value;
                __justGuardSum1__set = true;
            }
        }

        int __gbSum1;
        bool __gbSum1__set = false;

        /// <summary>
        /// 合体回数
        /// </summary>
        public int gbSum1
        {
            get
            {
                return __gbSum1;
            }

            set
            {
                __gbSum1 = value;
                __gbSum1__set = true;
            }
        }

        /// <summary>
        /// combineGbSum1 and gbSum1 are two flags and two values; sending one does not imply
        /// sending the other.
        /// </summary>
        int __combineGbSum1;
        bool __combineGbSum1__set = false;

        /// <summary>
        /// 合体攻撃成功回数
        /// </summary>
        public int combineGbSum1
        {
            get
            {
                return __combineGbSum1;
            }

            set
            {
                __combineGbSum1 = value;
                __combineGbSum1__set = true;
            }
        }

        /// <summary>
        /// counterSum1 and justCounterSum1 each have a flag. The unsuffixed group has counterSum
        /// but no justCounterSum, so just counters exist only per slot.
        /// </summary>
        int __counterSum1;
        bool __counterSum1__set = false;

        /// <summary>
        /// カウンター成功回数
        /// </summary>
        public int counterSum1
        {
            get
            {
                return __counterSum1;
            }

            set
            {
                __counterSum1 = value;
                __counterSum1__set = true;
            }
        }

        /// <summary>
        /// Sent only after assignment, under the name justCounterSum1; there is no battle-wide
        /// field for this count.
        /// </summary>
        int __justCounterSum1;
        bool __justCounterSum1__set = false;

        /// <summary>
        /// ジャストカウンター成功回数
        /// </summary>
        public int justCounterSum1
        {
            get
            {
                return __justCounterSum1;
            }

            set
            {
                __justCounterSum1 = value;
                __justCounterSum1__set = true;
            }
        }

        /// <summary>
        /// Distinct from chargePowerAttackSum1 further down; each has its own flag and its own
        /// request field.
        /// </summary>
        int __powerAttackSum1;
        bool __powerAttackSum1__set = false;

        /// <summary>
        /// パワー攻撃成功回数 
        /// </summary>
        public int powerAttackSum1
        {
            get
            {
                return __powerAttackSum1;
            }

            set
            {
                __powerAttackSum1 = value;
                __powerAttackSum1__set = true;
            }
        }

        int __bulkAttackSum1;
        bool __bulkAttackSum1__set = false;

        /// <summary>
        /// 乱れ打ち成功回数
        /// </summary>
        public int bulkAttackSum1
        {
            get
            {
                return __bulkAttackSum1;
            }

            set
            {
                __bulkAttackSum1 = value;
                __bulkAttackSum1__set = true;
            }
        }

        /// <summary>
        /// Pairs with bulkAttackTapSum1: one holds a maximum and the other a total, both int, and
        /// neither setter reads the other. Example: if a caller records bursts of 4 and 9 taps and
        /// computes the figures itself, it would assign 9 here and 13 to bulkAttackTapSum1. This
        /// class only stores what it is given.
        /// </summary>
        int __bulkAttackTapMax1;
        bool __bulkAttackTapMax1__set = false;

        /// <summary>
        /// 乱れ打ちの最大タップ数
        /// </summary>
        public int bulkAttackTapMax1
        {
            get
            {
                return __bulkAttackTapMax1;
            }

            set
            {
                __bulkAttackTapMax1 = value;
                __bulkAttackTapMax1__set = true;
            }
        }

        /// <summary>
        /// No code here adds up taps; the caller assigns the finished total, and it is sent as its
        /// ToString text.
        /// </summary>
        int __bulkAttackTapSum1;
        bool __bulkAttackTapSum1__set = false;

        /// <summary>
        /// 乱れ打ちの合計タップ数
        /// </summary>
        public int bulkAttackTapSum1
        {
            get
            {
                return __bulkAttackTapSum1;
            }

            set
            {
                __bulkAttackTapSum1 = value;
                __bulkAttackTapSum1__set = true;
            }
        }

        /// <summary>
        /// magicAttackSum1 and magicAttackHitSum1 further down are separate fields. Nothing in this
        /// class relates the two numbers.
        /// </summary>
        int __magicAttackSum1;
        bool __magicAttackSum1__set = false;

        /// <summary>
        /// 魔法攻撃成功回数
        /// </summary>
        public int magicAttackSum1
        {
            get
            {
                return __magicAttackSum1;
            }

            set
            {
                __magicAttackSum1 = value;
                __magicAttackSum1__set = true;
            }
        }

        /// <summary>
        /// Like every slot-1 field, potionSum1 is sent only after assignment, even when the slot's
        /// job code in type1 is set.
        /// </summary>
        int __potionSum1;
        bool __potionSum1__set = false;

        /// <summary>
        /// ポーション回数
        /// </summary>
        public int potionSum1
        {
            get
            {
                return __potionSum1;
            }

            set
            {
                __potionSum1 = value;
                __potionSum1__set = true;
            }
        }

        /// <summary>
        /// The three cannon outcome counts, cannonPerfectSum1, cannonGoodSum1 and cannonBadSum1,
        /// are separate int counters with separate flags. Assigning one does not cause the other
        /// two to be sent.
        /// </summary>
        int __cannonPerfectSum1;
        bool __cannonPerfectSum1__set = false;

        /// <summary>
        /// 拡散砲PERFECT成功回数
        /// </summary>
        public int cannonPerfectSum1
        {
            get
            {
                return __cannonPerfectSum1;
            }

            set
            {
                __cannonPerfectSum1 = value;
                __cannonPerfectSum1__set = true;
            }
        }

        int __cannonGoodSum1;
        bool __cannonGoodSum1__set = false;

        /// <summary>
        /// 拡散砲GOOD成功回数
        /// </summary>
        public int cannonGoodSum1
        {
            get
            {
                return __cannonGoodSum1;
            }

            set
            {
                __cannonGoodSum1 = value;
                __cannonGoodSum1__set = true;
            }
        }

        int __cannonBadSum1;
        bool __cannonBadSum1__set = false;

        /// <summary>
        /// 拡散砲BAD回数
        /// </summary>
        public int cannonBadSum1
        {
            get
            {
                return __cannonBadSum1;
            }

            set
            {
                __cannonBadSum1 = value;
                __cannonBadSum1__set = true;
            }
        }

        /// <summary>
        /// continuousGuard1 and continuousJustGuard1 are stored apart from guardSum1 and
        /// justGuardSum1; each of the four has its own flag.
        /// </summary>
        int __continuousGuard1;
        bool __continuousGuard1__set = false;

        /// <summary>
        /// 連続ガード回数
        /// </summary>
        public int continuousGuard1
        {
            get
            {
                return __continuousGuard1;
            }

            set
            {
                __continuousGuard1 = value;
                __continuousGuard1__set = true;
            }
        }

        int __continuousJustGuard1;
        bool __continuousJustGuard1__set = false;

        /// <summary>
        /// 連続ジャストガード回数
        /// </summary>
        public int continuousJustGuard1
        {
            get
            {
                return __continuousJustGuard1;
            }

            set
            {
                __continuousJustGuard1 = value;
                __continuousJustGuard1__set = true;
            }
        }

        /// <summary>
        /// The five attackNToSpecial1 properties, for N from 1 to 5, are declared int while dmgSum1
        /// is long, so each holds at most int.MaxValue (2147483647).
        /// </summary>
        int __attack1ToSpecial1;
        bool __attack1ToSpecial1__set = false;

        /// <summary>
        /// 通常攻撃1でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack1ToSpecial1
        {
            get
            {
                return __attack1ToSpecial1;
            }

            set
            {
                __attack1ToSpecial1 = value;
                __attack1ToSpecial1__set = true;
            }
        }

        int __attack2ToSpecial1;
        bool __attack2ToSpecial1__set = false;

        /// <summary>
        /// 通常攻撃2でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack2ToSpecial1
        {
            get
            {
                return __attack2ToSpecial1;
            }

            set
            {
                __attack2ToSpecial1 = value;
                __attack2ToSpecial1__set = true;
            }
        }

        int __attack3ToSpecial1;
        bool __attack3ToSpecial1__set = false;

        /// <summary>
        /// 通常攻撃3でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack3ToSpecial1
        {
            get
            {
                return __attack3ToSpecial1;
            }

            set
            {
                __attack3ToSpecial1 = value;
                __attack3ToSpecial1__set = true;
            }
        }

        int __attack4ToSpecial1;
        bool __attack4ToSpecial1__set = false;

        /// <summary>
        /// 通常攻撃4でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack4ToSpecial1
        {
            get
            {
                return __attack4ToSpecial1;
            }

            set
            {
                __attack4ToSpecial1 = value;
                __attack4ToSpecial1__set = true;
            }
        }

        /// <summary>
        /// Last of the five attackNToSpecial1 properties; setupField_ adds them in N order, 1 to 5.
        /// </summary>
        int __attack5ToSpecial1;
        bool __attack5ToSpecial1__set = false;

        /// <summary>
        /// 通常攻撃5でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack5ToSpecial1
        {
            get
            {
                return __attack5ToSpecial1;
            }

            set
            {
                __attack5ToSpecial1 = value;
                __attack5ToSpecial1__set = true;
            }
        }

        /// <summary>
        /// Counted separately from powerAttackSum1; assigning this one leaves powerAttackSum1's
        /// flag as it was.
        /// </summary>
        int __chargePowerAttackSum1;
        bool __chargePowerAttackSum1__set = false;

        /// <summary>
        /// 長押しパワー攻撃発動回数 
        /// </summary>
        public int chargePowerAttackSum1
        {
            get
            {
                return __chargePowerAttackSum1;
            }

            set
            {
                __chargePowerAttackSum1 = value;
                __chargePowerAttackSum1__set = true;
            }
        }

        /// <summary>
        /// bulkAttack5orMoreSum1, bulkAttack10orMoreSum1 and bulkAttack15orMoreSum1 are three
        /// stored counts, not thresholds applied here. No code computes them from bulkAttackTapMax1
        /// or bulkAttackTapSum1, so the caller supplies each one.
        /// </summary>
        int __bulkAttack5orMoreSum1;
        bool __bulkAttack5orMoreSum1__set = false;

        /// <summary>
        /// 乱れ打ち5回以上発動回数
        /// </summary>
        public int bulkAttack5orMoreSum1
        {
            get
            {
                return __bulkAttack5orMoreSum1;
            }

            set
            {
                __bulkAttack5orMoreSum1 = value;
                __bulkAttack5orMoreSum1__set = true;
            }
        }

        int __bulkAttack10orMoreSum1;
        bool __bulkAttack10orMoreSum1__set = false;

        /// <summary>
        /// 乱れ打ち10回以上発動回数
        /// </summary>
        public int bulkAttack10orMoreSum1
        {
            get
            {
                return __bulkAttack10orMoreSum1;
            }

            set
            {
                __bulkAttack10orMoreSum1 = value;
                __bulkAttack10orMoreSum1__set = true;
            }
        }

        int __bulkAttack15orMoreSum1;
        bool __bulkAttack15orMoreSum1__set = false;

        /// <summary>
        /// 乱れ打ち15回以上発動回数
        /// </summary>
        public int bulkAttack15orMoreSum1
        {
            get
            {
                return __bulkAttack15orMoreSum1;
            }

            set
            {
                __bulkAttack15orMoreSum1 = value;
                __bulkAttack15orMoreSum1__set = true;
            }
        }

        /// <summary>
        /// Another independent counter; assigning it touches neither powerAttackSum1 nor
        /// chargePowerAttackSum1.
        /// </summary>
        int __swordMaxChargeSum1;
        bool __swordMaxChargeSum1__set = false;

        /// <summary>
        /// チャージMax回数
        /// </summary>
        public int swordMaxChargeSum1
        {
            get
            {
                return __swordMaxChargeSum1;
            }

            set
            {
                __swordMaxChargeSum1 = value;
                __swordMaxChargeSum1__set = true;
            }
        }

        /// <summary>
        /// Stored apart from magicAttackSum1, so either one can be sent without the other.
        /// </summary>
        int __magicAttackHitSum1;
        bool __magicAttackHitSum1__set = false;

        /// <summary>
        /// 魔法攻撃命中回数
        /// </summary>
        public int magicAttackHitSum1
        {
            get
            {
                return __magicAttackHitSum1;
            }

            set
            {
                __magicAttackHitSum1 = value;
                __magicAttackHitSum1__set = true;
            }
        }

        /// <summary>
        /// Last property of slot 1. In setupField_ it is also the last slot-1 field added before
        /// type2.
        /// </summary>
        int __agonyCauseSpecialSum1;
        bool __agonyCauseSpecialSum1__set = false;

        /// <summary>
        /// 自動ガードでスキル発動
        /// </summary>
        public int agonyCauseSpecialSum1
        {
            get
            {
                return __agonyCauseSpecialSum1;
            }

            set
            {
                __agonyCauseSpecialSum1 = value;
                __agonyCauseSpecialSum1__set = true;
            }
        }

        /// <summary>
        /// First property of slot 2. setupField_ adds slot 2's fields after all of slot 1's, in the
        /// same order they are declared.
        /// </summary>
        int __type2;
        bool __type2__set = false;

        /// <summary>
        /// バトル終了時のプレイヤー 職業：ソード=1 ランサー=2 マジシャン=3 ナイト=4 ポーション=5 ガンナー=100
        /// </summary>
        public int type2
        {
            get
            {
                return __type2;
            }

            // Slot 2 may be left completely unassigned; setupField_ then adds none of its fields,
            // while slots 1, 3 and 4 are unaffected.
            set
            {
                __type2 = value;
                __type2__set = true;
            }
        }

        int __attackSum2;
        bool __attackSum2__set = false;

        /// <summary>
        /// 通常攻撃回数
        /// </summary>
        public int attackSum2
        {
            get
            {
                return __attackSum2;
            }

            set
            {
                __attackSum2 = value;
                __attackSum2__set = true;
            }
        }

        int __attackSpSum2;
        bool __attackSpSum2__set = false;

        /// <summary>
        /// スキル攻撃回数
        /// </summary>
        public int attackSpSum2
        {
            get
            {
                return __attackSpSum2;
            }

            set
            {
                __attackSpSum2 = value;
                __attackSpSum2__set = true;
            }
        }

        /// <summary>
        /// Slot 2's three damage figures are long, like slot 1's; each has its own flag.
        /// </summary>
        long __dmgMax2;
        bool __dmgMax2__set = false;

        /// <summary>
        /// 与えた最大ダメージ（通常）
        /// </summary>
        public long dmgMax2
        {
            get
            {
                return __dmgMax2;
            }

            set
            {
                __dmgMax2 = value;
                __dmgMax2__set = true;
            }
        }

        long __dmgGbMax2;
        bool __dmgGbMax2__set = false;

        /// <summary>
        /// 与えた最大ダメージ（合体攻撃）
        /// </summary>
        public long dmgGbMax2
        {
            get
            {
                return __dmgGbMax2;
            }

            set
            {
                __dmgGbMax2 = value;
                __dmgGbMax2__set = true;
            }
        }

        /// <summary>
        /// Separate from dmgSum1, dmgSum3, dmgSum4 and the unsuffixed dmgSum; no setter adds its
        /// value into another field.
        /// </summary>
        long __dmgSum2;
        bool __dmgSum2__set = false;

        /// <summary>
        /// 与えたダメージ合計
        /// </summary>
        public long dmgSum2
        {
            get
            {
                return __dmgSum2;
            }

            set
            {
                __dmgSum2 = value;
                __dmgSum2__set = true;
            }
        }

        long __healSum2;
        bool __healSum2__set = false;

        /// <summary>
        /// 回復量合計
        /// </summary>
        public long healSum2
        {
            get
            {
                return __healSum2;
            }

            set
            {
                __healSum2 = value;
                __healSum2__set = true;
            }
        }

        int __stunSum2;
        bool __stunSum2__set = false;

        /// <summary>
        /// 与えたスタン数合計
        /// </summary>
        public int stunSum2
        {
            get
            {
                return __stunSum2;
            }

            set
            {
                __stunSum2 = value;
                __stunSum2__set = true;
            }
        }

        /// <summary>
        /// Slot 2's guard counter; the battle-wide guardSum is not updated when this one is set.
        /// </summary>
        int __guardSum2;
        bool __guardSum2__set = false;

        /// <summary>
        /// ガード回数
        /// </summary>
        public int guardSum2
        {
            get
            {
                return __guardSum2;
            }

            set
            {
                __guardSum2 = value;
                __guardSum2__set = true;
            }
        }

        int __justGuardSum2;
        bool __justGuardSum2__set = false;

        /// <summary>
        /// ジャストガード回数
        /// </summary>
        public int justGuardSum2
        {
            get
            {
                return __justGuardSum2;
            }

            set
            {
                __justGuardSum2 = value;
                __justGuardSum2__set = true;
            }
        }

        int __gbSum2;
        bool __gbSum2__set = false;

        /// <summary>
        /// 合体回数
        /// </summary>
        public int gbSum2
        {
            get
            {
                return __gbSum2;
            }

            set
            {
                __gbSum2 = value;
                __gbSum2__set = true;
            }
        }

        int __combineGbSum2;
        bool __combineGbSum2__set = false;

        /// <summary>
        /// 合体攻撃成功回数
        /// </summary>
        public int combineGbSum2
        {
            get
            {
                return __combineGbSum2;
            }

            set
            {
                __combineGbSum2 = value;
                __combineGbSum2__set = true;
            }
        }

        int __counterSum2;
        bool __counterSum2__set = false;

        /// <summary>
        /// カウンター成功回数
        /// </summary>
        public int counterSum2
        {
            get
            {
                return __counterSum2;
            }

            set
            {
                __counterSum2 = value;
                __counterSum2__set = true;
            }
        }

        /// <summary>
        /// Has no battle-wide counterpart, as with justCounterSum1.
        /// </summary>
        int __justCounterSum2;
        bool __justCounterSum2__set = false;

        /// <summary>
        /// ジャストカウンター成功回数
        /// </summary>
        public int justCounterSum2
        {
            get
            {
                return __justCounterSum2;
            }

            set
            {
                __justCounterSum2 = value;
                __justCounterSum2__set = true;
            }
        }

        int __powerAttackSum2;
        bool __powerAttackSum2__set = false;

        /// <summary>
        /// パワー攻撃成功回数 
        /// </summary>
        public int powerAttackSum2
        {
            get
            {
                return __powerAttackSum2;
            }

            set
            {
                __powerAttackSum2 = value;
                __powerAttackSum2__set = true;
            }
        }

        int __bulkAttackSum2;
        bool __bulkAttackSum2__set = false;

        /// <summary>
        /// 乱れ打ち成功回数
        /// </summary>
        public int bulkAttackSum2
        {
            get
            {
                return __bulkAttackSum2;
            }

            set
            {
                __bulkAttackSum2 = value;
                __bulkAttackSum2__set = true;
            }
        }

        /// <summary>
        /// The maximum and the total tap counts for slot 2 are two separate int fields; the caller
        /// computes both.
        /// </summary>
        int __bulkAttackTapMax2;
        bool __bulkAttackTapMax2__set = false;

        /// <summary>
        /// 乱れ打ちの最大タップ数
        /// </summary>
        public int bulkAttackTapMax2
        {
            get
            {
                return __bulkAttackTapMax2;
            }

            set
            {
                __bulkAttackTapMax2 = value;
                __bulkAttackTapMax2__set = true;
            }
        }

        int __bulkAttackTapSum2;
        bool __bulkAttackTapSum2__set = false;

        /// <summary>
        /// 乱れ打ちの合計タップ数
        /// </summary>
        public int bulkAttackTapSum2
        {
            get
            {
                return __bulkAttackTapSum2;
            }

            set
            {
                __bulkAttackTapSum2 = value;
                __bulkAttackTapSum2__set = true;
            }
        }

        int __magicAttackSum2;
        bool __magicAttackSum2__set = false;

        /// <summary>
        /// 魔法攻撃成功回数
        /// </summary>
        public int magicAttackSum2
        {
            get
            {
                return __magicAttackSum2;
            }

            set
            {
                __magicAttackSum2 = value;
                __magicAttackSum2__set = true;
            }
        }

        int __potionSum2;
        bool __potionSum2__set = false;

        /// <summary>
        /// ポーション回数
        /// </summary>
        public int potionSum2
        {
            get
            {
                return __potionSum2;
            }

            set
            {
                __potionSum2 = value;
                __potionSum2__set = true;
            }
        }

        /// <summary>
        /// The PERFECT, GOOD and BAD counts for slot 2 are three independent fields with three
        /// flags.
        /// </summary>
        int __cannonPerfectSum2;
        bool __cannonPerfectSum2__set = false;

        /// <summary>
        /// 拡散砲PERFECT成功回数
        /// </summary>
        public int cannonPerfectSum2
        {
            get
            {
                return __cannonPerfectSum2;
            }

            set
            {
                __cannonPerfectSum2 = value;
                __cannonPerfectSum2__set = true;
            }
        }

        int __cannonGoodSum2;
        bool __cannonGoodSum2__set = false;

        /// <summary>
        /// 拡散砲GOOD成功回数
        /// </summary>
        public int cannonGoodSum2
        {
            get
            {
                return __cannonGoodSum2;
            }

            set
            {
                __cannonGoodSum2 = value;
                __cannonGoodSum2__set = true;
            }
        }

        int __cannonBadSum2;
        bool __cannonBadSum2__set = false;

        /// <summary>
        /// 拡散砲BAD回数
        /// </summary>
        public int cannonBadSum2
        {
            get
            {
                return __cannonBadSum2;
            }

            set
            {
                __cannonBadSum2 = value;
                __cannonBadSum2__set = true;
            }
        }

        int __continuousGuard2;
        bool __continuousGuard2__set = false;

        /// <summary>
        /// 連続ガード回数
        /// </summary>
        public int continuousGuard2
        {
            get
            {
                return __continuousGuard2;
            }

            set
            {
                __continuousGuard2 = value;
                __continuousGuard2__set = true;
            }
        }

        int __continuousJustGuard2;
        bool __continuousJustGuard2__set = false;

        /// <summary>
        /// 連続ジャストガード回数
        /// </summary>
        public int continuousJustGuard2
        {
            get
            {
                return __continuousJustGuard2;
            }

            set
            {
                __continuousJustGuard2 = value;
                __continuousJustGuard2__set = true;
            }
        }

        /// <summary>
        /// attack1ToSpecial2 through attack5ToSpecial2 are int, so each stays within int range, as
        /// in slot 1.
        /// </summary>
        int __attack1ToSpecial2;
        bool __attack1ToSpecial2__set = false;

        /// <summary>
        /// 通常攻撃1でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack1ToSpecial2
        {
            get
            {
                return __attack1ToSpecial2;
            }

            set
            {
                __attack1ToSpecial2 = value;
                __attack1ToSpecial2__set = true;
            }
        }

        int __attack2ToSpecial2;
        bool __attack2ToSpecial2__set = false;

        /// <summary>
        /// 通常攻撃2でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack2ToSpecial2
        {
            get
            {
                return __attack2ToSpecial2;
            }

            set
            {
                __attack2ToSpecial2 = value;
                __attack2ToSpecial2__set = true;
            }
        }

        int __attack3ToSpecial2;
        bool __attack3ToSpecial2__set = false;

        /// <summary>
        /// 通常攻撃3でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack3ToSpecial2
        {
            get
            {
                return __attack3ToSpecial2;
            }

            set
            {
                __attack3ToSpecial2 = value;
                __attack3ToSpecial2__set = true;
            }
        }

        int __attack4ToSpecial2;
        bool __attack4ToSpecial2__set = false;

        /// <summary>
        /// 通常攻撃4でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack4ToSpecial2
        {
            get
            {
                return __attack4ToSpecial2;
            }

            set
            {
                __attack4ToSpecial2 = value;
                __attack4ToSpecial2__set = true;
            }
        }

        int __attack5ToSpecial2;
        bool __attack5ToSpecial2__set = false;

        /// <summary>
        /// 通常攻撃5でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack5ToSpecial2
        {
            get
            {
                return __attack5ToSpecial2;
            }

            set
            {
                __attack5ToSpecial2 = value;
                __attack5ToSpecial2__set = true;
            }
        }

        int __chargePowerAttackSum2;
        bool __chargePowerAttackSum2__set = false;

        /// <summary>
        /// 長押しパワー攻撃発動回数
        /// </summary>
        public int chargePowerAttackSum2
        {
            get
            {
                return __chargePowerAttackSum2;
            }

            set
            {
                __chargePowerAttackSum2 = value;
                __chargePowerAttackSum2__set = true;
            }
        }

        /// <summary>
        /// Three separate slot-2 counts for the 5, 10 and 15 thresholds. Nothing here derives one
        /// from another or from the tap fields.
        /// </summary>
        int __bulkAttack5orMoreSum2;
        bool __bulkAttack5orMoreSum2__set = false;

        /// <summary>
        /// 乱れ打ち5回以上発動回数
        /// </summary>
        public int bulkAttack5orMoreSum2
        {
            get
            {
                return __bulkAttack5orMoreSum2;
            }

            set
            {
                __bulkAttack5orMoreSum2 = value;
                __bulkAttack5orMoreSum2__set = true;
            }
        }

        int __bulkAttack10orMoreSum2;
        bool __bulkAttack10orMoreSum2__set = false;

        /// <summary>
        /// 乱れ打ち10回以上発動回数
        /// </summary>
        public int bulkAttack10orMoreSum2
        {
            get
            {
                return __bulkAttack10orMoreSum2;
            }

            set
            {
                __bulkAttack10orMoreSum2 = value;
                __bulkAttack10orMoreSum2__set = true;
            }
        }

        int __bulkAttack15orMoreSum2;
        bool __bulkAttack15orMoreSum2__set = false;

        /// <summary>
        /// 乱れ打ち15回以上発動回数
        /// </summary>
        public int bulkAttack15orMoreSum2
        {
            get
            {
                return __bulkAttack15orMoreSum2;
            }

            set
            {
                __bulkAttack15orMoreSum2 = value;
                __bulkAttack15orMoreSum2__set = true;
            }
        }

        int __swordMaxChargeSum2;
        bool __swordMaxChargeSum2__set = false;

        /// <summary>
        /// チャージMax回数
        /// </summary>
        public int swordMaxChargeSum2
        {
            get
            {
                return __swordMaxChargeSum2;
            }

            set
            {
                __swordMaxChargeSum2 = value;
                __swordMaxChargeSum2__set = true;
            }
        }

        int __magicAttackHitSum2;
        bool __magicAttackHitSum2__set = false;

        /// <summary>
        /// 魔法攻撃命中回数
        /// </summary>
        public int magicAttackHitSum2
        {
            get
            {
                return __magicAttackHitSum2;
            }

            set
            {
                __magicAttackHitSum2 = value;
                __magicAttackHitSum2__set = true;
            }
        }

        /// <summary>
        /// Last property of slot 2; type3 follows it both here and in setupField_.
        /// </summary>
        int __agonyCauseSpecialSum2;
        bool __agonyCauseSpecialSum2__set = false;

        /// <summary>
        /// 自動ガードでスキル発動
        /// </summary>
        public int agonyCauseSpecialSum2
        {
            get
            {
                return __agonyCauseSpecialSum2;
            }

            set
            {
                __agonyCauseSpecialSum2 = value;
                __agonyCauseSpecialSum2__set = true;
            }
        }

        /// <summary>
        /// First property of slot 3. Its group mirrors slot 1 name for name with suffix 3, and it
        /// has its own flags.
        /// </summary>
        int __type3;
        bool __type3__set = false;

        /// <summary>
        /// バトル終了時のプレイヤー 職業：ソード=1 ランサー=2 マジシャン=3 ナイト=4 ポーション=5 ガンナー=100
        /// </summary>
        public int type3
        {
            get
            {
                return __type3;
            }

            // As with type1, any int is stored and sent unchanged; no list of codes is checked.
            set
            {
                __type3 = value;
                __type3__set = true;
            }
        }

        int __attackSum3;
        bool __attackSum3__set = false;

        /// <summary>
        /// 通常攻撃回数
        /// </summary>
        public int attackSum3
        {
            get
            {
                return __attackSum3;
            }

            set
            {
                __attackSum3 = value;
                __attackSum3__set = true;
            }
        }

        int __attackSpSum3;
        bool __attackSpSum3__set = false;

        /// <summary>
        /// スキル攻撃回数
        /// </summary>
        public int attackSpSum3
        {
            get
            {
                return __attackSpSum3;
            }

            set
            {
                __attackSpSum3 = value;
                __attackSpSum3__set = true;
            }
        }

        long __dmgMax3;
        bool __dmgMax3__set = false;

        /// <summary>
        /// 与えた最大ダメージ（通常）
        /// </summary>
        public long dmgMax3
        {
            get
            {
                return __dmgMax3;
            }

            set
            {
                __dmgMax3 = value;
                __dmgMax3__set = true;
            }
        }

        long __dmgGbMax3;
        bool __dmgGbMax3__set = false;

        /// <summary>
        /// 与えた最大ダメージ（合体攻撃）
        /// </summary>
        public long dmgGbMax3
        {
            get
            {
                return __dmgGbMax3;
            }

            set
            {
                __dmgGbMax3 = value;
                __dmgGbMax3__set = true;
            }
        }

        /// <summary>
        /// Kept apart from the other dmgSum fields; setting it raises only __dmgSum3__set.
        /// </summary>
        long __dmgSum3;
        bool __dmgSum3__set = false;

        /// <summary>
        /// 与えたダメージ合計
        /// </summary>
        public long dmgSum3
        {
            get
            {
                return __dmgSum3;
            }

            set
            {
                __dmgSum3 = value;
                __dmgSum3__set = true;
            }
        }

        long __healSum3;
        bool __healSum3__set = false;

        /// <summary>
        /// 回復量合計
        /// </summary>
        public long healSum3
        {
            get
            {
                return __healSum3;
            }

            set
            {
                __healSum3 = value;
                __healSum3__set = true;
            }
        }

        int __stunSum3;
        bool __stunSum3__set = false;

        /// <summary>
        /// 与えたスタン数合計
        /// </summary>
        public int stunSum3
        {
            get
            {
                return __stunSum3;
            }

            set
            {
                __stunSum3 = value;
                __stunSum3__set = true;
            }
        }

        int __guardSum3;
        bool __guardSum3__set = false;

        /// <summary>
        /// ガード回数
        /// </summary>
        public int guardSum3
        {
            get
            {
                return __guardSum3;
            }

            set
            {
                __guardSum3 = value;
                __guardSum3__set = true;
            }
        }

        int __justGuardSum3;
        bool __justGuardSum3__set = false;

        /// <summary>
        /// ジャストガード回数
        /// </summary>
        public int justGuardSum3
        {
            get
            {
                return __justGuardSum3;
            }

            set
            {
                __justGuardSum3 = value;
                __justGuardSum3__set = true;
            }
        }

        /// <summary>
        /// gbSum3 and combineGbSum3 follow the same independence as the slot 1 and slot 2 pairs.
        /// </summary>
        int __gbSum3;
        bool __gbSum3__set = false;

        /// <summary>
        /// 合体回数
        /// </summary>
        public int gbSum3
        {
            get
            {
                return __gbSum3;
            }

            set
            {
                __gbSum3 = value;
                __gbSum3__set = true;
            }
        }

        int __combineGbSum3;
        bool __combineGbSum3__set = false;

        /// <summary>
        /// 合体攻撃成功回数
        /// </summary>
        public int combineGbSum3
        {
            get
            {
                return __combineGbSum3;
            }

            set
            {
                __combineGbSum3 = value;
                __combineGbSum3__set = true;
            }
        }

        int __counterSum3;
        bool __counterSum3__set = false;

        /// <summary>
        /// カウンター成功回数
        /// </summary>
        public int counterSum3
        {
            get
            {
                return __counterSum3;
            }

            set
            {
                __counterSum3 = value;
                __counterSum3__set = true;
            }
        }

        int __justCounterSum3;
        bool __justCounterSum3__set = false;

        /// <summary>
        /// ジャストカウンター成功回数
        /// </summary>
        public int justCounterSum3
        {
            get
            {
                return __justCounterSum3;
            }

            set
            {
                __justCounterSum3 = value;
                __justCounterSum3__set = true;
            }
        }

        int __powerAttackSum3;
        bool __powerAttackSum3__set = false;

        /// <summary>
        /// パワー攻撃成功回数 
        /// </summary>
        public int powerAttackSum3
        {
            get
            {
                return __powerAttackSum3;
            }

            set
            {
                __powerAttackSum3 = value;
                __powerAttackSum3__set = true;
            }
        }

        int __bulkAttackSum3;
        bool __bulkAttackSum3__set = false;

        /// <summary>
        /// 乱れ打ち成功回数
        /// </summary>
        public int bulkAttackSum3
        {
            get
            {
                return __bulkAttackSum3;
            }

            set
            {
                __bulkAttackSum3 = value;
                __bulkAttackSum3__set = true;
            }
        }

        /// <summary>
        /// Slot 3's tap maximum and tap total are separate fields, both int, and the caller
        /// supplies both.
        /// </summary>
        int __bulkAttackTapMax3;
        bool __bulkAttackTapMax3__set = false;

        /// <summary>
        /// 乱れ打ちの最大タップ数
        /// </summary>
        public int bulkAttackTapMax3
        {
            get
            {
                return __bulkAttackTapMax3;
            }

            set
            {
                __bulkAttackTapMax3 = value;
                __bulkAttackTapMax3__set = true;
            }
        }

        int __bulkAttackTapSum3;
        bool __bulkAttackTapSum3__set = false;

        /// <summary>
        /// 乱れ打ちの合計タップ数
        /// </summary>
        public int bulkAttackTapSum3
        {
            get
            {
                return __bulkAttackTapSum3;
            }

            set
            {
                __bulkAttackTapSum3 = value;
                __bulkAttackTapSum3__set = true;
            }
        }

        int __magicAttackSum3;
        bool __magicAttackSum3__set = false;

        /// <summary>
        /// 魔法攻撃成功回数
        /// </summary>
        public int magicAttackSum3
        {
            get
            {
                return __magicAttackSum3;
            }

            set
            {
                __magicAttackSum3 = value;
                __magicAttackSum3__set = true;
            }
        }

        int __potionSum3;
        bool __potionSum3__set = false;

        /// <summary>
        /// ポーション回数
        /// </summary>
        public int potionSum3
        {
            get
            {
                return __potionSum3;
            }

            set
            {
                __potionSum3 = value;
                __potionSum3__set = true;
            }
        }

        /// <summary>
        /// Slot 3's three cannon counts each go out only when assigned.
        /// </summary>
        int __cannonPerfectSum3;
        bool __cannonPerfectSum3__set = false;

        /// <summary>
        /// 拡散砲PERFECT成功回数
        /// </summary>
        public int cannonPerfectSum3
        {
            get
            {
                return __cannonPerfectSum3;
            }

            set
            {
                __cannonPerfectSum3 = value;
                __cannonPerfectSum3__set = true;
            }
        }

        int __cannonGoodSum3;
        bool __cannonGoodSum3__set = false;

        /// <summary>
        /// 拡散砲GOOD成功回数
        /// </summary>
        public int cannonGoodSum3
        {
            get
            {
                return __cannonGoodSum3;
            }

            set
            {
                __cannonGoodSum3 = value;
                __cannonGoodSum3__set = true;
            }
        }

        int __cannonBadSum3;
        bool __cannonBadSum3__set = false;

        /// <summary>
        /// 拡散砲BAD回数
        /// </summary>
        public int cannonBadSum3
        {
            get
            {
                return __cannonBadSum3;
            }

            set
            {
                __cannonBadSum3 = value;
                __cannonBadSum3__set = true;
            }
        }

        int __continuousGuard3;
        bool __continuousGuard3__set = false;

        /// <summary>
        /// 連続ガード回数
        /// </summary>
        public int continuousGuard3
        {
            get
            {
                return __continuousGuard3;
            }

            set
            {
                __continuousGuard3 = value;
                __continuousGuard3__set = true;
            }
        }

        int __continuousJustGuard3;
        bool __continuousJustGuard3__set = false;

        /// <summary>
        /// 連続ジャストガード回数
        /// </summary>
        public int continuousJustGuard3
        {
            get
            {
                return __continuousJustGuard3;
            }

            set
            {
                __continuousJustGuard3 = value;
                __continuousJustGuard3__set = true;
            }
        }

        /// <summary>
        /// The five attackNToSpecial3 fields are int and are added by setupField_ in N order.
        /// </summary>
        int __attack1ToSpecial3;
        bool __attack1ToSpecial3__set = false;

        /// <summary>
        /// 通常攻撃1でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack1ToSpecial3
        {
            get
            {
                return __attack1ToSpecial3;
            }

            set
            {
                __attack1ToSpecial3 = value;
                __attack1ToSpecial3__set = true;
            }
        }

        int __attack2ToSpecial3;
        bool __attack2ToSpecial3__set = false;

        /// <summary>
        /// 通常攻撃2でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack2ToSpecial3
        {
            get
            {
                return __attack2ToSpecial3;
            }

            set
            {
                __attack2ToSpecial3 = value;
                __attack2ToSpecial3__set = true;
            }
        }

        int __attack3ToSpecial3;
        bool __attack3ToSpecial3__set = false;

        /// <summary>
        /// 通常攻撃3でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack3ToSpecial3
        {
            get
            {
                return __attack3ToSpecial3;
            }

            set
            {
                __attack3ToSpecial3 = value;
                __attack3ToSpecial3__set = true;
            }
        }

        int __attack4ToSpecial3;
        bool __attack4ToSpecial3__set = false;

        /// <summary>
        /// 通常攻撃4でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack4ToSpecial3
        {
            get
            {
                return __attack4ToSpecial3;
            }

            set
            {
                __attack4ToSpecial3 = value;
                __attack4ToSpecial3__set = true;
            }
        }

        int __attack5ToSpecial3;
        bool __attack5ToSpecial3__set = false;

        /// <summary>
        /// 通常攻撃5でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack5ToSpecial3
        {
            get
            {
                return __attack5ToSpecial3;
            }

            set
            {
                __attack5ToSpecial3 = value;
                __attack5ToSpecial3__set = true;
            }
        }

        int __chargePowerAttackSum3;
        bool __chargePowerAttackSum3__set = false;

        /// <summary>
        /// 長押しパワー攻撃発動回数
        /// </summary>
        public int chargePowerAttackSum3
        {
            get
            {
                return __chargePowerAttackSum3;
            }

            set
            {
                __chargePowerAttackSum3 = value;
                __chargePowerAttackSum3__set = true;
            }
        }

        /// <summary>
        /// Slot 3's 5, 10 and 15 threshold counts are stored values, not computed here.
        /// </summary>
        int __bulkAttack5orMoreSum3;
        bool __bulkAttack5orMoreSum3__set = false;

        /// <summary>
        /// 乱れ打ち5回以上発動回数
        /// </summary>
        public int bulkAttack5orMoreSum3
        {
            get
            {
                return __bulkAttack5orMoreSum3;
            }

            set
            {
                __bulkAttack5orMoreSum3 = value;
                __bulkAttack5orMoreSum3__set = true;
            }
        }

        int __bulkAttack10orMoreSum3;
        bool __bulkAttack10orMoreSum3__set = false;

        /// <summary>
        /// 乱れ打ち10回以上発動回数
        /// </summary>
        public int bulkAttack10orMoreSum3
        {
            get
            {
                return __bulkAttack10orMoreSum3;
            }

            set
            {
                __bulkAttack10orMoreSum3 = value;
                __bulkAttack10orMoreSum3__set = true;
            }
        }

        int __bulkAttack15orMoreSum3;
        bool __bulkAttack15orMoreSum3__set = false;

        /// <summary>
        /// 乱れ打ち15回以上発動回数
        /// </summary>
        public int bulkAttack15orMoreSum3
        {
            get
            {
                return __bulkAttack15orMoreSum3;
            }

            set
            {
                __bulkAttack15orMoreSum3 = value;
                __bulkAttack15orMoreSum3__set = true;
            }
        }

        int __swordMaxChargeSum3;
        bool __swordMaxChargeSum3__set = false;

        /// <summary>
        /// チャージMax回数
        /// </summary>
        public int swordMaxChargeSum3
        {
            get
            {
                return __swordMaxChargeSum3;
            }

            set
            {
                __swordMaxChargeSum3 = value;
                __swordMaxChargeSum3__set = true;
            }
        }

        int __magicAttackHitSum3;
        bool __magicAttackHitSum3__set = false;

        /// <summary>
        /// 魔法攻撃命中回数
        /// </summary>
        public int magicAttackHitSum3
        {
            get
            {
                return __magicAttackHitSum3;
            }

            set
            {
                __magicAttackHitSum3 = value;
                __magicAttackHitSum3__set = true;
            }
        }

        /// <summary>
        /// Last property of slot 3; slot 4 starts with type4.
        /// </summary>
        int __agonyCauseSpecialSum3;
        bool __agonyCauseSpecialSum3__set = false;

        /// <summary>
        /// 自動ガードでスキル発動
        /// </summary>
        public int agonyCauseSpecialSum3
        {
            get
            {
                return __agonyCauseSpecialSum3;
            }

            set
            {
                __agonyCauseSpecialSum3 = value;
                __agonyCauseSpecialSum3__set = true;
            }
        }

        /// <summary>
        /// First property of slot 4, the last numbered group. After its fields, setupField_ moves
        /// on to the round-level strings and counters.
        /// </summary>
        int __type4;
        bool __type4__set = false;

        /// <summary>
        /// バトル終了時のプレイヤー 職業：ソード=1 ランサー=2 マジシャン=3 ナイト=4 ポーション=5 ガンナー=100
        /// </summary>
        public int type4
        {
            get
            {
                return __type4;
            }

            set
            {
                __type4 = value;
                __type4__set = true;
            }
        }

        int __attackSum4;
        bool __attackSum4__set = false;

        /// <summary>
        /// 通常攻撃回数
        /// </summary>
        public int attackSum4
        {
            get
            {
                return __attackSum4;
            }

            set
            {
                __attackSum4 = value;
                __attackSum4__set = true;
            }
        }

        int __attackSpSum4;
        bool __attackSpSum4__set = false;

        /// <summary>
        /// スキル攻撃回数
        /// </summary>
        public int attackSpSum4
        {
            get
            {
                return __attackSpSum4;
            }

            set
            {
                __attackSpSum4 = value;
                __attackSpSum4__set = true;
            }
        }

        /// <summary>
        /// Slot 4's damage figures are long, like those of the other slots.
        /// </summary>
        long __dmgMax4;
        bool __dmgMax4__set = false;

        /// <summary>
        /// 与えた最大ダメージ（通常）
        /// </summary>
        public long dmgMax4
        {
            get
            {
                return __dmgMax4;
            }

            set
            {
                __dmgMax4 = value;
                __dmgMax4__set = true;
            }
        }

        long __dmgGbMax4;
        bool __dmgGbMax4__set = false;

        /// <summary>
        /// 与えた最大ダメージ（合体攻撃）
        /// </summary>
        public long dmgGbMax4
        {
            get
            {
                return __dmgGbMax4;
            }

            set
            {
                __dmgGbMax4 = value;
                __dmgGbMax4__set = true;
            }
        }

        long __dmgSum4;
        bool __dmgSum4__set = false;

        /// <summary>
        /// 与えたダメージ合計
        /// </summary>
        public long dmgSum4
        {
            get
            {
                return __dmgSum4;
            }

            set
            {
                __dmgSum4 = value;
                __dmgSum4__set = true;
            }
        }

        long __healSum4;
        bool __healSum4__set = false;

        /// <summary>
        /// 回復量合計
        /// </summary>
        public long healSum4
        {
            get
            {
                return __healSum4;
            }

            set
            {
                __healSum4 = value;
                __healSum4__set = true;
            }
        }

        int __stunSum4;
        bool __stunSum4__set = false;

        /// <summary>
        /// 与えたスタン数合計
        /// </summary>
        public int stunSum4
        {
            get
            {
                return __stunSum4;
            }

            set
            {
                __stunSum4 = value;
                __stunSum4__set = true;
            }
        }

        /// <summary>
        /// Independent of guardSum, guardSum1, guardSum2 and guardSum3.
        /// </summary>
        int __guardSum4;
        bool __guardSum4__set = false;

        /// <summary>
        /// ガード回数
        /// </summary>
        public int guardSum4
        {
            get
            {
                return __guardSum4;
            }

            set
            {
                __guardSum4 = value;
                __guardSum4__set = true;
            }
        }

        int __justGuardSum4;
        bool __justGuardSum4__set = false;

        /// <summary>
        /// ジャストガード回数
        /// </summary>
        public int justGuardSum4
        {
            get
            {
                return __justGuardSum4;
            }

            set
            {
                __justGuardSum4 = value;
                __justGuardSum4__set = true;
            }
        }

        int __gbSum4;
        bool __gbSum4__set = false;

        /// <summary>
        /// 合体回数
        /// </summary>
        public int gbSum4
        {
            get
            {
                return __gbSum4;
            }

            set
            {
                __gbSum4 = value;
                __gbSum4__set = true;
            }
        }

        int __combineGbSum4;
        bool __combineGbSum4__set = false;

        /// <summary>
        /// 合体攻撃成功回数
        /// </summary>
        public int combineGbSum4
        {
            get
            {
                return __combineGbSum4;
            }

            set
            {
                __combineGbSum4 = value;
                __combineGbSum4__set = true;
            }
        }

        int __counterSum4;
        bool __counterSum4__set = false;

        /// <summary>
        /// カウンター成功回数
        /// </summary>
        public int counterSum4
        {
            get
            {
                return __counterSum4;
            }

            set
            {
                __counterSum4 = value;
                __counterSum4__set = true;
            }
        }

        int __justCounterSum4;
        bool __justCounterSum4__set = false;

        /// <summary>
        /// ジャストカウンター成功回数
        /// </summary>
        public int justCounterSum4
        {
            get
            {
                return __justCounterSum4;
            }

            set
            {
                __justCounterSum4 = value;
                __justCounterSum4__set = true;
            }
        }

        int __powerAttackSum4;
        bool __powerAttackSum4__set = false;

        /// <summary>
        /// パワー攻撃成功回数 
        /// </summary>
        public int powerAttackSum4
        {
            get
            {
                return __powerAttackSum4;
            }

            set
            {
                __powerAttackSum4 = value;
                __powerAttackSum4__set = true;
            }
        }

        int __bulkAttackSum4;
        bool __bulkAttackSum4__set = false;

        /// <summary>
        /// 乱れ打ち成功回数
        /// </summary>
        public int bulkAttackSum4
        {
            get
            {
                return __bulkAttackSum4;
            }

            set
            {
                __bulkAttackSum4 = value;
                __bulkAttackSum4__set = true;
            }
        }

        /// <summary>
        /// Maximum and total taps for slot 4 are separate ints that the caller assigns.
        /// </summary>
        int __bulkAttackTapMax4;
        bool __bulkAttackTapMax4__set = false;

        /// <summary>
        /// 乱れ打ちの最大タップ数
        /// </summary>
        public int bulkAttackTapMax4
        {
            get
            {
                return __bulkAttackTapMax4;
            }

            set
            {
                __bulkAttackTapMax4 = value;
                __bulkAttackTapMax4__set = true;
            }
        }

        int __bulkAttackTapSum4;
        bool __bulkAttackTapSum4__set = false;

        /// <summary>
        /// 乱れ打ちの合計タップ数
        /// </summary>
        public int bulkAttackTapSum4
        {
            get
            {
                return __bulkAttackTapSum4;
            }

            set
            {
                __bulkAttackTapSum4 = value;
                __bulkAttackTapSum4__set = true;
            }
        }

        int __magicAttackSum4;
        bool __magicAttackSum4__set = false;

        /// <summary>
        /// 魔法攻撃成功回数
        /// </summary>
        public int magicAttackSum4
        {
            get
            {
                return __magicAttackSum4;
            }

            set
            {
                __magicAttackSum4 = value;
                __magicAttackSum4__set = true;
            }
        }

        int __potionSum4;
        bool __potionSum4__set = false;

        /// <summary>
        /// ポーション回数
        /// </summary>
        public int potionSum4
        {
            get
            {
                return __potionSum4;
            }

            set
            {
                __potionSum4 = value;
                __potionSum4__set = true;
            }
        }

        /// <summary>
        /// Slot 4's three cannon counts have independent flags.
        /// </summary>
        int __cannonPerfectSum4;
        bool __cannonPerfectSum4__set = false;

        /// <summary>
        /// 拡散砲PERFECT成功回数
        /// </summary>
        public int cannonPerfectSum4
        {
            get
            {
                return __cannonPerfectSum4;
            }

            set
            {
                __cannonPerfectSum4 = value;
                __cannonPerfectSum4__set = true;
            }
        }

        int __cannonGoodSum4;
        bool __cannonGoodSum4__set = false;

        /// <summary>
        /// 拡散砲GOOD成功回数
        /// </summary>
        public int cannonGoodSum4
        {
            get
            {
                return __cannonGoodSum4;
            }

            set
            {
                __cannonGoodSum4 = value;
                __cannonGoodSum4__set = true;
            }
        }

        int __cannonBadSum4;
        bool __cannonBadSum4__set = false;

        /// <summary>
        /// 拡散砲BAD回数
        /// </summary>
        public int cannonBadSum4
        {
            get
            {
                return __cannonBadSum4;
            }

            set
            {
                __cannonBadSum4 = value;
                __cannonBadSum4__set = true;
            }
        }

        int __continuousGuard4;
        bool __continuousGuard4__set = false;

        /// <summary>
        /// 連続ガード回数
        /// </summary>
        public int continuousGuard4
        {
            get
            {
                return __continuousGuard4;
            }

            set
            {
                __continuousGuard4 = value;
                __continuousGuard4__set = true;
            }
        }

        int __continuousJustGuard4;
        bool __continuousJustGuard4__set = false;

        /// <summary>
        /// 連続ジャストガード回数
        /// </summary>
        public int continuousJustGuard4
        {
            get
            {
                return __continuousJustGuard4;
            }

            set
            {
                __continuousJustGuard4 = value;
                __continuousJustGuard4__set = true;
            }
        }

        /// <summary>
        /// The attackNToSpecial4 fields are int, like their counterparts in the other slots.
        /// </summary>
        int __attack1ToSpecial4;
        bool __attack1ToSpecial4__set = false;

        /// <summary>
        /// 通常攻撃1でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack1ToSpecial4
        {
            get
            {
                return __attack1ToSpecial4;
            }

            set
            {
                __attack1ToSpecial4 = value;
                __attack1ToSpecial4__set = true;
            }
        }

        int __attack2ToSpecial4;
        bool __attack2ToSpecial4__set = false;

        /// <summary>
        /// 通常攻撃2でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack2ToSpecial4
        {
            get
            {
                return __attack2ToSpecial4;
            }

            set
            {
                __attack2ToSpecial4 = value;
                __attack2ToSpecial4__set = true;
            }
        }

        int __attack3ToSpecial4;
        bool __attack3ToSpecial4__set = false;

        /// <summary>
        /// 通常攻撃3でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack3ToSpecial4
        {
            get
            {
                return __attack3ToSpecial4;
            }

            set
            {
                __attack3ToSpecial4 = value;
                __attack3ToSpecial4__set = true;
            }
        }

        int __attack4ToSpecial4;
        bool __attack4ToSpecial4__set = false;

        /// <summary>
        /// 通常攻撃4でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack4ToSpecial4
        {
            get
            {
                return __attack4ToSpecial4;
            }

            set
            {
                __attack4ToSpecial4 = value;
                __attack4ToSpecial4__set = true;
            }
        }

        int __attack5ToSpecial4;
        bool __attack5ToSpecial4__set = false;

        /// <summary>
        /// 通常攻撃5でスキル攻撃を発動したダメージの合計
        /// </summary>
        public int attack5ToSpecial4
        {
            get
            {
                return __attack5ToSpecial4;
            }

            set
            {
                __attack5ToSpecial4 = value;
                __attack5ToSpecial4__set = true;
            }
        }

        int __chargePowerAttackSum4;
        bool __chargePowerAttackSum4__set = false;

        /// <summary>
        /// 長押しパワー攻撃発動回数
        /// </summary>
        public int chargePowerAttackSum4
        {
            get
            {
                return __chargePowerAttackSum4;
            }

            set
            {
                __chargePowerAttackSum4 = value;
                __chargePowerAttackSum4__set = true;
            }
        }

        /// <summary>
        /// Slot 4's threshold counts are stored as given; no comparison between them is made.
        /// </summary>
        int __bulkAttack5orMoreSum4;
        bool __bulkAttack5orMoreSum4__set = false;

        /// <summary>
        /// 乱れ打ち5回以上発動回数
        /// </summary>
        public int bulkAttack5orMoreSum4
        {
            get
            {
                return __bulkAttack5orMoreSum4;
            }

            set
            {
                __bulkAttack5orMoreSum4 = value;
                __bulkAttack5orMoreSum4__set = true;
            }
        }

        int __bulkAttack10orMoreSum4;
        bool __bulkAttack10orMoreSum4__set = false;

        /// <summary>
        /// 乱れ打ち10回以上発動回数
        /// </summary>
        public int bulkAttack10orMoreSum4
        {
            get
            {
                return __bulkAttack10orMoreSum4;
            }

            set
            {
                __bulkAttack10orMoreSum4 = value;
                __bulkAttack10orMoreSum4__set = true;
            }
        }

        int __bulkAttack15orMoreSum4;
        bool __bulkAttack15orMoreSum4__set = false;

        /// <summary>
        /// 乱れ打ち15回以上発動回数
        /// </summary>
        public int bulkAttack15orMoreSum4
        {
            get
            {
                return __bulkAttack15orMoreSum4;
            }

            set
            {
                __bulkAttack15orMoreSum4 = value;
                __bulkAttack15orMoreSum4__set = true;
            }
        }

        int __swordMaxChargeSum4;
        bool __swordMaxChargeSum4__set = false;

        /// <summary>
        /// チャージMax回数
        /// </summary>
        public int swordMaxChargeSum4
        {
            get
            {
                return __swordMaxChargeSum4;
            }

            set
            {
                __swordMaxChargeSum4 = value;
                __swordMaxChargeSum4__set = true;
            }
        }

        int __magicAttackHitSum4;
        bool __magicAttackHitSum4__set = false;

        /// <summary>
        /// 魔法攻撃命中回数
        /// </summary>
        public int magicAttackHitSum4
        {
            get
            {
                return __magicAttackHitSum4;
            }

            set
            {
                __magicAttackHitSum4 = value;
                __magicAttackHitSum4__set = true;
            }
        }

        /// <summary>
        /// Last numbered property of all. setupField_ adds it just before the round-level fields
        /// that start with roundResult.
        /// </summary>
        int __agonyCauseSpecialSum4;
        bool __agonyCauseSpecialSum4__set = false;

        /// <summary>
        /// 自動ガードでスキル発動
        /// </summary>
        public int agonyCauseSpecialSum4
        {
            get
            {
                return __agonyCauseSpecialSum4;
            }

            set
            {
                __agonyCauseSpecialSum4 = value;
                __agonyCauseSpecialSum4__set = true;
            }
        }

        /// <summary>
        /// Unlike the numeric properties, this one defaults to null rather than 0. The setter
        /// stores any string, so a value outside the listed set, or one in a different letter case,
        /// is sent unchanged.
        /// </summary>
        string __roundResult;
        bool __roundResult__set = false;

        /// <summary>
        /// ラウンド結果（文字列） response value in ["WIN", "LOSE", "DRAW"]
        /// </summary>
        public string roundResult
        {
            get
            {
                return __roundResult;
            }

            set
            {
                __roundResult = value;
                __roundResult__set = true;
            }
        }

        /// <summary>
        /// Another free-form string. No comparison against the listed attribute names happens here;
        /// whatever is assigned is what setupField_ adds.
        /// </summary>
        string __monsterAttribute;
        bool __monsterAttribute__set = false;

        /// <summary>
        /// モンスター属性 response value in ["fire", "water", "soil", "wind", "light", "dark"]
        /// </summary>
        public string monsterAttribute
        {
            get
            {
                return __monsterAttribute;
            }

            set
            {
                __monsterAttribute = value;
                __monsterAttribute__set = true;
            }
        }

        /// <summary>
        /// Same handling as monsterAttribute: stored and sent as given, with its own flag.
        /// </summary>
        string __monsterClassis;
        bool __monsterClassis__set = false;

        /// <summary>
        /// モンスター種類 response value in ["HERO", "MONSTER", "PC"]
        /// </summary>
        public string monsterClassis
        {
            get
            {
                return __monsterClassis;
            }

            set
            {
                __monsterClassis = value;
                __monsterClassis__set = true;
            }
        }

        /// <summary>
        /// Starts the round-level int counters: reachWave, defeatMonsterSum, affectCondSum,
        /// affectStunSum and comboMax. None of them has a per-slot version.
        /// </summary>
        int __reachWave;
        bool __reachWave__set = false;

        /// <summary>
        /// 最高到達WAVE数
        /// </summary>
        public int reachWave
        {
            get
            {
                return __reachWave;
            }

            set
            {
                __reachWave = value;
                __reachWave__set = true;
            }
        }

        /// <summary>
        /// A round-level count; no slot field feeds into it.
        /// </summary>
        int __defeatMonsterSum;
        bool __defeatMonsterSum__set = false;

        /// <summary>
        /// モンスター撃破数
        /// </summary>
        public int defeatMonsterSum
        {
            get
            {
                return __defeatMonsterSum;
            }

            set
            {
                __defeatMonsterSum = value;
                __defeatMonsterSum__set = true;
            }
        }

        /// <summary>
        /// affectCondSum and affectStunSum are separate fields; assigning one leaves the other's
        /// flag false.
        /// </summary>
        int __affectCondSum;
        bool __affectCondSum__set = false;

        /// <summary>
        /// スキル状態異常命中回数合計
        /// </summary>
        public int affectCondSum
        {
            get
            {
                return __affectCondSum;
            }

            set
            {
                __affectCondSum = value;
                __affectCondSum__set = true;
            }
        }

        int __affectStunSum;
        bool __affectStunSum__set = false;

        /// <summary>
        /// 状態異常による最大スタン数の変更命中回数合計
        /// </summary>
        public int affectStunSum
        {
            get
            {
                return __affectStunSum;
            }

            set
            {
                __affectStunSum = value;
                __affectStunSum__set = true;
            }
        }

        /// <summary>
        /// The last property; in setupField_ it is also the last field that may be added.
        /// </summary>
        int __comboMax;
        bool __comboMax__set = false;

        /// <summary>
        /// 最大コンボ数
        /// </summary>
        public int comboMax
        {
            get
            {
                return __comboMax;
            }

            set
            {
                __comboMax = value;
                __comboMax__set = true;
            }
        }

        /// <summary>
        /// Has no flag. It is written by Deserialize and by phase 1 of cmdDummyServer, and read by
        /// jsonResult and the three Get methods. Each write replaces the previous result.
        /// </summary>
        SimJsonGvGBattleDetail __jsonResult;

        DRAROTEC.SysCommandRequest request_;

        /// <summary>
        /// ギルドどきどきバトルリザルト バトル終了直後
        /// </summary>
        public SimJsonGvGBattleDetail jsonResult
        {
            // Read-only to callers, since there is no setter; only Deserialize and cmdDummyServer
            // change it. Returns null before either has stored a result.
            get
            {
                return __jsonResult;
            }
        }

        /// <summary>
        /// A fixed string that is the same for every instance, whatever properties are set. The
        /// statistics travel as the fields added in setupField_, not in this path.
        /// </summary>
        protected override string url
        {
            get
            {
                return "/socialsv/game/result/GvGBattleDetail.do";
            }
        }

        /// <summary>
        /// Checks every property's flag in declaration order: the eight battle-wide sums, slots 1
        /// to 4, then the round-level strings and counters. Each raised flag adds one field named
        /// exactly like its property, with the value's ToString text; an unraised flag adds
        /// nothing. Example: if only type1 = 2 and dmgSum1 = 1500 were assigned, just type1 = "2"
        /// and dmgSum1 = "1500" are added. With no flags raised, no fields are added.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            // Battle-wide sums come first. A positive long such as 123456789012 becomes the plain
            // digit string "123456789012".
            if (__dmgSum__set)
            {
                httpRequest.AddField("dmgSum", __dmgSum.ToString());
            }

            if (__healSum__set)
            {
                httpRequest.AddField("healSum", __healSum.ToString());
            }

            if (__stunSum__set)
            {
                httpRequest.AddField("stunSum", __stunSum.ToString());
            }

            if (__guardSum__set)
            {
                httpRequest.AddField("guardSum", __guardSum.ToString());
            }

            if (__justGuardSum__set)
            {
                httpRequest.AddField("justGuardSum", __justGuardSum.ToString());
            }

            if (__gbSum__set)
            {
                httpRequest.AddField("gbSum", __gbSum.ToString());
            }

            if (__combineGbSum__set)
            {
                httpRequest.AddField("combineGbSum", __combineGbSum.ToString());
            }

            // Last of the battle-wide fields; the numbered slots start with the next check.
            if (__counterSum__set)
            {
                httpRequest.AddField("counterSum", __counterSum.ToString());
            }

            // Slot 1 begins with its job code. Each later slot-1 check is independent, so a set
            // type1 with no other slot-1 values sends type1 alone.
            if (__type1__set)
            {
                httpRequest.AddField("type1", __type1.ToString());
            }

            if (__attackSum1__set)
            {
                httpRequest.AddField("attackSum1", __attackSum1.ToString());
            }

            if (__attackSpSum1__set)
            {
                httpRequest.AddField("attackSpSum1", __attackSpSum1.ToString());
            }

            // dmgMax1, dmgGbMax1, dmgSum1 and healSum1 are long values and are converted with
            // long's ToString.
            if (__dmgMax1__set)
            {
                httpRequest.AddField("dmgMax1", __dmgMax1.ToString());
            }

            if (__dmgGbMax1__set)
            {
                httpRequest.AddField("dmgGbMax1", __dmgGbMax1.ToString());
            }

            if (__dmgSum1__set)
            {
                httpRequest.AddField("dmgSum1", __dmgSum1.ToString());
            }

            if (__healSum1__set)
            {
                httpRequest.AddField("healSum1", __healSum1.ToString());
            }

            if (__stunSum1__set)
            {
                httpRequest.AddField("stunSum1", __stunSum1.ToString());
            }

            if (__guardSum1__set)
            {
                httpRequest.AddField("guardSum1", __guardSum1.ToString());
            }

            if (__justGuardSum1__set)
            {
                httpRequest.AddField("justGuardSum1", __justGuardSum1.ToString());
            }

            if (__gbSum1__set)
            {
                httpRequest.AddField("gbSum1", __gbSum1.ToString());
            }

            if (__combineGbSum1__set)
            {
                httpRequest.AddField("combineGbSum1", __combineGbSum1.ToString());
            }

            if (__counterSum1__set)
            {
                httpRequest.AddField("counterSum1", __counterSum1.ToString());
            }

            if (__justCounterSum1__set)
            {
                httpRequest.AddField("justCounterSum1", __justCounterSum1.ToString());
            }

            if (__powerAttackSum1__set)
            {
                httpRequest.AddField("powerAttackSum1", __powerAttackSum1.ToString());
            }

            // The bulk tap figures are added in the order count, maximum, total, each only when
            // its own flag is raised.
            if (__bulkAttackSum1__set)
            {
                httpRequest.AddField("bulkAttackSum1", __bulkAttackSum1.ToString());
            }

            if (__bulkAttackTapMax1__set)
            {
                httpRequest.AddField("bulkAttackTapMax1", __bulkAttackTapMax1.ToString());
            }

            if (__bulkAttackTapSum1__set)
            {
                httpRequest.AddField("bulkAttackTapSum1", __bulkAttackTapSum1.ToString());
            }

            if (__magicAttackSum1__set)
            {
                httpRequest.AddField("magicAttackSum1", __magicAttackSum1.ToString());
            }

            if (__potionSum1__set)
            {
                httpRequest.AddField("potionSum1", __potionSum1.ToString());
            }

            // The three cannon outcomes are added as separate fields, PERFECT first, then GOOD,
            // then BAD.
            if (__cannonPerfectSum1__set)
            {
                httpRequest.AddField("cannonPerfectSum1", __cannonPerfectSum1.ToString());
            }

            if (__cannonGoodSum1__set)
            {
                httpRequest.AddField("cannonGoodSum1", __cannonGoodSum1.ToString());
            }

            if (__cannonBadSum1__set)
            {
                httpRequest.AddField("cannonBadSum1", __cannonBadSum1.ToString());
            }

            if (__continuousGuard1__set)
            {
                httpRequest.AddField("continuousGuard1", __continuousGuard1.ToString());
            }

            if (__continuousJustGuard1__set)
            {
                httpRequest.AddField("continuousJustGuard1", __continuousJustGuard1.ToString());
            }

            // The five attackNToSpecial1 fields are added in N order, 1 to 5; a gap such as an
            // unassigned attack3ToSpecial1 skips only that field.
            if (__attack1ToSpecial1__set)
            {
                httpRequest.AddField("attack1ToSpecial1", __attack1ToSpecial1.ToString());
            }

            if (__attack2ToSpecial1__set)
            {
                httpRequest.AddField("attack2ToSpecial1", __attack2ToSpecial1.ToString());
            }

            if (__attack3ToSpecial1__set)
            {
                httpRequest.AddField("attack3ToSpecial1", __attack3ToSpecial1.ToString());
            }

            if (__attack4ToSpecial1__set)
            {
                httpRequest.AddField("attack4ToSpecial1", __attack4ToSpecial1.ToString());
            }

            if (__attack5ToSpecial1__set)
            {
                httpRequest.AddField("attack5ToSpecial1", __attack5ToSpecial1.ToString());
            }

            if (__chargePowerAttackSum1__set)
            {
                httpRequest.AddField("chargePowerAttackSum1", __chargePowerAttackSum1.ToString());
            }

            // Threshold counts are added in the order 5, 10, 15.
            if (__bulkAttack5orMoreSum1__set)
            {
                httpRequest.AddField("bulkAttack5orMoreSum1", __bulkAttack5orMoreSum1.ToString());
            }

            if (__bulkAttack10orMoreSum1__set)
            {
                httpRequest.AddField("bulkAttack10orMoreSum1", __bulkAttack10orMoreSum1.ToString());
            }

            if (__bulkAttack15orMoreSum1__set)
            {
                httpRequest.AddField("bulkAttack15orMoreSum1", __bulkAttack15orMoreSum1.ToString());
            }

            if (__swordMaxChargeSum1__set)
            {
                httpRequest.AddField("swordMaxChargeSum1", __swordMaxChargeSum1.ToString());
            }

            if (__magicAttackHitSum1__set)
            {
                httpRequest.AddField("magicAttackHitSum1", __magicAttackHitSum1.ToString());
            }

            // Closes slot 1; type2 follows.
            if (__agonyCauseSpecialSum1__set)
            {
                httpRequest.AddField("agonyCauseSpecialSum1", __agonyCauseSpecialSum1.ToString());
            }

            // Slot 2 begins; it uses the same sequence of checks as slot 1, with suffix 2.
            if (__type2__set)
            {
                httpRequest.AddField("type2", __type2.ToString());
            }

            if (__attackSum2__set)
            {
                httpRequest.AddField("attackSum2", __attackSum2.ToString());
            }

            if (__attackSpSum2__set)
            {
                httpRequest.AddField("attackSpSum2", __attackSpSum2.ToString());
            }

            // Slot 2's long damage fields, converted with long's ToString.
            if (__dmgMax2__set)
            {
                httpRequest.AddField("dmgMax2", __dmgMax2.ToString());
            }

            if (__dmgGbMax2__set)
            {
                httpRequest.AddField("dmgGbMax2", __dmgGbMax2.ToString());
            }

            if (__dmgSum2__set)
            {
                httpRequest.AddField("dmgSum2", __dmgSum2.ToString());
            }

            if (__healSum2__set)
            {
                httpRequest.AddField("healSum2", __healSum2.ToString());
            }

            if (__stunSum2__set)
            {
                httpRequest.AddField("stunSum2", __stunSum2.ToString());
            }

            if (__guardSum2__set)
            {
                httpRequest.AddField("guardSum2", __guardSum2.ToString());
            }

            if (__justGuardSum2__set)
            {
                httpRequest.AddField("justGuardSum2", __justGuardSum2.ToString());
            }

            if (__gbSum2__set)
            {
                httpRequest.AddField("gbSum2", __gbSum2.ToString());
            }

            if (__combineGbSum2__set)
            {
                httpRequest.AddField("combineGbSum2", __combineGbSum2.ToString());
            }

            if (__counterSum2__set)
            {
                httpRequest.AddField("counterSum2", __counterSum2.ToString());
            }

            if (__justCounterSum2__set)
            {
                httpRequest.AddField("justCounterSum2", __justCounterSum2.ToString());
            }

            if (__powerAttackSum2__set)
            {
                httpRequest.AddField("powerAttackSum2", __powerAttackSum2.ToString());
            }

            if (__bulkAttackSum2__set)
            {
                httpRequest.AddField("bulkAttackSum2", __bulkAttackSum2.ToString());
            }

            if (__bulkAttackTapMax2__set)
            {
                httpRequest.AddField("bulkAttackTapMax2", __bulkAttackTapMax2.ToString());
            }

            if (__bulkAttackTapSum2__set)
            {
                httpRequest.AddField("bulkAttackTapSum2", __bulkAttackTapSum2.ToString());
            }

            if (__magicAttackSum2__set)
            {
                httpRequest.AddField("magicAttackSum2", __magicAttackSum2.ToString());
            }

            if (__potionSum2__set)
            {
                httpRequest.AddField("potionSum2", __potionSum2.ToString());
            }

            if (__cannonPerfectSum2__set)
            {
                httpRequest.AddField("cannonPerfectSum2", __cannonPerfectSum2.ToString());
            }

            if (__cannonGoodSum2__set)
            {
                httpRequest.AddField("cannonGoodSum2", __cannonGoodSum2.ToString());
            }

            if (__cannonBadSum2__set)
            {
                httpRequest.AddField("cannonBadSum2", __cannonBadSum2.ToString());
            }

            if (__continuousGuard2__set)
            {
                httpRequest.AddField("continuousGuard2", __continuousGuard2.ToString());
            }

            if (__continuousJustGuard2__set)
            {
                httpRequest.AddField("continuousJustGuard2", __continuousJustGuard2.ToString());
            }

            // attackNToSpecial2 fields are added in N order.
            if (__attack1ToSpecial2__set)
            {
                httpRequest.AddField("attack1ToSpecial2", __attack1ToSpecial2.ToString());
            }

            if (__attack2ToSpecial2__set)
            {
                httpRequest.AddField("attack2ToSpecial2", __attack2ToSpecial2.ToString());
            }

            if (__attack3ToSpecial2__set)
            {
                httpRequest.AddField("attack3ToSpecial2", __attack3ToSpecial2.ToString());
            }

            if (__attack4ToSpecial2__set)
            {
                httpRequest.AddField("attack4ToSpecial2", __attack4ToSpecial2.ToString());
            }

            if (__attack5ToSpecial2__set)
            {
                httpRequest.AddField("attack5ToSpecial2", __attack5ToSpecial2.ToString());
            }

            if (__chargePowerAttackSum2__set)
            {
                httpRequest.AddField("chargePowerAttackSum2", __chargePowerAttackSum2.ToString());
            }

            if (__bulkAttack5orMoreSum2__set)
            {
                httpRequest.AddField("bulkAttack5orMoreSum2", __bulkAttack5orMoreSum2.ToString());
            }

            if (__bulkAttack10orMoreSum2__set)
            {
                httpRequest.AddField("bulkAttack10orMoreSum2", __bulkAttack10orMoreSum2.ToString());
            }

            if (__bulkAttack15orMoreSum2__set)
            {
                httpRequest.AddField("bulkAttack15orMoreSum2", __bulkAttack15orMoreSum2.ToString());
            }

            if (__swordMaxChargeSum2__set)
            {
                httpRequest.AddField("swordMaxChargeSum2", __swordMaxChargeSum2.ToString());
            }

            if (__magicAttackHitSum2__set)
            {
                httpRequest.AddField("magicAttackHitSum2", __magicAttackHitSum2.ToString());
            }

            // Closes slot 2; type3 follows.
            if (__agonyCauseSpecialSum2__set)
            {
                httpRequest.AddField("agonyCauseSpecialSum2", __agonyCauseSpecialSum2.ToString());
            }

            // Slot 3 begins, with the same sequence of checks and suffix 3.
            if (__type3__set)
            {
                httpRequest.AddField("type3", __type3.ToString());
            }

            if (__attackSum3__set)
            {
                httpRequest.AddField("attackSum3", __attackSum3.ToString());
            }

            if (__attackSpSum3__set)
            {
                httpRequest.AddField("attackSpSum3", __attackSpSum3.ToString());
            }

            if (__dmgMax3__set)
            {
                httpRequest.AddField("dmgMax3", __dmgMax3.ToString());
            }

            if (__dmgGbMax3__set)
            {
                httpRequest.AddField("dmgGbMax3", __dmgGbMax3.ToString());
            }

            if (__dmgSum3__set)
            {
                httpRequest.AddField("dmgSum3", __dmgSum3.ToString());
            }

            if (__healSum3__set)
            {
                httpRequest.AddField("healSum3", __healSum3.ToString());
            }

            if (__stunSum3__set)
            {
                httpRequest.AddField("stunSum3", __stunSum3.ToString());
            }

            if (__guardSum3__set)
            {
                httpRequest.AddField("guardSum3", __guardSum3.ToString());
            }

            if (__justGuardSum3__set)
            {
                httpRequest.AddField("justGuardSum3", __justGuardSum3.ToString());
            }

            if (__gbSum3__set)
            {
                httpRequest.AddField("gbSum3", __gbSum3.ToString());
            }

            if (__combineGbSum3__set)
            {
                httpRequest.AddField("combineGbSum3", __combineGbSum3.ToString());
            }

            if (__counterSum3__set)
            {
                httpRequest.AddField("counterSum3", __counterSum3.ToString());
            }

            if (__justCounterSum3__set)
            {
                httpRequest.AddField("justCounterSum3", __justCounterSum3.ToString());
            }

            if (__powerAttackSum3__set)
            {
                httpRequest.AddField("powerAttackSum3", __powerAttackSum3.ToString());
            }

            if (__bulkAttackSum3__set)
            {
                httpRequest.AddField("bulkAttackSum3", __bulkAttackSum3.ToString());
            }

            if (__bulkAttackTapMax3__set)
            {
                httpRequest.AddField("bulkAttackTapMax3", __bulkAttackTapMax3.ToString());
            }

            if (__bulkAttackTapSum3__set)
            {
                httpRequest.AddField("bulkAttackTapSum3", __bulkAttackTapSum3.ToString());
            }

            if (__magicAttackSum3__set)
            {
                httpRequest.AddField("magicAttackSum3", __magicAttackSum3.ToString());
            }

            if (__potionSum3__set)
            {
                httpRequest.AddField("potionSum3", __potionSum3.ToString());
            }

            if (__cannonPerfectSum3__set)
            {
                httpRequest.AddField("cannonPerfectSum3", __cannonPerfectSum3.ToString());
            }

            if (__cannonGoodSum3__set)
            {
                httpRequest.AddField("cannonGoodSum3", __cannonGoodSum3.ToString());
            }

            if (__cannonBadSum3__set)
            {
                httpRequest.AddField("cannonBadSum3", __cannonBadSum3.ToString());
            }

            if (__continuousGuard3__set)
            {
                httpRequest.AddField("continuousGuard3", __continuousGuard3.ToString());
            }

            if (__continuousJustGuard3__set)
            {
                httpRequest.AddField("continuousJustGuard3", __continuousJustGuard3.ToString());
            }

            // attackNToSpecial3 fields are added in N order.
            if (__attack1ToSpecial3__set)
            {
                httpRequest.AddField("attack1ToSpecial3", __attack1ToSpecial3.ToString());
            }

            if (__attack2ToSpecial3__set)
            {
                httpRequest.AddField("attack2ToSpecial3", __attack2ToSpecial3.ToString());
            }

            if (__attack3ToSpecial3__set)
            {
                httpRequest.AddField("attack3ToSpecial3", __attack3ToSpecial3.ToString());
            }

            if (__attack4ToSpecial3__set)
            {
                httpRequest.AddField("attack4ToSpecial3", __attack4ToSpecial3.ToString());
            }

            if (__attack5ToSpecial3__set)
            {
                httpRequest.AddField("attack5ToSpecial3", __attack5ToSpecial3.ToString());
            }

            if (__chargePowerAttackSum3__set)
            {
                httpRequest.AddField("chargePowerAttackSum3", __chargePowerAttackSum3.ToString());
            }

            if (__bulkAttack5orMoreSum3__set)
            {
                httpRequest.AddField("bulkAttack5orMoreSum3", __bulkAttack5orMoreSum3.ToString());
            }

            if (__bulkAttack10orMoreSum3__set)
            {
                httpRequest.AddField("bulkAttack10orMoreSum3", __bulkAttack10orMoreSum3.ToString());
            }

            if (__bulkAttack15orMoreSum3__set)
            {
                httpRequest.AddField("bulkAttack15orMoreSum3", __bulkAttack15orMoreSum3.ToString());
            }

            if (__swordMaxChargeSum3__set)
            {
                httpRequest.AddField("swordMaxChargeSum3", __swordMaxChargeSum3.ToString());
            }

            if (__magicAttackHitSum3__set)
            {
                httpRequest.AddField("magicAttackHitSum3", __magicAttackHitSum3.ToString());
            }

            // Closes slot 3; type4 follows.
            if (__agonyCauseSpecialSum3__set)
            {
                httpRequest.AddField("agonyCauseSpecialSum3", __agonyCauseSpecialSum3.ToString());
            }

            // Slot 4 begins, the final numbered group, with the same sequence of checks.
            if (__type4__set)
            {
                httpRequest.AddField("type4", __type4.ToString());
            }

            if (__attackSum4__set)
            {
                httpRequest.AddField("attackSum4", __attackSum4.ToString());
            }

            if (__attackSpSum4__set)
            {
                httpRequest.AddField("attackSpSum4", __attackSpSum4.ToString());
            }

            if (__dmgMax4__set)
            {
                httpRequest.AddField("dmgMax4", __dmgMax4.ToString());
            }

            if (__dmgGbMax4__set)
            {
                httpRequest.AddField("dmgGbMax4", __dmgGbMax4.ToString());
            }

            if (__dmgSum4__set)
            {
                httpRequest.AddField("dmgSum4", __dmgSum4.ToString());
            }

            if (__healSum4__set)
            {
                httpRequest.AddField("healSum4", __healSum4.ToString());
            }

            if (__stunSum4__set)
            {
                httpRequest.AddField("stunSum4", __stunSum4.ToString());
            }

            if (__guardSum4__set)
            {
                httpRequest.AddField("guardSum4", __guardSum4.ToString());
            }

            if (__justGuardSum4__set)
            {
                httpRequest.AddField("justGuardSum4", __justGuardSum4.ToString());
            }

            if (__gbSum4__set)
            {
                httpRequest.AddField("gbSum4", __gbSum4.ToString());
            }

            if (__combineGbSum4__set)
            {
                httpRequest.AddField("combineGbSum4", __combineGbSum4.ToString());
            }

            if (__counterSum4__set)
            {
                httpRequest.AddField("counterSum4", __counterSum4.ToString());
            }

            if (__justCounterSum4__set)
            {
                httpRequest.AddField("justCounterSum4", __justCounterSum4.ToString());
            }

            if (__powerAttackSum4__set)
            {
                httpRequest.AddField("powerAttackSum4", __powerAttackSum4.ToString());
            }

            if (__bulkAttackSum4__set)
            {
                httpRequest.AddField("bulkAttackSum4", __bulkAttackSum4.ToString());
            }

            if (__bulkAttackTapMax4__set)
            {
                httpRequest.AddField("bulkAttackTapMax4", __bulkAttackTapMax4.ToString());
            }

            if (__bulkAttackTapSum4__set)
            {
                httpRequest.AddField("bulkAttackTapSum4", __bulkAttackTapSum4.ToString());
            }

            if (__magicAttackSum4__set)
            {
                httpRequest.AddField("magicAttackSum4", __magicAttackSum4.ToString());
            }

            if (__potionSum4__set)
            {
                httpRequest.AddField("potionSum4", __potionSum4.ToString());
            }

            if (__cannonPerfectSum4__set)
            {
                httpRequest.AddField("cannonPerfectSum4", __cannonPerfectSum4.ToString());
            }

            if (__cannonGoodSum4__set)
            {
                httpRequest.AddField("cannonGoodSum4", __cannonGoodSum4.ToString());
            }

            if (__cannonBadSum4__set)
            {
                httpRequest.AddField("cannonBadSum4", __cannonBadSum4.ToString());
            }

            if (__continuousGuard4__set)
            {
                httpRequest.AddField("continuousGuard4", __continuousGuard4.ToString());
            }

            if (__continuousJustGuard4__set)
            {
                httpRequest.AddField("continuousJustGuard4", __continuousJustGuard4.ToString());
            }

            // attackNToSpecial4 fields are added in N order.
            if (__attack1ToSpecial4__set)
            {
                httpRequest.AddField("attack1ToSpecial4", __attack1ToSpecial4.ToString());
            }

            if (__attack2ToSpecial4__set)
            {
                httpRequest.AddField("attack2ToSpecial4", __attack2ToSpecial4.ToString());
            }

            if (__attack3ToSpecial4__set)
            {
                httpRequest.AddField("attack3ToSpecial4", __attack3ToSpecial4.ToString());
            }

            if (__attack4ToSpecial4__set)
            {
                httpRequest.AddField("attack4ToSpecial4", __attack4ToSpecial4.ToString());
            }

            if (__attack5ToSpecial4__set)
            {
                httpRequest.AddField("attack5ToSpecial4", __attack5ToSpecial4.ToString());
            }

            if (__chargePowerAttackSum4__set)
            {
                httpRequest.AddField("chargePowerAttackSum4", __chargePowerAttackSum4.ToString());
            }

            if (__bulkAttack5orMoreSum4__set)
            {
                httpRequest.AddField("bulkAttack5orMoreSum4", __bulkAttack5orMoreSum4.ToString());
            }

            if (__bulkAttack10orMoreSum4__set)
            {
                httpRequest.AddField("bulkAttack10orMoreSum4", __bulkAttack10orMoreSum4.ToString());
            }

            if (__bulkAttack15orMoreSum4__set)
            {
                httpRequest.AddField("bulkAttack15orMoreSum4", __bulkAttack15orMoreSum4.ToString());
            }

            if (__swordMaxChargeSum4__set)
            {
                httpRequest.AddField("swordMaxChargeSum4", __swordMaxChargeSum4.ToString());
            }

            if (__magicAttackHitSum4__set)
            {
                httpRequest.AddField("magicAttackHitSum4", __magicAttackHitSum4.ToString());
            }

            // Closes slot 4; the round-level fields follow.
            if (__agonyCauseSpecialSum4__set)
            {
                httpRequest.AddField("agonyCauseSpecialSum4", __agonyCauseSpecialSum4.ToString());
            }

            // The three round-level strings are checked first. ToString on a string returns the
            // same text, so the stored value is sent unchanged.
            if (__roundResult__set)
            {
                httpRequest.AddField("roundResult", __roundResult.ToString());
            }

            if (__monsterAttribute__set)
            {
                httpRequest.AddField("monsterAttribute", __monsterAttribute.ToString());
            }

            if (__monsterClassis__set)
            {
                httpRequest.AddField("monsterClassis", __monsterClassis.ToString());
            }

            // Round-level int counters; each one is added only if it was assigned.
            if (__reachWave__set)
            {
                httpRequest.AddField("reachWave", __reachWave.ToString());
            }

            if (__defeatMonsterSum__set)
            {
                httpRequest.AddField("defeatMonsterSum", __defeatMonsterSum.ToString());
            }

            if (__affectCondSum__set)
            {
                httpRequest.AddField("affectCondSum", __affectCondSum.ToString());
            }

            if (__affectStunSum__set)
            {
                httpRequest.AddField("affectStunSum", __affectStunSum.ToString());
            }

            // The last check in this method; after it, the request holds exactly the fields whose
            // flags were raised.
            if (__comboMax__set)
            {
                httpRequest.AddField("comboMax", __comboMax.ToString());
            }
        }

        /// <summary>
        /// Wraps the text in a SysJsonReader and hands it to
        /// SimJsonGvGBattleDetailSerializer.DeserializeJsonReader. The parsed object is stored in
        /// __jsonResult and also returned, so jsonResult and the Get methods see the same object
        /// the caller receives.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            // Storing into __jsonResult before returning is what lets GetResCode, GetResStatus and
            // GetErrorMessage stop returning their null fallbacks.
            __jsonResult = SimJsonGvGBattleDetailSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// A two-step sequence keyed on phase. Case 0 starts a dummy-server sequence and advances
        /// phase; case 1 collects that sequence's result and finishes. Any other phase value
        /// matches no case, and the call does nothing.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    // Passes this instance to SimSeqDummyServerGvGBattleDetail and hands the
                    // sequence returned by setupDummyServer_ to WaitSequence.
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGBattleDetail(this)));
                    // Advancing phase here makes the next call take case 1 instead of starting a
                    // second dummy sequence.
                    phase++;
                    break;

                // The result is read from lastRequest.result with an as cast. Anything that is not
                // a SimJsonGvGBattleDetail, or null, leaves __jsonResult null, and GetResCode then
                // returns -1.
                case 1:
                    // 実行の結果受け取り
                    __jsonResult = lastRequest.result as SimJsonGvGBattleDetail;
                    // Done receives the same object that was just stored, so jsonResult and the
                    // value passed on agree; when the cast failed, null is passed. phase is not
                    // advanced here.
                    Done(__jsonResult);
                    break;
            }
        }

        /// <summary>
        /// Returns -1 while no result is stored, for example before Deserialize runs or after a
        /// failed cast in cmdDummyServer. Otherwise it returns the stored object's res as given.
        /// </summary>
        protected override int GetResCode()
        {
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.res;
        }

        /// <summary>
        /// Returns string.Empty while no result is stored; otherwise it returns the stored object's
        /// msg exactly as held.
        /// </summary>
        protected override string GetErrorMessage()
        {
            if (__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

/// <summary>
/// Same null rule as GetResCode: -1 without a stored result, otherwise the stored object's stat.
/// </summary>
protected override int GetResStatus()
{
    if (__jsonResult == null)
    {
        return -1;
    }
    return __jsonResult.stat;
}
    }
}

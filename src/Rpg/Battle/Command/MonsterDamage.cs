/*
 * Carries one hit on the leader monster between battle peers and replays its results locally. All
 * hit data lives in the blittable Packet struct. The accessors narrow ints and enums into its
 * small fields. SendPacket and ExportPacketData copy the struct out, and OnReceive overwrites it
 * and sets IsDirty. Execute runs Apply at most once. Apply updates shared monster status and fires
 * the attacker's ability timings. It then drops hearts, applies condition and main damage, sums
 * any aura absorb heal, schedules the damage visuals, and finally updates stun and runs the
 * monster's sub-action, each later step reading the results of the earlier ones.
 */
using System;
using System.Runtime.InteropServices;
using Simulation;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// モンスターのダメージ.
    /// </summary>
    public partial class MonsterDamage : CommandQueue.CommandBase, IBattleCommand
    {
        #region Types

        /// <summary>
        /// 通信パケット.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        unsafe struct Packet
        {
            /// <summary>
            /// スタン率.
            /// </summary>
            public int stunRate;

            /// <summary>
            /// 怒り率.
            /// </summary>
            public int angryRate;

            /// <summary>
            /// ハートの数.
            /// </summary>
            public fixed int heartNum[4];

            /// <summary>
            /// ハートの数(弱点).
            /// </summary>
            public int weakHeartNum;

            /// <summary>
            /// 相手の残りライフ.
            /// </summary>
            public long life;

            /// <summary>
            /// ダメージ.
            /// </summary>
            public long damage;

            /// <summary>
            /// 乱舞コンボカウント
            /// </summary>
            public int chainComboCount;

            /// <summary>
            /// オーラダメージ比率.
            /// </summary>
            public short auraDamageRate;

            /// <summary>
            /// 追加スタン値.
            /// </summary>
            public short addStun;

            /// <summary>
            /// 追加Gb値.
            /// </summary>
            public short addGb;

            /// <summary>
            /// 追加Mb値.
            /// </summary>
            public short addMb;

            /// <summary>
            /// CBコンボカウント.
            /// </summary>
            public short comboCount;

            /// <summary>
            /// ルーレット.
            /// </summary>
            public short roulette;

            /// <summary>
            /// ヒット数.
            /// </summary>
            public short hitNum;

            /// <summary>
            /// 攻撃者.
            /// </summary>
            public sbyte attackerId;

            /// <summary>
            /// SP攻撃タイプ.
            /// </summary>
            public sbyte spAttack;

            /// <summary>
            /// 属性.
            /// </summary>
            public sbyte attrDamage;

            /// <summary>
            /// 弱点ダメージあり.
            /// </summary>
            public byte isWeakDamage;

            /// <summary>
            /// クリティカル.
            /// </summary>
            public byte isCritical;

            /// <summary>
            /// アンチアウラ.
            /// </summary>
            public byte isAntiAura;

            /// <summary>
            /// アーマー付きダメージ.
            /// </summary>
            public byte isArmor;

            /// <summary>
            /// 当たり判定が最大グレード.
            /// </summary>
            public byte isMaxGrade;

            /// <summary>
            /// SP射撃.
            /// </summary>
            public byte isSpAttack;

            /// <summary>
            /// 状態.
            /// </summary>
            public sbyte state;

            /// <summary>
            /// サブ動作.
            /// </summary>
            public sbyte subAction;

            /// <summary>
            /// アクションタイプ.
            /// </summary>
            public sbyte actionType;

            /// <summary>
            /// エフェクトによるダメージ.
            /// </summary>
            public byte isAffect;

            /// <summary>
            /// スタン.
            /// </summary>
            public byte isStun;
        }
        #endregion


        #region Variables

        /// <summary>
        /// 通信パケット.
        /// </summary>
        Packet packet = new Packet();

        #endregion


        #region Accessor
        /// <summary>
        /// スタン率.
        /// </summary>
        public int StunRate
        {
            // Plain pass-through to the packet field. Apply copies this value into MonsterCommon
            // before it checks anything else.
            get { return packet.stunRate; }
            set { packet.stunRate = value; }
        }

        /// <summary>
        /// 怒り率.
        /// </summary>
        public int AngryRate
        {
            get { return packet.angryRate; }
            set { packet.angryRate = value; }
        }

        /// <summary>
        /// 相手の残りライフ.
        /// </summary>
        public long Life
        {
            get { return packet.life; }
            set { packet.life = value; }
        }

        /// <summary>
        /// ダメージ.
        /// </summary>
        public long Damage
        {
            get { return packet.damage; }
            set { packet.damage = value; }
        }

        /// <summary>
        /// 乱舞コンボカウント
        /// </summary>
        public int ChainComboCount
        {
            get { return packet.chainComboCount; }
            set { packet.chainComboCount = value; }
        }

        /// <summary>
        /// オーラダメージ比率.
        /// </summary>
        public int AuraDamageRate
        {
            get { return packet.auraDamageRate; }
            // The cast keeps only the low 16 bits. For example, setting 40000 stores -25536, and
            // the getter then returns -25536. A value round-trips only within -32768..32767, and
            // the same holds for the other short-backed accessors below.
            set { packet.auraDamageRate = (short)value; }
        }

        /// <summary>
        /// 追加スタン値.
        /// </summary>
        public int AddStun
        {
            get { return packet.addStun; }
            set { packet.addStun = (short)value; }
        }

        /// <summary>
        /// 追加Gb値.
        /// </summary>
        public int AddGb
        {
            get { return packet.addGb; }
            set { packet.addGb = (short)value; }
        }

        /// <summary>
        /// 追加Mb値.
        /// </summary>
        public int AddMb
        {
            get { return packet.addMb; }
            set { packet.addMb = (short)value; }
        }

        /// <summary>
        /// コンボカウント.
        /// </summary>
        public int ComboCount
        {
            get { return packet.comboCount; }
            set { packet.comboCount = (short)value; }
        }

        /// <summary>
        /// ルーレット.
        /// </summary>
        public int Roulette
        {
            get { return packet.roulette; }
            set { packet.roulette = (short)value; }
        }

        /// <summary>
        /// 攻撃者.
        /// </summary>
        public int AttackerId
        {
            get { return packet.attackerId; }
            // Stored as sbyte, so only -128..127 round-trips; setting 200 reads back as -56. Apply
            // resolves this id with GetBattler and stops early unless it names a Hunter.
            set { packet.attackerId = (sbyte)value; }
        }

        /// <summary>
        /// ヒット数.
        /// </summary>
        public int HitNum
        {
            get { return packet.hitNum; }
            set { packet.hitNum = (short)value; }
        }

        /// <summary>
        /// SP攻撃タイプ.
        /// </summary>
        public BiAttackData.SpecialType SpAttack
        {
            get { return (BiAttackData.SpecialType)packet.spAttack; }
            // The enum is packed into one signed byte, so only members whose values fit in
            // -128..127 survive the round trip.
            set { packet.spAttack = (sbyte)value; }
        }

        /// <summary>
        /// 属性.
        /// </summary>
        public AttrDamageType AttrDamage
        {
            get { return (AttrDamageType)packet.attrDamage; }
            set { packet.attrDamage = (sbyte)value; }
        }

        /// <summary>
        /// 弱点ダメージあり.
        /// </summary>
        public bool IsWeakDamage
        {
            // Any nonzero byte reads as true, including values other than 1 that arrive in a
            // received packet. The setter itself only ever writes 0 or 1.
            get { return packet.isWeakDamage != 0; }
            set { packet.isWeakDamage = value ? (byte)1 : (byte)0;  }
        }

        /// <summary>
        /// クリティカル.
        /// </summary>
        public bool IsCritical
        {
            get { return packet.isCritical != 0; }
            set { packet.isCritical = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// アンチアウラ.
        /// </summary>
        public bool IsAntiAura
        {
            get { return packet.isAntiAura != 0; }
            set { packet.isAntiAura = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// アーマー付きダメージ.
        /// </summary>
        public bool IsArmor
        {
            get { return packet.isArmor != 0; }
            set { packet.isArmor = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// 当たり判定が最大グレード.
        /// </summary>
        public bool IsMaxGrade
        {
            get { return packet.isMaxGrade != 0; }
            set { packet.isMaxGrade = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// SP射撃.
        /// </summary>
        public bool IsSpAttack
        {
            get { return packet.isSpAttack != 0; }
            set { packet.isSpAttack = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// 状態.
        /// </summary>
        public int State
        {
            get { return packet.state; }
            // Apply maps 0 to "OnDown" and 1 to "OnDamaged". Any other value leaves the monster's
            // state unchanged.
            set { packet.state = (sbyte)value; }
        }

        /// <summary>
        /// サブ動作.
        /// </summary>
        public int SubAction
        {
            get { return packet.subAction; }
            // Apply skips the whole damage block when this is 3. DispatchSubAction treats 1 and 4
            // as reaction, 2 as trap affect and 3 as counter, and 4 also halves the weak-point
            // heal through heartChanceZ.
            set { packet.subAction = (sbyte)value; }
        }

        /// <summary>
        /// アクションタイプ.
        /// </summary>
        public int ActionType
        {
            get { return packet.actionType; }
            // Used only as the key for OrderAttackData.GetActionParam in DispatchSubAction. When
            // no parameter matches, no sub-action runs.
            set { packet.actionType = (sbyte)value; }
        }

        /// <summary>
        /// エフェクトによるダメージ.
        /// </summary>
        public bool IsAffect
        {
            get { return packet.isAffect != 0; }
            set { packet.isAffect = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// スタン.
        /// </summary>
        public bool IsStun
        {
            get { return packet.isStun != 0; }
            // When true and the monster is still alive after damage, Apply activates Stun with a
            // duration that shrinks with each counted stun.
            set { packet.isStun = value ? (byte)1 : (byte)0; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MonsterDamage()
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// 弱点ダメージによるハートの数を設定.
        /// </summary>
        /// <param name="num"></param>
        public void SetWeakHeartNum(int num)
        {
            // Read back only by DispatchDropHeartWeak, which drops these hearts only when
            // IsWeakDamage is set and Damage is positive.
            packet.weakHeartNum = num;
        }

        /// <summary>
        /// ハンターごとのハートの数をクリア.
        /// </summary>
        public unsafe void ClearHeartNum()
        {
            // The packet is a field of a heap object, so the fixed buffer has to be pinned before
            // it can be written through a pointer. The loop bound 4 matches the buffer's declared
            // length.
            fixed (int* heartNum = packet.heartNum)
            {
                for (int i = 0; i < 4; i++)
                {
                    heartNum[i] = 0;
                }
            }
        }

        /// <summary>
        /// ハンターのハートの数を設定.
        /// </summary>
        /// <param name="hunterId">ハンターId</param>
        /// <param name="num"></param>
        public unsafe void SetHeartNum(int hunterId, int num)
        {
            fixed (int* heartNum = packet.heartNum)
            {
                // Pointer indexing into the fixed buffer has no range check, so hunterId must be
                // 0..3. DispatchDropHeart later reads the slot at each hunter's Id.
                heartNum[hunterId] = num;
            }
        }

        #region IBattleCommand members
        /// <summary>
        /// 適用.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void Apply(BattleMaster battleMaster)
        {
            // モンスター全体を通して有効なコモンパラメーターをセット
            {
                // These shared values are written before the leader and attacker checks. They take
                // effect even when Apply returns early below.
                var monsterCommonStatus = battleMaster.MonsterCommon;
                monsterCommonStatus.StunRate = this.StunRate;
                monsterCommonStatus.AngryRate = this.AngryRate;
                
                // Both arguments receive the same ChainComboCount from the packet.
                battleMaster.UpdateChainCombo(ChainComboCount, ChainComboCount);
            }

            // リーダーモンスター.
            Monster leaderMonster = battleMaster.LeaderMonster;
            // Without a leader monster, nothing after the common status update runs: no abilities,
            // damage, hearts or stun.
            if (leaderMonster == null)
            {
                return;
            }

            // Every later effect, state change and heal in Apply targets this leader, whatever
            // monster the sender hit.
            Monster monster = leaderMonster;

            // A dead leader stops Apply here, so a late hit after the kill neither fires abilities
            // nor drops hearts.
            if (!leaderMonster.Status.IsAlive)
            {
                // 生きてない
                return;
            }

            // 攻撃者取得
            Hunter attacker = battleMaster.GetBattler(this.AttackerId) as Hunter;
            // A missing id, or one that names a non-Hunter battler, ends Apply here. Only the
            // common status and chain combo updates have happened by then.
            if (attacker == null)
            {
                return;
            }

            // 攻撃者アビリティ.
            if (this.Damage > 0)
            {
                // Ability triggers in this block fire only for positive damage. PowerAttack and
                // ChargePowerAttack share the HitPowerShot timing, and BulkAttack also passes
                // HitNum.
                switch (this.SpAttack)
                {
                    case BiAttackData.SpecialType.PowerAttack:
                        // パワーショット当たり時
                        attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitPowerShot);
                        break;
                    case BiAttackData.SpecialType.ChargePowerAttack:
                        // チャパワー当たり時
                        attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitPowerShot);
                        break;
                    case BiAttackData.SpecialType.BulkAttack:
                        // 乱舞当たり時
                        attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitBulkAttack, this.HitNum);
                        break;
                }

                // Non-SP hits fire HitCombo with the next combo number. For example, a packet
                // comboCount of 2 passes 3. SP hits fire HitSpAttack instead.
                if (!this.IsSpAttack)
                {
                    int count = ComboCount +1;

					attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitCombo, count);
                }
                else
                {
                    // SP攻撃当たり時.
                    attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitSpAttack);
                }
            }

            // Unlike the block above, this check and the HitNormal trigger below do not look at
            // Damage. They fire even for zero damage or a miss.
            if (this.IsCritical)
            {
                attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitCritical);
            }

			attacker.Ability.AffectAny(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_HitNormal);

            // メインアクション評価.
            if (this.SubAction != 3)
            {
                // Positive damage runs the full hit path, and negative damage shows only a miss
                // plate. Zero damage does neither and falls through to the stun and sub-action
                // steps.
                if (this.Damage > 0)
                {
                    // メインアクション.
                    foreach (Hunter teamHunter in battleMaster.HunterList)
                    {
                        // Hearts are dropped only for living hunters. Each hunter's count comes
                        // from its own heartNum slot, indexed by Id.
                        if (teamHunter.Status.IsAlive)
                        {
                            DispatchDropHeart(battleMaster, (Battler)attacker, teamHunter);
                        }
                    }

                    // Weak-point hearts are healed to the attacker alone. SubAction 4 marks a
                    // capture chance, which scales the heal by heartChanceZ percent.
                    if (this.IsWeakDamage)
                    {
                        bool isChance = (SubAction == 4);
                        this.DispatchDropHeartWeak(battleMaster, attacker, isChance);
                    }

                    // Condition damage is applied before the main damage. The alive check below
                    // sees the monster only after both have been applied.
                    battleMaster.ApplyMonsterConditionDamage(attacker, this.Damage, this.AuraDamageRate);

                    // Passes the remaining life carried in the packet along with the damage, the
                    // added stun, Gb and Mb values, and the SP flag.
                    battleMaster.ApplyMonsterDamage(attacker, this.Life, this.Damage, this.AddStun, this.AddGb, this.AddMb, this.IsSpAttack);

                    // バレットレイン攻撃回数計上
                    if (!IsSpAttack && attacker.Condition.Check(Hunter.ConditionFactor.Bladespill))
                    {
                        // Counts only non-SP hits, and only while the attacker has the Bladespill
                        // condition.
                        attacker.Status.BladespillAttackNum++;
                    }

                    // The damage above may have killed the monster. Reaction states and absorb
                    // heals are applied only if it survived.
                    if (monster.Status.IsAlive)
                    {
                        // An armored hit skips the State switch entirely, so neither OnDown nor
                        // OnDamaged is set.
                        if (this.IsArmor)
                        {
                            // アーマー中は何もしない.
                        }
                        else
                        {
                            switch (this.State)
                            {
                                case 0: 
                                        monster.SetState(battleMaster, "OnDown");
                                        break;
                                case 1: 
                                        monster.SetState(battleMaster, "OnDamaged");
                                        break;
                            }
                        }

                        // Each active absorb aura adds (hunter element attack + matching enchant
                        // power-up) × the aura's effect value, unless the attacker's anti-absorb
                        // condition or an ability Affect result above 0 cancels it. The ability
                        // call is made only when the first two checks pass. For example,
                        // attackFire 100, FirePowerUp 20 and an AuraFireAbsor value of 2 add 240.
                        long accumHeal = 0;

                        // アーキテクトオーラ吸収持ち・射撃を除くオーラ受け
                        if (monster.Condition.Check(Monster.ConditionFactor.AuraFireAbsor) && !attacker.Condition.Check(Hunter.ConditionFactor.AntiFireAbsorb) && (attacker.Ability.Affect(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_KillMonster, TargetMonsterAffectChangeType_Change.Fire_Absorb) <= 0))
                        {
                            accumHeal += (attacker.Status.Profile.hunterData.attackFire + attacker.Enchant.GetEffectValue(Hunter.EnchantFactor.FirePowerUp)) * monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraFireAbsor);
                        }
                        if (monster.Condition.Check(Monster.ConditionFactor.AuraWaterAbsor) && !attacker.Condition.Check(Hunter.ConditionFactor.AntiWaterAbsorb) && (attacker.Ability.Affect(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_KillMonster, TargetMonsterAffectChangeType_Change.Water_Absorb) <= 0))
                        {
                            accumHeal += (attacker.Status.Profile.hunterData.attackWater + attacker.Enchant.GetEffectValue(Hunter.EnchantFactor.WaterPowerUp)) * monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraWaterAbsor);
                        }
                        if (monster.Condition.Check(Monster.ConditionFactor.AuraWoodAbsor) && !attacker.Condition.Check(Hunter.ConditionFactor.AntiWoodAbsorb) && (attacker.Ability.Affect(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_KillMonster, TargetMonsterAffectChangeType_Change.Wood_Absorb) <= 0))
                        {
                            accumHeal += (attacker.Status.Profile.hunterData.attackWood + attacker.Enchant.GetEffectValue(Hunter.EnchantFactor.WoodPowerUp)) * monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraWoodAbsor);
                        }
                        if (monster.Condition.Check(Monster.ConditionFactor.AuraLightAbsor) && !attacker.Condition.Check(Hunter.ConditionFactor.AntiLightAbsorb) && (attacker.Ability.Affect(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_KillMonster, TargetMonsterAffectChangeType_Change.Light_Absorb) <= 0))
                        {
                            accumHeal += (attacker.Status.Profile.hunterData.attackLight + attacker.Enchant.GetEffectValue(Hunter.EnchantFactor.LightPowerUp)) * monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraLightAbsor);
                        }
                        if (monster.Condition.Check(Monster.ConditionFactor.AuraDarkAbsor) && !attacker.Condition.Check(Hunter.ConditionFactor.AntiDarkAbsorb) && (attacker.Ability.Affect(battleMaster, attacker, monster, Rpg.Ability.TEffectTiming.EffectTiming_KillMonster, TargetMonsterAffectChangeType_Change.Dark_Absorb) <= 0))
                        {
                            accumHeal += (attacker.Status.Profile.hunterData.attackDark + attacker.Enchant.GetEffectValue(Hunter.EnchantFactor.DarkPowerUp)) * monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraDarkAbsor);
                        }

                        // The heal is sent only when at least one aura contributed a positive
                        // amount.
                        if (accumHeal > 0)
                        {
                            battleMaster.JudgeMonsterHeal(monster, accumHeal);
                        }
                    }
                    
                    // True only when the hit killed the monster on the last stage. For multi-hit
                    // attacks only the final plate receives it.
                    bool isFinish = !monster.Status.IsAlive && (battleMaster.Judgment.NowStage == battleMaster.Judgment.MaxStage);

                    // 複数ヒットなら.
                    if (this.HitNum > 1)
                    {
                        // Cannon hits use a shorter fixed interval and a capped plate count. Every
                        // other weapon uses one plate per hit.
                        var weapon = attacker.Status.WeaponType;
                        if (weapon == BattleWeapon.Cannon)
                        {
                            // キャノンは間隔が短い.
                            MultiHitEffect4Cannon(battleMaster, monster, attacker, this.AttrDamage, this.Damage, this.HitNum, isFinish, this.IsAntiAura, this.IsAffect, this.IsCritical, this.IsSpAttack, this.IsMaxGrade);
                        }
                        else
                        {
                            CommonMultiHitEffect(battleMaster, monster, attacker, this.AttrDamage, this.Damage, this.HitNum, isFinish, this.IsAntiAura, this.IsAffect, this.IsCritical, this.IsSpAttack, this.IsMaxGrade);
                        }
                    }
                    else
                    {
                        // A single hit shows the whole damage on one plate, without the 0.8 scale
                        // that cannon plates use.
                        DispDamageEffect(battleMaster, monster, attacker, this.AttrDamage, this.Damage, isFinish, this.IsAntiAura, this.IsAffect, this.IsCritical, this.IsSpAttack, this.IsMaxGrade);
                    }
                }
                else if (this.Damage < 0)
                {
                    // ミス.
                    attacker.Effector.ShowMissPlate(battleMaster, attacker);
                }
            }

            // 状態異常値更新.
            if (monster.Status.IsAlive)
            {
                // This runs even when SubAction is 3 or the damage was zero or negative. It needs
                // only a living monster.
                if (this.IsStun)
                {
                    // モンスター怯み値.
                    int defenceKnockout = monster.Status.Profile.monsterData.defenceKnockout;

                    // スタン回数
                    int stunCount = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Stun.ToString())? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Stun.ToString()]:0;

                    // 発動時間.
                    float timeA = BattleRules.Instance.defaultStunTime * (100 - monster.StunTolerance(battleMaster, attacker)) * 0.01f;
                    // Duration is defaultStunTime scaled by (100 − tolerance)%, then multiplied by
                    // conditionTimeCut once per counted stun, and never less than
                    // conditionTimeMin. For example, 10 s with tolerance 20 gives 8 s. With a cut
                    // of 0.5 and 2 prior stuns that becomes 2 s, which a minimum of 3 s raises to
                    // 3 s.
                    float timeB = UnityEngine.Mathf.Max(BattleRules.Instance.conditionTimeMin, timeA * UnityEngine.Mathf.Pow(BattleRules.Instance.conditionTimeCut, (float)stunCount));

                    // スタン.
                    monster.Condition.Activate(Monster.ConditionFactor.Stun, 0, 0, timeB);

                    // This method raises the stun counter only for monsters with defenceKnockout
                    // above 0. For the rest, the exponent above stays at whatever count the list
                    // already holds.
                    if (defenceKnockout > 0)
                    {
                        // 防止型はカウントを増やす.
                        int count = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Stun.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Stun.ToString()] : 0;
                        // The counter is read again here and incremented only after the duration
                        // has been computed, so the current stun uses the earlier count.
                        count++;
                        // The key is the enum member's ToString name, the same key the lookup
                        // above uses.
                        monster.Condition.ConditionCounterList[Monster.ConditionFactor.Stun.ToString()] = count;
                    }
                }

                // サブアクション.
                this.DispatchSubAction(battleMaster, attacker, monster);
            }
        }

        /// <summary>
        /// 実行.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void Execute(BattleMaster battleMaster)
        {
            // IsApplied makes Apply run only once, however many times Execute is called.
            if (!this.IsApplied)
            {
                // The flag is set before Apply runs, so an early return or an exception inside
                // Apply still counts as applied.
                this.IsApplied = true;

                this.Apply(battleMaster);
            }
        }

        /// <summary>
        /// データ送信.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // 送信.
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterDamage, this.packet, Marshal.SizeOf(this.packet));
        }

        /// <summary>
        /// データ受信.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="dataSize"></param>
        /// <param name="dataPtr"></param>
        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            // Marshals a whole Packet from dataPtr. The dataSize argument is not consulted here.
            var packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

            // Replaces every field at once, heart slots included. IsDirty then flags the command
            // as having received data.
            this.packet = packet;
            this.IsDirty = true;
        }

        /// <summary>
        /// チャンクパケットデータの変換.
        /// </summary>
        /// <param name="chunkBuff"></param>
        /// <param name="dataSize"></param>
        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            // The callback copies the struct's raw bytes into chunkBuff at the offset ExportPacket
            // passes, using Marshal.SizeOf as the payload length.
            return ExportPacket((int)BattleMaster.CommandId.MonsterDamage, chunkBuff, dataSize, Marshal.SizeOf(this.packet),
                (int chunkSize) =>
                {
                    // Pinning the array keeps its address stable while the struct is written
                    // through an unaligned Packet pointer.
                    fixed (byte* p = &chunkBuff[chunkSize])
                    {
                        *(Packet*)p = packet;
                    }
                });
        }

        /// <summary>
        /// 通常時の複数ヒットの処理
        /// </summary>
        void CommonMultiHitEffect(BattleMaster battleMaster, Monster monster, Hunter hunter, AttrDamageType attrDamage, long damage, int hitNum, bool isFinish, bool isAntiAura, bool isAffect, bool isCritical, bool isSpAttack, bool isMaxGrade)
        {
            // Every non-cannon weapon paces its hits with the bow's tapping display delay.
            float hitInterval = HunterData.Instance.bowData.optionInfo.tappingDispDamageDelayTime;
            float delay = 0f;

            // Integer division leaves the remainder to the last plate. For example, 100 damage
            // over 3 hits shows 33 at delay 0 and 33 one interval later, then 34 with isFinish.
            // Callers pass hitNum of at least 2, so the divisor is never zero.
            long perDamage = damage / hitNum;            // 複数ヒットのダメージを均等均しする
            
            // 複数ヒットはまとめて表示.
            while(1 < hitNum)
            {
                // コールバックを登録.
                battleMaster.Effector.AddDelayAction(delay, () =>
                {
                    // 1回分のダメージ.
                    DispDamageEffect(battleMaster, monster, hunter, attrDamage, perDamage, false, isAntiAura, isAffect, isCritical, isSpAttack, isMaxGrade);
                    
                }, "DamageEffect");

                // The earlier lambdas capture only perDamage. The final lambda captures damage
                // after the loop has finished reducing it, so it shows the remainder.
                delay += hitInterval;        // 次のダメージ演出までのディレイ
                damage -= perDamage;
                hitNum--;
            }

            // 最後の1回.
            battleMaster.Effector.AddDelayAction(delay, () =>
            {
                // 1回分のダメージ.
                DispDamageEffect(battleMaster, monster, hunter, attrDamage, damage, isFinish, isAntiAura, isAffect, isCritical, isSpAttack, isMaxGrade);
                
            }, "DamageEffect");
        }
        
        /// <summary>
        /// キャノン時の複数ヒットの処理
        /// </summary>
        void MultiHitEffect4Cannon(BattleMaster battleMaster, Monster monster, Hunter hunter, AttrDamageType attrDamage, long damage, int hitNum, bool isFinish, bool isAntiAura, bool isAffect, bool isCritical, bool isSpAttack, bool isMaxGrade)
        {
            // Cannon plates follow each other at 0.05 s, independent of the bow delay used
            // elsewhere.
            float hitInterval = 0.05f;
            float delay = 0f;

            CannonCustomData cannonData = HunterData.Instance.cannonData;
            // Clamps AttackGrade − 1 into the table's range. For example, grade 0 uses entry 0,
            // and grade 5 with 3 entries uses entry 2.
            int gradeIndex = UnityEngine.Mathf.Min(cannonData.gatlingShotList.Length - 1, UnityEngine.Mathf.Max(0, hunter.Status.AttackGrade - 1));
            // Plates are capped at maxDamageViewCount, but perDamage below still divides by the
            // full hitNum. For example, 1000 damage, 10 hits and a cap of 4 give three plates of
            // 100 and a last plate of 700.
            int showHitNum = UnityEngine.Mathf.Min(hitNum, cannonData.gatlingShotList[gradeIndex].maxDamageViewCount);

            // Damage is split over all hits and at most maxDamageViewCount plates are shown; the
            // last plate carries the remainder and isFinish.
            long perDamage = damage / hitNum;                   // 複数ヒットのダメージを均等均しする
            
            // 複数ヒットはまとめて表示.
            while (1 < showHitNum)
            {
                // コールバックを登録.
                battleMaster.Effector.AddDelayAction(delay, () =>
                {
                    // 1回分のダメージ.
                    DispDamageEffect(battleMaster, monster, hunter, attrDamage, perDamage, false, isAntiAura, isAffect, isCritical, isSpAttack, isMaxGrade, 0.8f);

                }, "DamageEffect");

                // Only the shown plates are counted down. Hits beyond the cap add their share to
                // the final plate rather than getting their own delay.
                delay += hitInterval;        // 次のガトリングダメージ演出までのディレイ
                damage -= perDamage;
                showHitNum--;
            }

            // 最後の1回.
            battleMaster.Effector.AddDelayAction(delay, () =>
            {
                // 1回分のダメージ.
                DispDamageEffect(battleMaster, monster, hunter, attrDamage, damage, isFinish, isAntiAura, isAffect, isCritical, isSpAttack, isMaxGrade, 0.8f);

            }, "DamageEffect");
        }
        
        /// <summary>
        /// ハート生成.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="attacker"></param>
        /// <param name="target"></param>
        unsafe void DispatchDropHeart(BattleMaster battleMaster, Battler attacker, Hunter target)
        {
            // ハートの数
            int heartNum;
            // The fixed buffer has to be pinned to read it. target.Id must be 0..3, because this
            // pointer read has no range check.
            fixed (int* nums = packet.heartNum)
            {
                heartNum = nums[target.Id];
            }

            // A zero or negative count drops nothing and heals nothing.
            if (heartNum > 0)
            {
                // The count is widened to long before the multiply. For example, 3 hearts at 500
                // per heart give 1500.
                long recover = (long)heartNum * BattleContext.Instance.RecoverLifePerHeart;

                // The heal is deferred until the heart effect invokes its callback, and the
                // hitting hunter is passed as the heal source.
                target.Effector.EffGetHeart1(battleMaster, target, heartNum, () =>
                {
                    battleMaster.JudgeHunterHeal(attacker, target, recover);
                });
            }
        }

        /// <summary>
        /// ハート生成.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="target"></param>
        /// <param name="isChance"></param>
        void DispatchDropHeartWeak(BattleMaster battleMaster, Hunter target, bool isChance)
        {
            // ハートの数
            int heartNum = this.packet.weakHeartNum;

            // Uses the single weak-point count from SetWeakHeartNum, not the per-hunter slots.
            if (heartNum > 0)
            {
                BattleContext bc = BattleContext.Instance;
                int recover = bc.RecoverLifePerHeart;
                if (isChance)
                {
                    // 捕獲チャンスはヒール量半分.
                    var sc = BattleRules.Instance;
                    // Multiplies before dividing so the integer math keeps precision. For example,
                    // 500 per heart at heartChanceZ 50 gives 250.
                    recover = recover * sc.heartChanceZ / 100;
                }

                // Kept in int here, unlike the long product used by DispatchDropHeart.
                recover = heartNum * recover;

                target.Effector.EffGetHeart2(battleMaster, target, heartNum, () =>
                {
                    // Source and target are the same hunter, the attacker that Apply passed in.
                    battleMaster.JudgeHunterHeal(target, target, recover);
                }, isChance);
            }
        }

        /// <summary>
        /// サブアクション.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="hunter"></param>
        void DispatchSubAction(BattleMaster battleMaster, Hunter hunter, Monster monster)
        {
            // モンスターのステータス.
            MonsterStatus monsterStatus = monster.Status;

            // アクションのパラメータ.
            SimJsonMonsterActionParamData actionParam = monsterStatus.OrderAttackData.GetActionParam(this.ActionType);
            // Without a parameter for ActionType, no sub-action runs at all.
            if (actionParam == null)
            {
                return;
            }

            BattleJudgment judgment = battleMaster.Judgment;

            // SubAction 1 and 4 subtract this hit's damage from ReactionDamage. Negative damage
            // raises it instead. Once it reaches 0 or less, every later hit re-runs the state
            // switch below.
            switch (this.SubAction)
            {
                case 1:
                case 4:
                    // リアクション.
                    monsterStatus.ReactionDamage -= this.Damage;
                    if (monsterStatus.ReactionDamage <= 0)
                    {
                        // A named changeState takes priority and is entered as "On" plus its name.
                        // A nonzero reaction id is used only when changeState is empty.
                        if (!string.IsNullOrEmpty(actionParam.changeState))
                        {
                            // 特定ステート.
                            monster.SetState(battleMaster, "On" + actionParam.changeState);
                        }
                        else if (actionParam.reaction != 0)
                        {
                            // 即切り替え.
                            monster.SetState(battleMaster, "OnAttack", monsterStatus.OrderAttackData.GetActionParam(actionParam.reaction));
                        }
                    }
                    // Any SubAction other than 1 to 4 matches no case and does nothing.
                    break;

                // The trap affect data is looked up from actionParam.trapAffect, and each of its
                // affects is routed by affectTarget.
                case 2:
                    // 特定アクションからの状態変化.
                    SimJsonMonsterAffectData affectData = AffectBaseData.Instance.GetAffectData(actionParam.trapAffect);
                    foreach (var affect in affectData.affects)
                    {
                        this.DispatchAffect(battleMaster, monster, hunter, actionParam.affectTarget, affect.parameter);
                    }

                    // 縮み矯正.
                    if (hunter.Status.IsAlive && !hunter.IsInvincible && !hunter.IsArmor)
                    {
                        // Uses the roulette value carried in the packet, so the roll does not
                        // depend on local randomness. It is tried only for a hunter that is alive,
                        // not invincible and not armored.
                        if (judgment.DecideWithRoulette(this.Roulette, actionParam.shrinkRate, 0))
                        {
                            // 縮みモーション.
                            hunter.SetState(battleMaster, "OnDamaged");
                        }
                    }
                    break;

                // A counter changes the monster's state only when counterAction is nonzero. Apply
                // has already skipped the damage block for this SubAction.
                case 3:
                    // カウンター攻撃.
                    if (actionParam.counterAction != 0)
                    {
                        // 次行動.
                        monster.SetState(battleMaster, "OnAttack", monsterStatus.OrderAttackData.GetActionParam(actionParam.counterAction));
                    }
                    break;
            }
        }

        /// <summary>
        /// Each target type passes the packet's Roulette value and the same affect, so every
        /// recipient is rolled against one value. Unknown target types do nothing.
        /// </summary>
        void DispatchAffect(BattleMaster battleMaster, Monster monster, Hunter hunter, int affectTarget, SimJsonAffectParamData affect)
        {
            switch (affectTarget)
            {
                // Only the hunter that landed the hit is affected.
                case (int)SimDef.AffectTargetType.Target:
                    // 対象はターゲット、ハンター1人にのみ.
                    battleMaster.AffectDp.Dispatch(battleMaster, monster, hunter, this.Roulette, affect, false);
                    break;

                // Every hunter in HunterList is affected. Unlike heart dropping, no alive check is
                // made here.
                case (int)SimDef.AffectTargetType.Hunter:
                    // 対象はハンターチームのみ.
                    foreach (Hunter teamHunter in battleMaster.HunterList)
                    {
                        battleMaster.AffectDp.Dispatch(battleMaster, monster, teamHunter, this.Roulette, affect, false);
                    }
                    break;

                // Hunters are compared by Id, so only the one matching the hitter is skipped.
                case (int)SimDef.AffectTargetType.HunterExceptTarget:
                    // ターゲット以外の全ハンター.
                    foreach (Hunter teamHunter in battleMaster.HunterList)
                    {
                        if (teamHunter.Id != hunter.Id)
                        {
                            battleMaster.AffectDp.Dispatch(battleMaster, monster, teamHunter, this.Roulette, affect, false);
                        }
                    }
                    break;

                // The monster is passed as both the source and the target.
                case (int)SimDef.AffectTargetType.Self:
                    // 対象はリーダーモンスターのみ.
                    battleMaster.AffectDp.Dispatch(battleMaster, monster, monster, this.Roulette, affect, false);
                    break;

                // The affect is sent to all monsters through DispatchMonsterAll, with the leader
                // as the source.
                case (int)SimDef.AffectTargetType.Monster:
                    // 対象はチームモンスター.
                    battleMaster.AffectDp.DispatchMonsterAll(battleMaster, monster, this.Roulette, affect);
                    break;
            }
        }
        
        /// <summary>
        /// ダメージ演出.
        /// </summary>
        static void DispDamageEffect(BattleMaster battleMaster, Monster leader, Hunter hunter, AttrDamageType attrDamage, long damage, bool isFinish, bool isAntiAura, bool isAffect, bool isCritical, bool isSpAttack, bool isMaxGrade, float exScale = 1f)
        {
            // ランダムな位置づらし.
            var offsetPos = new UnityEngine.Vector3(
                (1f - UnityEngine.Random.value * 2f) * 0.4f, 
                (1f - UnityEngine.Random.value * 2f) * 0.6f, 
                (1f - UnityEngine.Random.value * 2f) * 0.8f);

            // モンスターの基礎データ.
            SimJsonBattleMonsterData mdata = leader.Status.Profile.monsterData;

            // offsetPos is a random jitter within ±0.4, ±0.6 and ±0.8 on x, y and z. Without
            // anti-aura, a barrier aura is checked before a damage aura. Anti-aura hits fall
            // through to the plain aura display plus the normal hit effects.
            if (!isAntiAura && leader.Condition.Check(Monster.ConditionFactor.AuraBarrier))
            {
                // オーラバリアークリティカルエフェクト（IPから受けた）.
                hunter.Effector.EffAuraBarrierHitEffect(battleMaster, hunter, offsetPos, mdata.option.size);
            }
            else if (!isAntiAura && leader.Condition.Check(Monster.ConditionFactor.AuraDamage))
            {
                // オーラダメージヒットエフェクト（IPから）.
                hunter.Effector.EffAuraDamageHitEffect(battleMaster, hunter, offsetPos, mdata.option.size);
            }
            else
            {
                // オーラ.
                if (leader.Condition.Check(Monster.ConditionFactor.AuraBarrier))
                {
                    // オーラバリアを表示
                    hunter.Effector.EffAuraBarrierEffect(battleMaster, hunter, mdata.option.size);
                }
                else if (leader.Condition.Check(Monster.ConditionFactor.AuraDamage))
                {
                    // オーラダメージを表示
                    hunter.Effector.EffAuraDamageEffect(battleMaster, hunter, mdata.option.size);
                }

                // A hit from an effect shows only the weapon affect effect. The critical,
                // attribute and normal hit effects are skipped for it.
                if (isAffect)
                {
                    // ランボー属性にあたり演出.
                    hunter.Effector.EffWeaponAffect(battleMaster, hunter, offsetPos);
                }
                else
                {
                    // 武器アビリティ.
                    bool isParry = hunter.Ability.HasAbility(battleMaster, hunter, leader, Rpg.Ability.TEffect.Parry, Rpg.Ability.TSubEffect0.NONE) || 
                        hunter.Ability.HasAbility(battleMaster, hunter, leader, Rpg.Ability.TEffect.ParryHunt, Rpg.Ability.TSubEffect0.Hunt);

                    // クリティカル.
                    if (isCritical)
                    {
                        // クリティカル演出.
                        hunter.Effector.EffCriticalEffect(battleMaster, hunter, offsetPos);
                    }

                    // 属性.
                    if (attrDamage != AttrDamageType.None)
                    {
                        // isParry is true when the hunter has either the Parry or the ParryHunt
                        // (Hunt) ability. It only changes how the attribute or normal hit effect
                        // is shown.
                        hunter.Effector.EffAttrDamageEffect(battleMaster, hunter, offsetPos, attrDamage, isParry);
                    }
                    else
                    {
                        // 通常.
                        hunter.Effector.EffHitEffect(battleMaster, hunter, offsetPos, isSpAttack, isParry);
                    }
                }
            }

            // The plate gets the extra "Critical!" text only on critical hits, and null otherwise.
            string plateOther = null;
            if (isCritical)
            {
                plateOther = "Critical!";
            }

            // ダメージプレート.
            hunter.Effector.ShowDamagePlate(battleMaster, hunter, damage, plateOther, (isSpAttack || isMaxGrade), isFinish, exScale);

            // もし、モンスターが追い詰められていたら、揺らす.
            RpgUIManager.stageInfo.ShakeLifeGauge();

            // The monster-side damage effect runs only on the peer that owns the hitting hunter.
            if (hunter.Status.IsMyOwn)
            {
                // モンスターによる演出的なもの(リーダーを基点に動かしているため、ホストだけでOK).
                leader.Effector.EffDamaged(battleMaster, leader, damage, attrDamage);
            }
        }

        #endregion

        #endregion
    }
}

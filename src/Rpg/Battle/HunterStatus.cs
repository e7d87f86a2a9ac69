/*
 * Holds one hunter's battle state: life, capability and action-policy flags, input and combo
 * fields, result counters, and the gear-burst and monster-burst gauges. The constructor reads the
 * profile, sets a burst capacity for every GearType and for the monster burst, zeroes each gauge,
 * and ends by filling life through Rebirth. Gear bursts live in a BurstInfo array indexed by the
 * GearType value; the monster burst uses a single BurstInfo. Each BurstInfo keeps the reciprocal
 * of its capacity, so a rate is one multiply. The nested HammerPowerGaugeParams splits gauge
 * overflow into repeated fills and reports changes through Unity events.
 */
using System;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
    /// <summary>
    /// ハンターのステータス.
    /// </summary>
    public class HunterStatus
    {
        /// <summary>
        /// ハンターの能力
        /// </summary>
        [Flags] public enum Capability
        {
            /// <summary>攻撃</summary>
            Attack = (1 << 0),
            /// <summary>攻撃入力</summary>
            AttackInput = (1 << 1),
            /// <summary>防御</summary>
            Defence = (1 << 2),
            /// <summary>防御入力</summary>
            DefenceInput = (1 << 3),
            // 4 and 5 are the unused bits; which of the two each takes is not known from the code.
            /// <summary>回避キャンセル</summary>
            RevAddCancel = (1 << 4),
            /// <summary>ホールド</summary>
            Hold = (1 << 5),
            /// <summary>ターゲット不可.</summary>
            NonTarget = (1 << 6),
            /// <summary>アーマー.</summary>
            TargetArmor = (1 << 7),
            /// <summary>ダメージを全無効にする.</summary>
            TargetNoDamage = (1 << 8),
            /// <summary>連続攻撃入力</summary>
            ContinuousInput = (1 << 9),
            /// <summary>シーケンス1攻撃入力</summary>
            SequenceInput = (1 << 10),
            /// <summary>無し.</summary>
            None = 0,
        }

        /// <summary>
        /// バースト情報
        /// </summary>
		struct BurstInfo
        {
            /// <summary>現在</summary>
            public int gauge;
            /// <summary>最大</summary>
            public int capacity;
            /// <summary>最大再計算用</summary>
            public float capacityRecp;
        }

        /// <summary>
        /// ハンターのアクションポリシー.
        /// </summary>
        [Flags] public enum ActionPolicy
        {
            /// <summary>キャンセル不可.</summary>
            NoCancelAction = (1 << 0),
            /// <summary>コンバインギアバースト実行準備中.</summary>
            CombineGearBurstReady = (1 << 1),
            /// <summary>防御アクション.</summary>
            GuardAction = (1 << 2),
            /// <summary>アクションを更新する.</summary>
            UpdateSpeed = (1 << 3),
            /// <summary>アクション開始.</summary>
            StartAction = (1 << 4),
            /// <summary>アクションを遅延する.</summary>
            HoldAction = (1 << 5),
            /// <summary>攻撃入力受付中.</summary>
            InputAttackAction = (1 << 6),
            /// <summary>走りでキャンセル可能.</summary>
            RunCancelable = (1 << 7),
            /// <summary>ハンマーのパワーアタック中.</summary>
            HammerPowerAttack = (1 << 8),
            /// <summary>無し.</summary>
            None = 0,
        }

        /// <summary>
        /// 武器ピンチのハンマー強化用情報
        /// </summary>
        public class HammerPowerGaugeParams
        {
            /// <summary>クールタイム開始時間.</summary>
            float startCoolTime;
            /// <summary>表示タイム開始時間.</summary>
            float startIndicatorTime;

            /// <summary>
            /// Listeners receive the gauge as a fraction of GaugeMax, or 0 when the placed amount
            /// is 0 or less.
            /// </summary>
            public OnGaugeChanged onGaugeChanged = new OnGaugeChanged();
            /// <summary>
            /// Listeners receive whether the request raised the stock, plus the stored stock after
            /// clamping.
            /// </summary>
            public OnStockChanged onStockChanged = new OnStockChanged();

            public class OnGaugeChanged : UnityEngine.Events.UnityEvent<float> { }
            public class OnStockChanged : UnityEngine.Events.UnityEvent<bool, int> { }

            /// <summary>一時的なゲージの受け渡し用</summary>
            int tmpGauge = 0;

            /// <summary>ゲージ現在値</summary>
            private int _gaugeValue = 0;
            /// <summary>
            /// Setting the gauge fills it in steps of at most GaugeMax, raising onGaugeChanged
            /// after each step and wrapping a full gauge back to 0. Example with GaugeMax 100,
            /// setting 250: the steps report 1.0, 1.0 and 0.5, and the gauge ends at 50.
            /// </summary>
            public int GaugeValue
            {
                get { return this._gaugeValue; }
                set
                {
                    // Nothing happens when the stock is at StockMax or the value equals the stored
                    // gauge. Because a full gauge is stored as 0, setting 0 after a wrap is
                    // ignored.
                    if (this.StockMax != this.StockValue && this._gaugeValue != value)
                    {
                        // The amount still to place starts as the value plus tmpGauge; the loop
                        // below only exits once tmpGauge is 0.
                        int tmpGaugeValue = value + tmpGauge;

                        while (true)
                        {
                            int gauge = 0;
                            int remainGauge;
                            // When GaugeMax is above 0 and more than GaugeMax remains, this step
                            // places exactly GaugeMax and moves the excess to tmpGauge for the
                            // next pass. Otherwise the whole remainder is placed and the loop ends
                            // after this pass.
                            if (this.GaugeMax > 0 && CalcGauge(tmpGaugeValue, out remainGauge))
                            {
                                gauge = tmpGaugeValue - remainGauge;
                                tmpGauge = remainGauge;
                                tmpGaugeValue = tmpGauge;
                            }
                            else
                            {
                                gauge = tmpGaugeValue;
                                tmpGauge = 0;
                            }

                            this._gaugeValue = gauge;
                            // The fraction is computed before the wrap below, so a full step
                            // reports 1.0 even though the stored value then becomes 0.
                            this.onGaugeChanged.Invoke(this._gaugeValue > 0 ? (float)this._gaugeValue / (float)this.GaugeMax : 0f);

                            // This check runs after the event, so if a listener raised StockValue
                            // to StockMax during it, the remaining overflow is dropped and the
                            // loop ends.
                            if (this.StockMax == this.StockValue)
                            {
                                tmpGauge = 0; //ストック数が最大の場合はゲージをためない
                            }

                            // A completely filled gauge is stored as 0, so after any pass of this
                            // loop the stored gauge never equals GaugeMax.
                            if (this._gaugeValue == this.GaugeMax)
                            {
                                this._gaugeValue = 0;
                            }

                            if (tmpGauge == 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>ストック現在値</summary>
            private int _stockValue = 0;
            public int StockValue
            {
                get { return this._stockValue; }
                set
                {
                    // Only a real change does anything. isAdd compares against the old stock
                    // before clamping, so a request above StockMax still reports an add. Example
                    // with StockMax 3 and stock 3: setting 5 keeps 3 and invokes (true, 3).
                    if (this._stockValue != value)
                    {
                        bool isAdd = value > this._stockValue;
                        // Only the upper bound is clamped; a value below 0 is stored as given.
                        this._stockValue = UnityEngine.Mathf.Min(this.StockMax, value);
                        this.onStockChanged.Invoke(isAdd, this._stockValue);
                    }
                }
            }

            /// <summary>ゲージ最大値</summary>
            public int GaugeMax { get; set; }
            /// <summary>ストック最大値</summary>
            public int StockMax { get; set; }
            /// <summary>クールタイム</summary>
            public float CoolTime { get; set; }
            /// <summary>表示タイム</summary>
            public float IndicatorTime { get; set; }

            /// <summary>
            /// クールタイムの開始
            /// </summary>
            public void StartCoolTime()
            {
                // Records the current Unity time as the reference for IsCoolTimeFinished.
                this.startCoolTime = UnityEngine.Time.time;
            }
            /// <summary>
            /// クールタイム終了チェック
            /// </summary>
            public bool IsCoolTimeFinished
            {
                get
                {
                    // True only once strictly more than CoolTime seconds have passed since
                    // StartCoolTime. Before any start the reference is 0, so it turns true once
                    // Time.time exceeds CoolTime.
                    return UnityEngine.Time.time > this.startCoolTime + this.CoolTime;
                }
            }
            /// <summary>
            /// 表示時間の開始
            /// </summary>
            public void StartIndicatorTime()
            {
                // Records the current Unity time as the reference for IsIndicatorTimeFinished.
                this.startIndicatorTime = UnityEngine.Time.time;
            }

            /// <summary>
            /// 表示時間の終了
            /// </summary>
            public bool IsIndicatorTimeFinished
            {
                get
                {
                    // Uses the same strict rule as the cool time, measured from StartIndicatorTime
                    // against IndicatorTime.
                    return UnityEngine.Time.time > this.startIndicatorTime + this.IndicatorTime;
                }
            }

            /// <summary>
            /// 現在のゲージから次のゲージへ渡すゲージ量を算出する
            /// </summary>
            /// <param name="next">ゲージ量</param>
            /// <param name="ext">あふれたゲージ量</param>
            /// <returns>あふれたか</returns>
            public bool CalcGauge(int next, out int ext)
            {
                // Only an amount strictly above GaugeMax overflows. With GaugeMax 100, next 130
                // gives ext 30 and true, while next 100 gives ext 0 and false.
                if (next > this.GaugeMax)
                {
                    ext = next - this.GaugeMax;
                    return true;
                }
                else
                {
                    ext = 0;
                    return false;
                }
            }
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="profile">ハンタープロフィール</param>
        /// <param name="weaponGimmickLevel">武器ギミックレベル</param>
        public HunterStatus(HunterProfile profile, int weaponGimmickLevel)
        {
            // Profile is assigned first because the orb filter, MaxLife and the burst setup below
            // all read it.
            this.Profile = profile;
            this.BiAttackIndex = Tuple<int, int>.Nil;
            this.NowAI = profile.hunterData.npcAiType;
            this.WeaponGimmickLevel = weaponGimmickLevel;
            this.OrbEffect = new OrbEffectFilter(this.Profile);
            // OrbLv comes from the filter created on the line above, so the filter must exist
            // first.
            this.OrbLv = this.OrbEffect.BiAttackFilter(0);
            // Uses the weapon's rarity when weapon base data exists, and otherwise the
            // rarityEffect value of BattleContext.Instance.
            this.RarityLv =  (null != profile.weaponBaseData) ? profile.weaponBaseData.rarity : BattleContext.Instance.rarityEffect;
            
            // burstInfos already exists here because field initializers run before the constructor
            // body. Each GearType gets its capacity from profile burst data, or 1 under the
            // HunterMax debug or tutorial flag, or else 0. A capacity of 0 can never count as
            // full.
            foreach (GearType gearType in Enum.GetValues(typeof(GearType)))
            {
                var gearBurstBaseData = profile.GetGearBurstBaseData(gearType);
                SetBurstCapacity(
                    gearType, 
                    (gearBurstBaseData != null) ? gearBurstBaseData.capacity :
                        (RpgDebugFlag.GetFlag(RpgDebugFlagType.HunterMax) ||
                         TutorialFlag.GetFlag(TutorialFlagType.HunterMax)) ? 1 : 0);
                SetBurstGauge(gearType, 0);
            }

            // Only the first monster burst entry is used. An empty list falls back to the same
            // flag rule as the gear bursts.
            var monsterBurstBaseData = profile.monsterBurstBaseData.Count > 0 ? profile.monsterBurstBaseData[0] : null;
            SetMonsterBurstCapacity((monsterBurstBaseData != null) ? monsterBurstBaseData.capacity :
                (RpgDebugFlag.GetFlag(RpgDebugFlagType.HunterMax) ||
                 TutorialFlag.GetFlag(TutorialFlagType.HunterMax)) ? 1 : 0);
            SetMonsterBurstGauge(0);

            // Rebirth comes last, once Profile is set, and fills life to 100% of MaxLife with
            // PrevLife matching it.
            Rebirth();
        }

        /// <summary>プロフィール.</summary>
        public HunterProfile Profile { get; private set; }

        /// <summary>属性操作用フィルター.</summary>
        public OrbEffectFilter OrbEffect { get; private set; }

        /// <summary>アクティビティを取得.</summary>
        public ActivityType Type { get { return this.Profile.type; } }

        /// <summary>武器種</summary>
        public BattleWeapon WeaponType { get { return this.Profile.option.weaponType; } }

        /// <summary>担当判定.</summary>
        public bool IsResponsible { get { return this.Profile.isResponsible; } }

        /// <summary>共闘情報</summary>
        public Data.BiAttackData BiAttackData { get { return Profile.biAttackData; } }

        /// <summary>
        /// 自分自身か.
        /// </summary>
        public bool IsMyOwn { get { return this.IsPlayer && this.IsResponsible; } }

        /// <summary>
        /// ユーザー操作か.
        /// </summary>
        public bool IsPlayer { get { return this.Type == ActivityType.Player; } }

        /// <summary>
        /// AI操作か.
        /// </summary>
        public bool IsAI { get { return this.Type == ActivityType.AI; } }

        /// <summary>生存判定(ライフが0でも生きてるとみなすデバックフラグがあった場合はtrueを返す））</summary>
        public bool IsAlive 
        {
            // Either HunterNoDead flag, debug or tutorial, makes the hunter count as alive
            // regardless of Life; otherwise Life must be above 0.
            get{ return RpgDebugFlag.GetFlag(RpgDebugFlagType.HunterNoDead) || TutorialFlag.GetFlag(TutorialFlagType.HunterNoDead) || this.Life > 0; }
        }

        /// <summary>
        /// 無敵中か.
        /// </summary>
        public bool IsInvincible { get { return (this.NowCapability & Capability.TargetNoDamage) != 0; } }

        /// <summary>
        /// 無敵時間.
        /// </summary>
        private float invincibleTime;
        /// <summary>
        /// Setting the time keeps TargetNoDamage in step: any positive value sets the flag, and 0
        /// or below clears it. Changing NowCapability directly does not touch this time.
        /// </summary>
        public float InvincibleTime
        {
            get
            {
                return this.invincibleTime;
            }
            set
            {
                this.invincibleTime = value;
                if (this.invincibleTime > 0.0f)
                {
                    this.NowCapability |= Capability.TargetNoDamage;
                }
                else
                {
                    this.NowCapability &= ~Capability.TargetNoDamage;
                }
            }
        }

        /// <summary>
        /// アーマー状態か.
        /// </summary>
        public bool IsArmor { get { return (this.NowCapability & Capability.TargetArmor) != 0; } }

        /// <summary>
        /// ガード中か.
        /// </summary>
        public bool IsGuard { get { return (this.NowActionPolicy & ActionPolicy.GuardAction) != 0; } }

        /// <summary>
        /// 最大ライフ.
        /// </summary>
        public Int64 MaxLife { get { return this.Profile.hunterData.hp; } }

        /// <summary>武器ゲージギミック</summary>
        public int WeaponGimmickLevel { get; private set; }

        /// <summary>
        /// 前のフレームのライフ.
        /// </summary>
        public Int64 PrevLife { get; private set; }

        /// <summary>
        /// ライフ.
        /// </summary>
        private Int64 life;
        public Int64 Life
        {
            get
            {
                return this.life;
            }
            set
            {
                // Every assignment, even of the same value, moves the old life into PrevLife, so
                // PrevLife holds the value from before the most recent write.
                this.PrevLife = this.life;
                this.life = value;
            }
        }

        /// <summary>
        /// ガード時間.
        /// </summary>
        public float GuardTime { get; set; }

        /// <summary>
        /// 現在のステータス情報.
        /// </summary>
        public Capability NowCapability { get; set; }

        /// <summary>
        /// アクションのポリシー.
        /// </summary>
        public ActionPolicy NowActionPolicy { get; set; }
        
        /// <summary>
        /// 初段の攻撃回数.
        /// </summary>
        public int FirstComboCount { get; set; }

        /// <summary>
        /// 入力された攻撃回数.
        /// </summary>
        public int InputComboCount { get; set; }

        /// <summary>
        /// 攻撃グレード.
        /// </summary>
        public int AttackGrade { get; set; }

        /// <summary>
        /// チャージパラメータ.
        /// </summary>
        public int ChargeParam { get; set; }

        /// <summary>
        /// 選択したスキルID.
        /// </summary>
        public int SkillSelectId { get; set; }

        /// <summary>
        /// 大砲内での選択id（モード選択）
        /// </summary>
        public int CannonModeSelectId { get; set; }

        /// <summary>
        /// トータルダメージ.
        /// </summary>
        public Int64 TotalDamage { get; set; }

        /// <summary>
        /// トータル回復.
        /// </summary>
        public Int64 TotalRecover { get; set; }

        /// <summary>
        /// トータルガード.
        /// </summary>
        public int TotalGuard { get; set; }

        /// <summary>
        /// トータルガードに成功した回数.
        /// </summary>
        public int TotalGuardNum { get; set; }

        /// <summary>
        /// トータルスタン.
        /// </summary>
        public int TotalStun { get; set; }

        /// <summary>
        /// 攻撃回数(通常＋特殊).
        /// </summary>
        public Int64 TotalDamageNum { get { return this.NormalDamageNum + this.SpecialDamageNum; } }

        /// <summary>
        /// 通常攻撃回数.
        /// </summary>
        public int NormalDamageNum { get; set; }

        /// <summary>
        /// 特殊攻撃回数.
        /// </summary>
        public int SpecialDamageNum { get; set; }

        /// <summary>
        /// パワー攻撃回数.
        /// </summary>
        public int PowerAttackNum { get; set; }

        /// <summary>
        /// チャージパワー攻撃回数.
        /// </summary>
        public int ChargePowerAttackNum { get; set; }

        /// <summary>
        /// バルク回数.
        /// </summary>
        public int BulkAttackNum { get; set; }

        /// <summary>
        /// バルク回数
        /// </summary>
        public int BulkAttackTapMax { get; set; }

        /// <summary>
        /// バルク回数
        /// </summary>
        public int BulkAttackTapNum { get; set; }

        /// <summary>
        /// マジック攻撃回数.
        /// </summary>
        public int MagicAttackNum { get; set; }

        /// <summary>
        /// ポーション発動回数.
        /// </summary>
        public int PotionInvokeNum { get; set; }
        
        /// <summary>
        /// カウンター成功回数.
        /// </summary>
        public int CounterSuccessNum { get; set; }
        
        /// <summary>
        /// ジャストカウンター成功回数.
        /// </summary>
        public int JustCounterSuccessNum { get; set; }

        /// <summary>
        /// ガードに失敗した回数.
        /// </summary>
        public int GuardFailureNum { get; set; }

        /// <summary>
        /// ガードに成功した回数.
        /// </summary>
        public int GuardSuccessNum { get; set; }

        /// <summary>
        /// 連続ガード成功回数.
        /// </summary>
        public int ContinuousGuardSuccessNum { get; set; }

        /// <summary>
        /// 最大連続ガード成功回数.
        /// </summary>
        public int MaxContinuousGuardSuccessNum { get; set; }

        /// <summary>
        /// 一つ前のガード成功フラグ.
        /// </summary>
        public bool OldGuardSuccess { get; set; }
                
        /// <summary>
        /// ジャストガード成功.
        /// </summary>
        public int JustGuardSuccessNum { get; set; }

        /// <summary>
        /// 連続ジャストガード成功回数.
        /// </summary>
        public int ContinuousJustGuardSuccessNum { get; set; }

        /// <summary>
        /// 最大連続ジャストガード成功回数.
        /// </summary>
        public int MaxContinuousJustGuardSuccessNum { get; set; }

        /// <summary>
        /// 一つ前のジャストガード成功フラグ.
        /// </summary>
        public bool OldJustGuardSuccess { get; set; }

        /// <summary>
        /// 適用したギアバーストのダメージ数.
        /// </summary>
        public int ApplyGearBurstDamageNum { get; set; }

        /// <summary>
        /// 適用したコンバインギアバーストのダメージ数.
        /// </summary>
        public int ApplyCombineGearBurstDamageNum { get; set; }

        /// <summary>
        /// 参加したコンバインギアバーストの数.
        /// </summary>
        public int JoinedCombineGearBurstNum { get; set; }

        /// <summary>
        /// バースト攻撃を適用した回数.
        /// </summary>
        public int ApplyMonsterBurstDamageNum { get; set; }

        /// <summary>
        /// バースト攻撃を適用した回数.
        /// </summary>
        public int ApplyCombineMonsterBurstDamageNum { get; set; }

        /// <summary>
        /// バースト攻撃を適用した回数.
        /// </summary>
        public int JoinedCombineMonsterBurstNum { get; set; }

        /// <summary>
        /// 死亡回数.
        /// </summary>
        public int DeadCount { get; set; }

        /// <summary>
        /// 一番ダメージを与えた数値.
        /// </summary>
        public Int64 MaxApplyDamage { get; private set; }

        /// <summary>
        /// 一番ダメージを与えたギアバースト.
        /// </summary>
        public Int64 MaxApplyGearBurstDamage { get; private set; }

        /// <summary>
        /// 一番ダメージを与えたバースト攻撃の数値.
        /// </summary>
        public Int64 MaxApplyMonsterBurstDamage { get; private set; }

        /// <summary>
        /// 剣装備攻撃力取得数.
        /// </summary>
        public int MaxSwordHoldingCount { get; set; }

        /// <summary>
        /// 弓攻撃5HIT数.
        /// </summary>
        public int BowSpecial5HitCount { get; set; }

        /// <summary>
        /// 弓攻撃10HIT数.
        /// </summary>
        public int BowSpecial10HitCount { get; set; }

        /// <summary>
        /// 弓攻撃15HIT数.
        /// </summary>
        public int BowSpecial15HitCount { get; set; }

        /// <summary>
        /// ハンマーチャージ後強化値参照数.
        /// </summary>
        public int HammerChargePowerCount { get; set; }

        /// <summary>
        /// 魔法剣攻撃力取得数.
        /// </summary>
        public int MagicSwordCount { get; set; }

        /// <summary>
        /// もがいた数.
        /// </summary>
        public int StruggleCount { get; set; }

        /// <summary>
        /// 累計ハートの取得量.
        /// </summary>
        public int TotalHeartNum { get; set; }

        /// <summary>
        /// オーブレベル.
        /// </summary>
        public int OrbLv { get; set; }

        /// <summary>
        /// レアリティレベル.
        /// </summary>
        public int RarityLv { get; set; }

        /// <summary>
        /// 共闘インデックス
        /// </summary>
        public Tuple<int, int> BiAttackIndex { get; set; }

        /// <summary>
        /// ジャストガードインジケーターを入れる.
        /// </summary>
        public bool IsJustGuard { get; set; }

        /// <summary>
        /// 捕獲状態
        /// </summary>
        public bool IsCaptured { get; set; }

        /// <summary>
        /// スペシャル(buttonB)押下状態
        /// </summary>
        public bool IsSpBlock { get; set; }

        /// <summary>
        /// ギアバースト(buttonA)押下状態
        /// </summary>
        public bool IsMonsterBurstBlock { get; set; }

        /// <summary>
        /// スペシャル(buttonB)ボタン押下判定
        /// </summary>
        public bool IsSpPress { get; set; }

        /// <summary>
        /// スペシャル(buttonB)ボタン押下トリガー判定
        /// </summary>
        public bool IsSpTrigger { get; set; }

        /// <summary>
        /// オペレーション(pushA)押下状態
        /// </summary>
        public bool IsOpBlock { get; set; }

        /// <summary>
        /// オペレーション(pushA)ボタン押下判定
        /// </summary>
        public bool IsOpPress { get; set; }

        /// <summary>
        /// ガード(防御スロット)ボタン押下判定
        /// </summary>
        public bool IsGdPress { get; set; }

        /// <summary>
        /// ダメージ回数.
        /// </summary>
        public Int64 DamageCount { get; set; }

        /// <summary>
        ///  設置可能な防御フィールドの数
        /// </summary>
        public int ConditionShieldCount { get; set; }
        //============================================================
        // AI用パラメータ
        //============================================================

        /// <summary>
        /// 現在使用しているAI
        /// </summary>
        public int NowAI { get; set; }

        /// <summary>
        /// 行動フィルタリング用ID
        /// </summary>
        public int ActionFilterId { get; set; }

        /// <summary>
        /// コンボ回数
        /// </summary>
        public int _comboCount { get; set; }
        
        /// <summary>
        /// 大砲のスキルの結果カウント
        /// </summary>
        public int CannonPerfectNum { get; set; }
        /// <summary>
        /// Counts for the other two cannon skill results, kept alongside CannonPerfectNum.
        /// </summary>
        public int CannonGoodNum { get; set; }
        public int CannonBadNum { get; set; }

        /// <summary>
        /// ハンマー強化用データ
        /// </summary>
        public HammerPowerGaugeParams HammerSpecialData { get; set; }

        /// <summary>
        /// 剣の舞攻撃発動回数
        /// </summary>
        public int BladespillAttackNum { get; set; }

        /// <summary>
        /// ライフを回復します.
        /// </summary>
        public void Rebirth(int rate = 100)
        {
            // Life becomes rate percent of MaxLife, truncated. With MaxLife 1000 and rate 50, Life
            // becomes 500.
            this.Life = this.GetMaxLifeWithRate(rate);
            // The Life setter has just stored the old life in PrevLife; overwriting it here makes
            // both start equal.
            this.PrevLife = this.Life;
        }

        /// <summary>
        /// 現在のライフの割合を取得.
        /// </summary>
        /// <returns>割合.</returns>
        public int GetLifeRate()
        {
            // A MaxLife of 0 returns 0 instead of dividing by zero.
            if (this.MaxLife == 0)
            {
                return 0;
            }
            // Gives an integer percentage truncated toward zero, with the multiply done in Int64.
            // Life 333 of 1000 gives 33.
            return (int)((this.Life * 100) / this.MaxLife);
        }

        /// <summary>
        /// 現在のライフの値をレートで取得する.
        /// </summary>
        /// <param name="rate">レート.</param>
        /// <param name="denom">分母の値.</param>
        /// <returns>ライフの値.</returns>
        public long GetLifeWithRate(long rate, int denom = 100)
        {
            // A denominator of 0 returns 0.
            if (denom == 0)
            {
                return 0;
            }
            // Example: Life 1000 with rate 25 and the default denominator 100 gives 250; results
            // truncate toward zero.
            return (this.Life * rate) / denom;
        }

        /// <summary>
        /// 最大ライフの値をレートで取得する.
        /// </summary>
        /// <param name="rate">レート.</param>
        /// <param name="denom">分母の値.</param>
        /// <returns>最大ライフの値.</returns>
        public long GetMaxLifeWithRate(long rate, int denom = 100)
        {
            if (denom == 0)
            {
                return 0;
            }
            // Applies the same scaling to MaxLife; Rebirth uses it with its rate.
            return (this.MaxLife * rate) / denom;
        }

        /// <summary>
        /// 一番ダメージを与えた事を判定し与えたダメージ値を保持する.
        /// /// </summary>
        /// <param name="damage">ダメージ.</param>
        public void UpdateMaxApplyDamage(long damage)
        {
            // Only a strictly larger damage replaces the record. The record starts at 0, so zero
            // or negative damage is never stored.
            if (this.MaxApplyDamage < damage)
            {
                this.MaxApplyDamage = damage;
            }
        }

        public void UpdateMaxApplyGearBurstDamage(long damage)
        {
            // Uses the same strictly-greater rule for the largest gear burst damage.
            if (this.MaxApplyGearBurstDamage < damage)
            {
                this.MaxApplyGearBurstDamage = damage;
            }
        }
        //////////////////////////ギアバースト関連//////////////////////////

        /// <summary>
        /// ギアバーストのレートを取得する.
        /// </summary>
        /// <returns>レート.</returns>
        public float GetBurstRate(GearType gearType)
        {
            // The GearType value indexes burstInfos directly. The array has one slot per GearType
            // name, so each value must lie between 0 and that count minus 1.
            int num = (int)gearType;
            // A gauge at or above a positive capacity reports exactly 1.0. This also covers a
            // gauge pushed past capacity through SetBurstGauge.
            if (this.burstInfos[num].capacity > 0 && this.burstInfos[num].gauge >= this.burstInfos[num].capacity)
            {
                return 1.0f;
            }
            // Otherwise the rate is the gauge times the stored reciprocal: gauge 30 with capacity
            // 120 gives 0.25. With capacity 0 the reciprocal is 0, so the rate is 0.
            return this.burstInfos[num].gauge * this.burstInfos[num].capacityRecp;
        }

        /// <summary>
        /// バーストの容量.
        /// </summary>
        /// <returns>容量.</returns>
        public int GetBurstCapacity(GearType gearType)
        {
            int num = (int)gearType;
            return this.burstInfos[num].capacity;
        }

        /// <summary>
        /// バーストの容量を設定する.
        /// </summary>
        /// <returns>容量.</returns>
        public void SetBurstCapacity(GearType gearType, int value)
        {
            int num = (int)gearType;

            // Only a positive capacity is stored along with its reciprocal; zero or negative
            // becomes capacity 0 and reciprocal 0. The current gauge is not clamped to the new
            // capacity.
            if (value > 0)
            {
                // burstInfos holds structs, and writing through the array element changes the
                // stored entry in place.
                this.burstInfos[num].capacity = value;
                this.burstInfos[num].capacityRecp = 1.0f / value;
            }
            else
            {
                this.burstInfos[num].capacity = 0;
                this.burstInfos[num].capacityRecp = 0.0f;
            }
        }

        /// <summary>
        /// ギアバーストゲージ.
        /// </summary>
        /// <returns>容量.</returns>
        public int GetBurstGauge(GearType gearType)
        {
            int num = (int)gearType;
            return this.burstInfos[num].gauge;
        }

        /// <summary>
        /// ギアバーストゲージを設定する.
        /// </summary>
        /// <param name="value">値.</param>
        public void SetBurstGauge(GearType gearType, int value)
        {
            int num = (int)gearType;
            // The value is stored as given with no clamping, unlike AddBurstGauge.
            this.burstInfos[num].gauge = value;
        }

        /// <summary>
        /// ギアバーストゲージを最大にする.
        /// </summary>
        public void SetBurstGaugeMax(GearType gearType)
        {
            int num = (int)gearType;
            // Sets the gauge to the capacity, so a gear with capacity 0 gets gauge 0 and still
            // does not count as full.
            this.burstInfos[num].gauge = this.burstInfos[num].capacity;
        }

        /// <summary>
        /// ギアバーストゲージを加算する.
        /// </summary>
        /// <param name="value">値.</param>
        public void AddBurstGauge(GearType gearType, int value)
        {
            int num = (int)gearType;
            // The sum is clamped to 0..capacity: gauge 90 with capacity 100 plus 25 gives 100, and
            // minus 200 gives 0. With capacity 0 the gauge always ends at 0.
            this.burstInfos[num].gauge = UnityEngine.Mathf.Clamp(this.burstInfos[num].gauge + value, 0, this.burstInfos[num].capacity);
        }

        /// <summary>
        /// ギアバーストゲージが最大かどうか判定する.
        /// </summary>
        /// <returns>結果.</returns>
        public bool IsMaxBurstGauge(GearType gearType)
        {
            int num = (int)gearType;
            // Full means a positive capacity and a gauge not below it, so capacity 0 never counts
            // as full.
            return this.burstInfos[num].capacity > 0 && !(this.burstInfos[num].gauge < this.burstInfos[num].capacity);
        }

        //////////////////////////バースト攻撃関連//////////////////////////

        /// <summary>
        /// 一番ダメージを与えたバースト攻撃を判定し与えたダメージ値を保持する.
        /// /// </summary>
        /// <param name="damage">ダメージ.</param>
        public void UpdateMaxApplyMonsterBurstDamage(long damage)
        {
            if (this.MaxApplyMonsterBurstDamage < damage)
            {
                // Uses the same strictly-greater rule for the monster burst record.
                this.MaxApplyMonsterBurstDamage = damage;
            }
        }

        /// <summary>
        /// バースト攻撃のレートを取得する.
        /// </summary>
        /// <returns>レート.</returns>
        public float GetMonsterBurstRate()
        {
            // Follows the same rules as GetBurstRate, applied to the single monster burst gauge.
            if (this.monsterBurstInfo.capacity > 0 && this.monsterBurstInfo.gauge >= this.monsterBurstInfo.capacity)
            {
                return 1.0f;
            }
            return this.monsterBurstInfo.gauge * this.monsterBurstInfo.capacityRecp;
        }

        /// <summary>
        /// バースト攻撃のキャパシティを取得する.
        /// </summary>
        /// <returns>容量.</returns>
        public int GetMonsterBurstCapacity()
        {
            return this.monsterBurstInfo.capacity;
        }

        /// <summary>
        /// バースト攻撃の容量を設定する.
        /// </summary>
        /// <returns>容量.</returns>
        public void SetMonsterBurstCapacity(int value)
        {
            // Uses the same storage rule as SetBurstCapacity: non-positive values become capacity
            // 0 with reciprocal 0.
            if (value > 0)
            {
                this.monsterBurstInfo.capacity = value;
                this.monsterBurstInfo.capacityRecp = 1.0f / value;
            }
            else
            {
                this.monsterBurstInfo.capacity = 0;
                this.monsterBurstInfo.capacityRecp = 0.0f;
            }
        }

        /// <summary>
        /// バースト攻撃ゲージ.
        /// </summary>
        /// <returns>容量.</returns>
        public int GetMonsterBurstGauge()
        {
            return this.monsterBurstInfo.gauge;
        }

        /// <summary>
        /// バースト攻撃ゲージを設定する.
        /// </summary>
        /// <param name="value">値.</param>
        public void SetMonsterBurstGauge(int value)
        {
            // The value is stored unclamped, unlike AddMonsterBurstGauge.
            this.monsterBurstInfo.gauge = value;
        }

        /// <summary>
        /// バースト攻撃ゲージを最大にする.
        /// </summary>
        public void SetMonsterBurstGaugeMax()
        {
            this.monsterBurstInfo.gauge = this.monsterBurstInfo.capacity;
        }

        /// <summary>
        /// バースト攻撃ゲージが最大かどうか判定する.
        /// </summary>
        /// <returns>結果.</returns>
        public bool IsMaxMonsterBurstGauge()
        {
            // Full requires a positive capacity, as for the gear bursts.
            return this.monsterBurstInfo.capacity > 0 && !(this.monsterBurstInfo.gauge < this.monsterBurstInfo.capacity);
        }

        /// <summary>
        /// バースト攻撃ゲージを加算する.
        /// </summary>
        /// <param name="value">値.</param>
        public void AddMonsterBurstGauge(int value)
        {
            // Clamped to 0..capacity, the same way as AddBurstGauge.
            this.monsterBurstInfo.gauge = UnityEngine.Mathf.Clamp(this.monsterBurstInfo.gauge + value, 0, this.monsterBurstInfo.capacity);
        }

        /// <summary>
        /// ギアバースト用データ.
        /// </summary>
        private BurstInfo[] burstInfos = new BurstInfo[Enum.GetNames(typeof(GearType)).Length];

        /// <summary>
        /// バースト攻撃用データ.
        /// </summary>
        private BurstInfo monsterBurstInfo = new BurstInfo();

        /// <summary>
        /// コンボスペシャル攻撃回数.
        /// </summary>
        public int[] ComboSpAttackCount = new int[6];
    }
}

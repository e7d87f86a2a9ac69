/*
 * Drives a computer-controlled hunter each frame. MakeActTable turns the hunter's combo table into
 * rows of action types. ControlAction then either answers an incoming monster attack with a guard
 * or lance counter, or steps through the current row. After that it lets a ready gear burst
 * override whatever was chosen, and hands the operation to the three-argument DecideAction.
 * OnNoticeBeforeMonsterAttack arms a guard countdown and rolls which guard to use, and
 * ControlAction consumes those rolls on later frames. All attack modes share the step index, frame
 * counter, row number and operation, and MakeActTable has to run before any of them because they
 * index attackTableList.
 */
using Rpg.Battle.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rpg.Battle.Activity
{
    /// <summary>
    /// AIハンターの行動を決めるクラス
    /// </summary>
    public class AIHunterActivity : HunterActivity
    {
        // 行動パターン
        private enum ActiveType
        {
            /// <summary>
            /// Numbering starts at 1, so a default ActiveType of 0 matches no case in DecideAction
            /// or GuardTypeSelect and does nothing there.
            /// </summary>
            ACTIVE_HIGH_DAMAGE = 1,
            ACTIVE_NORMAL,
            ACTIVE_HIGH_COMBO,
            ACTIVE_AVOID,
        }

        /// <summary>
        /// Index of the next step inside attackTableList[actTblNum]; reset to 0 when a row finishes
        /// or a guard is chosen.
        /// </summary>
        private int attackCnt = 0;
        /// <summary>
        /// Seconds left before a pending guard expires; set by OnNoticeBeforeMonsterAttack and
        /// counted down by Time.deltaTime in ControlAction.
        /// </summary>
        private float guardTime = 0f;
        /// <summary>
        /// Shared timer: the attack modes add 1 per call and compare it with 30 / speed, while
        /// AvoidHighValue adds Time.deltaTime and treats it as seconds; GuardTypeSelect reads it to
        /// pick an avoid-mode band.
        /// </summary>
        private float ActTime = 0;
        /// <summary>
        /// Increases for the just-guard and normal-guard percentages in ACTIVE_AVOID, indexed by
        /// ActTime band: 0 to 4.99, 5 to 9.99, and anything else.
        /// </summary>
        private int[] incJustPer = { 5, 2, 0 };
        private int[] incNormPer = { 30, 15, 5 };
        /// <summary>
        /// Two-phase flag: in ComboHighValue it marks that a charged release has been issued, in
        /// AvoidHighValue that the cycle is in its attack half.
        /// </summary>
        private bool atkFlag;

        /// <summary>
        /// 入力操作構造体
        /// </summary>
        private struct input_command
        {
            public RpgOperationType type;   // 入力タイプ
            public int buttonNo;            // ボタン番号
            /// <summary>
            /// 入力コマンド構造体コンストラクタ
            /// </summary>
            /// <param name="t">入力タイプ</param>
            /// <param name="b">ボタン番号</param>
            public input_command(RpgOperationType t, int b)
            {
                this.type = t;
                this.buttonNo = b;
            }
        };

        /// <summary>
        /// ControlAction replaces this with a new instance on every call, so values set on an
        /// earlier frame are not submitted again.
        /// </summary>
        private RpgOperationInfo operation = new RpgOperationInfo();

        /// <summary>
        /// Mode for the current frame; GuardTypeSelect reads the value left by the most recent
        /// ControlAction call.
        /// </summary>
        private ActiveType actType;

        // ガードするかしないか
        private bool isJustGuard;
        /// <summary>
        /// GuardTypeSelect only ever sets these to true; ControlAction clears all three, with the
        /// countdown, as soon as any monster is not in the "OnAttack" state.
        /// </summary>
        private bool isNormalGuard;
        private bool isLanceCounter;
        /// <summary>
        /// Percent chance of a lance counter, chosen on every ControlAction call from the hunter's
        /// HP band.
        /// </summary>
        private int perCounter;
        /*----------------------*/
        // ガードカウントダウンフラグ
        private bool isGuardCntdown;

        // ガードパーセント
        private int perJustGuard = 20;
        /// <summary>
        /// Both percentages persist across notices: GuardTypeSelect clamps them, adds mode and
        /// player-history bonuses and stores the result, so bonuses build up from one monster
        /// attack to the next within the clamp limits.
        /// </summary>
        private int perNormalGuard = 20;
        /*----------------------*/

        // 攻撃タイプテーブル
        private BiAttackData.ActionType[][] attackTableList;

        // 現在実行中のテーブル番号
        private int actTblNum;

        // ハンターの攻撃モーション数
        private int baseTblLen;

        /// <summary>
        /// ActTableの作成
        /// </summary>
        public void MakeActTable(Hunter hunter)
        {
            // comboTable[0] supplies the rank steps, comboTable[1] the charge steps, and
            // comboTable[2] onward one block per orb level. The table therefore needs at least 2 +
            // orbLv entries, and comboTable[0].infos needs more than rarityLv items.
            BiAttackData.ComboList[] comboTable = hunter.Status.BiAttackData.ComboTable;
            int orbLv = hunter.Status.OrbLv;
            int rarityLv = hunter.Status.RarityLv;
            // tmpList1 collects the finished rows; tmpList2 is scratch space for the row being
            // built and is cleared after each row.
            List<BiAttackData.ActionType[]> tmpList1 = new List<BiAttackData.ActionType[]>();
            List<BiAttackData.ActionType> tmpList2 = new List<BiAttackData.ActionType>();
            // Rank rows grow one step at a time from infos[1]: with rarityLv 3 they are [i1], [i1,
            // i2] and [i1, i2, i3]. They are only building blocks and are not themselves stored in
            // attackTableList.
            List<BiAttackData.ActionType[]> baseAttackTable = new List<BiAttackData.ActionType[]>();
            int combo1Num = 0;
            // Num is the rank index in the first loop; from the charge section on it always equals
            // tmpList1.Count, which the orb section relies on when it reads tmpList1[Num -
            // attackTable.Length].
            int Num = 0;

            // 各ランクのベース攻撃を格納する
            for (int r = 0; r < rarityLv; r++)
            {
                // ランクの配列は、複数の入力タイプを組み合わせた攻撃のみで構成する。
                if (Num == 0)
                {
                    // ランク１の攻撃のみ
                    tmpList2.Add(comboTable[combo1Num].infos[1].actionType);
                }
                else
                {
                    // ランク２・３の攻撃は一つ前のランクの攻撃モーションを利用する
                    for (int p = 0; p < baseAttackTable[Num - 1].Length; p++)
                    {
                        tmpList2.Add(baseAttackTable[Num - 1][p]);
                    }
                    tmpList2.Add(comboTable[combo1Num].infos[Num + 1].actionType);
                }

                // テーブルにまとめる
                baseAttackTable.Add(tmpList2.ToArray());
                Num += 1;
                tmpList2.Clear();
            }
            BiAttackData.ActionType[][] attackTable = baseAttackTable.ToArray();
            // baseTblLen equals rarityLv, the number of rank rows; ComboHighValue steps through
            // attackTableList in strides of it.
            baseTblLen = attackTable.Length;
            /*---------------*/
            // 各ランクの溜め攻撃を格納する
            Num = 0;
            // From here combo1Num is 1, so comboTable[combo1Num] and comboTable[1] name the same
            // entry in both charge loops.
            combo1Num += 1;
            //溜め攻撃にランク１を格納する
            for (int h = 0; h <= comboTable[combo1Num].infos.Length; h++)
            {
                // The outer loop runs infos.Length + 1 times, and each pass adds a row made of
                // every action in comboTable[1], so attackTableList begins with charge-only rows.
                for (int k = 0; k < comboTable[combo1Num].infos.Length; k++)
                {
                    tmpList2.Add(comboTable[1].infos[k].actionType);
                }
                tmpList1.Add(tmpList2.ToArray());
                Num += 1;
                tmpList2.Clear();
            }
            //溜め攻撃にランク１以上を格納する
            for (int r = 0; r < attackTable.Length; r++)
            {
                // Each rank row followed by the full charge chain gives rarityLv rows, which the
                // first orb level then extends.
                for (int c = 0; c < attackTable[r].Length; c++)
                {
                    tmpList2.Add(attackTable[r][c]);
                }
                for (int k = 0; k < comboTable[1].infos.Length; k++)
                {
                    tmpList2.Add(comboTable[combo1Num].infos[k].actionType);
                }
                Num += 1;
                tmpList1.Add(tmpList2.ToArray());
                tmpList2.Clear();
            }
            /*---------------*/
            combo1Num += 1;
            // 各オーブレベル毎のコンボ攻撃を格納する
            for (int o = 0; o < orbLv; o++)
            {
                // ダガーの場合
                if (hunter.Status.Profile.option.weaponType == BattleWeapon.Dagger)
                {
                    // Each orb level reads the newest rarityLv rows; the read index moves forward
                    // by one as each row is added. A copy of each row gets this orb combo's steps
                    // appended, and daggers append every step but the last.
                    for (int e = 0; e < attackTable.Length; e++)
                    {
                        for (int f = 0; f < tmpList1[Num - attackTable.Length].Length; f++)
                        {
                            tmpList2.Add(tmpList1[Num - attackTable.Length][f]);
                        }
                        for (int k = 0; k < comboTable[combo1Num].infos.Length - 1; k++)
                        {
                            tmpList2.Add(comboTable[combo1Num].infos[k].actionType);
                        }
                        Num += 1;
                        tmpList1.Add(tmpList2.ToArray());
                        tmpList2.Clear();
                    }
                    int tmpArray = 0;
                    // One extra dagger row copies the newest row and swaps its final step for the
                    // orb combo's last step. It also adds one to Num, so the next orb level's
                    // window of rarityLv rows starts one row later.
                    for (int r = 0; r < tmpList1[Num - 1].Length; r++)
                    {
                        tmpList2.Add(tmpList1[Num - 1][r]);
                        tmpArray += 1;
                    }
                    tmpList2.Remove(tmpList2[tmpList2.Count - 1]);
                    tmpList2.Add(comboTable[combo1Num].infos[comboTable[combo1Num].infos.Length - 1].actionType);
                    tmpList1.Add(tmpList2.ToArray());
                    tmpList2.Clear();
                    Num += 1;
                    // combo1Num advances once per orb level in both branches, so level o reads
                    // comboTable[2 + o].
                    combo1Num += 1;
                }
                else
                {
                    // Example without a dagger: with rarityLv 2 and newest rows A and B, level 1
                    // adds A+C2 and B+C2, and level 2 extends those two with C3.
                    for (int e = 0; e < attackTable.Length; e++)
                    {
                        for (int f = 0; f < tmpList1[Num - attackTable.Length].Length; f++)
                        {
                            tmpList2.Add(tmpList1[Num - attackTable.Length][f]);
                        }
                        for (int k = 0; k < comboTable[combo1Num].infos.Length; k++)
                        {
                            tmpList2.Add(comboTable[combo1Num].infos[k].actionType);
                        }

                        Num += 1;
                        tmpList1.Add(tmpList2.ToArray());
                        tmpList2.Clear();
                    }
                    combo1Num += 1;
                }
            }

            // Row order is charge-only rows, then rank-plus-charge rows, then the orb blocks. The
            // last row is therefore the final orb-level row, or the top rank-plus-charge row when
            // orbLv is 0. The integer Random.Range below excludes its upper bound, so the starting
            // row is never the last one: with 10 rows it is 0 to 8.
            attackTableList = tmpList1.ToArray();

            // 攻撃テーブルをランダムで
            actTblNum = UnityEngine.Random.Range(0, attackTableList.Length - 1);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AIHunterActivity()
        {
            // Resets the operation and both guard percentages to 20, the same values the field
            // initialisers give.
            operation = new RpgOperationInfo();
            perJustGuard = 20;
            perNormalGuard = 20;
        }

        /// <summary>
        /// AIの行動を決める処理
        /// </summary>
        /// <param name="battleMaster">バトルマスター</param>
        /// <param name="hunter">ハンター</param>
        public override void ControlAction(BattleMaster battleMaster, Hunter hunter)
        {
            BattleRules rule = BattleRules.Instance;

            // フラグがONの時は、何もしない。
            if (RpgDebugFlag.GetFlag(RpgDebugFlagType.AIHunterActivityOff) == true)
            {
                // Returning here also skips the guard countdown and all attack timers, so the AI
                // state stays frozen while the debug flag is set.
                return;
            }

            // デフォルトの行動（追尾攻撃）をセットする
            actType = ActiveType.ACTIVE_NORMAL;
            operation = new RpgOperationInfo();

            Hunter user = battleMaster.GetBattler(hunter.Id) as Hunter;
            HunterStatus status = user.Status;

            // Becomes true when any monster is not attacking; it stays false when every monster is
            // attacking or MonsterList is empty.
            bool isInvariable = false;

            // Cleared on every call; only the guard branch below sets status.IsJustGuard to true
            // again.
            hunter.Status.IsJustGuard = false;

            // HP依存カウンター値の設定
            if (status.Life <= status.MaxLife && status.Life > status.MaxLife * rule.npcCounterRange[1])
            {
                // Bands run from the top. Life above MaxLife * npcCounterRange[1] uses
                // npcCounterProbability[0], and each lower boundary selects the next probability.
                // Life at or below range[3] falls to probability[3], and so does Life above
                // MaxLife, which fails the first test.
                perCounter = rule.npcCounterProbability[0];
            }
            else if (status.Life <= status.MaxLife * rule.npcCounterRange[1] && status.Life > status.MaxLife * rule.npcCounterRange[2])
            {
                perCounter = rule.npcCounterProbability[1];
            }
            else if (status.Life <= status.MaxLife * rule.npcCounterRange[2] && status.Life > status.MaxLife * rule.npcCounterRange[3])
            {
                perCounter = rule.npcCounterProbability[2];
            }
            else
            {
                perCounter = rule.npcCounterProbability[3];
            }

            // 攻撃中のモンスターを最後カウントまで攻撃を続ける。
            foreach (Battler monster in battleMaster.MonsterList)
            {
                if (monster.NowState != "OnAttack")
                {
                    // Leaving the attack window drops any rolled guard or counter and stops the
                    // countdown.
                    isInvariable = true;

                    // ガードフラグの初期化
                    this.isNormalGuard = false;
                    this.isJustGuard = false;
                    this.isLanceCounter = false;
                    this.isGuardCntdown = false;
                    break;
                }
            }

            if (this.isGuardCntdown == true || hunter.Status.IsGuard == true)
            {
                // The countdown also runs while the hunter is already guarding. Once guardTime
                // drops below zero, the fresh, empty operation is submitted and the rest of the
                // call is skipped, including the gear burst check.
                this.guardTime -= Time.deltaTime;
                if (this.guardTime < 0.0f)
                {
                    this.isGuardCntdown = false;
                    DecideAction(battleMaster, hunter, this.operation);
                    return;
                }
            }

            // モンスターの攻撃中判定
            if (isInvariable == false && this.isGuardCntdown == true)
            {
                // Guards and counters are used only while every monster is attacking and the
                // countdown is live. If no roll succeeded, the operation stays empty for this call
                // apart from a possible gear burst.
                if (status.Profile.option.weaponType == BattleWeapon.Lance)
                {
                    if (this.isLanceCounter)
                    {
                        // Lances answer with button 2 instead of guarding and drop both guard
                        // flags; isLanceCounter itself stays set until a monster leaves its
                        // attack.
                        this.operation.type = RpgOperationType.Attack;
                        this.operation.buttonNo = 2;
                        this.isNormalGuard = false;
                        isJustGuard = isNormalGuard = false;
                    }
                }
                else
                {
                    if (isJustGuard)
                    {
                        this.operation.type = RpgOperationType.Guard;
                        this.operation.buttonNo = 0;
                        // Guarding restarts the current attack row from its first step.
                        this.attackCnt = 0;
                        status.IsJustGuard = true;
                    }
                    else if (this.isNormalGuard)
                    {
                        this.operation.type = RpgOperationType.Guard;
                        this.operation.buttonNo = 0;
                        this.attackCnt = 0;
                        status.IsJustGuard = false;
                    }
                }
            }
            // モンスター側が攻撃中か起動
            else
            {
                // At 20% HP or more the mode depends on the monsters: all of them attacking
                // without a live countdown keeps ACTIVE_NORMAL, and any idle one switches to
                // ACTIVE_HIGH_DAMAGE. Below 20% the mode is always ACTIVE_NORMAL; with MaxLife
                // 1000, Life 150 is under 200 and stays normal.
                if (status.Life >= status.MaxLife * 0.2f)
                {
                    this.actType = (isInvariable == false) ? ActiveType.ACTIVE_NORMAL : ActiveType.ACTIVE_HIGH_DAMAGE;
                }
                else
                {
                    this.actType = ActiveType.ACTIVE_NORMAL;
                }
                DecideAction(hunter, battleMaster);

            }

            // ギアバーストの判定
            IsGearBurst(hunter);

            // IsGearBurst runs after the guard and attack choices, so a ready gear burst
            // overwrites them before the operation is submitted.
            DecideAction(battleMaster, hunter, this.operation);
        }

        /// <summary>
        /// モンスターの攻撃時間を受け取ってガードの行動を作成する
        /// </summary>
        /// <param name="attackTime">モンスターの攻撃時間</param>
        public void OnNoticeBeforeMonsterAttack(float attackTime)
        {
            // The guard window lasts one second past the monster's attack time: an attack time of
            // 1.5 gives 2.5 seconds. GuardTypeSelect tests this new guardTime, so any non-negative
            // attack time lands in its just-guard branch.
            this.guardTime = attackTime + 1.0f;
            this.isGuardCntdown = true;
            GuardTypeSelect();
        }

        /// <summary>
        /// 行動プランを決める
        /// </summary>
        /// <param name="hunter">ハンター</param>
        /// <param name="battleMaster">バトルマスター</param>
        private void DecideAction(Hunter hunter, BattleMaster battleMaster)
        {
            // ACTIVE_AVOID runs only the timed guard and attack cycle and never reads the attack
            // table.
            switch (this.actType)
            {
                case ActiveType.ACTIVE_HIGH_DAMAGE:
                    DamageHighValue(hunter, battleMaster);
                    break;
                case ActiveType.ACTIVE_NORMAL:
                    NormalAttack(hunter, battleMaster);
                    break;
                case ActiveType.ACTIVE_HIGH_COMBO:
                    ComboHighValue(hunter, battleMaster);
                    break;
                case ActiveType.ACTIVE_AVOID:
                    AvoidHighValue(hunter);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 普通の攻撃
        /// </summary>
        /// <param name="hunter">ハンター</param>
        /// <param name="battleMaster">バトルマスター</param>
        private void NormalAttack(Hunter hunter, BattleMaster battleMaster)
        {
            // The step's speed sets how many calls it lasts: the step advances once ActTime
            // exceeds 30 / speed and the hunter has no queued action. At speed 1.5 the limit is
            // 20, so ActTime climbs to 21 and the step advances on the next call with NextAction
            // 0.
            BiAttackData.ParamInfo param = hunter.Status.BiAttackData.GetParam(this.attackTableList[this.actTblNum][this.attackCnt]);

            //主にプレイヤーが使うことを前提に作られたgetComboSpeedだが
            //速さという意味でNPC・プレイヤー双方に作用させられる
            if (this.ActTime > 30f / param.speed)
            {
                if (hunter.NextAction == 0)
                {
                    this.ActTime = 0f;
                    this.attackCnt += 1;
                }
            }
            else { ActTime += 1f; }

            // After the final step the row restarts at 0, and any row may come next, the last one
            // included, because Range(0, Length) covers every index.
            if (this.attackCnt >= this.attackTableList[this.actTblNum].Length)
            {
                this.ActTime = 0f;
                this.attackCnt = 0;
                this.actTblNum = UnityEngine.Random.Range(0, this.attackTableList.Length);
            }

            // A new operation is chosen only when the hunter has no queued action; otherwise the
            // operation stays empty for this call.
            if (hunter.NextAction == 0)
            {
                SelectAction(hunter, battleMaster);
            }
        }

        /// <summary>
        /// 威力特化
        /// </summary>
        private void DamageHighValue(Hunter hunter, BattleMaster battleMaster)
        {
            // Always plays the last row of attackTableList, which MakeActTable builds from the top
            // rank and every orb level.
            BattleRules rule = BattleRules.Instance;
            //威力特化テーブルナンバー(防御以外の最大ダメージ)
            this.actTblNum = this.attackTableList.Length - 1;

            //主にプレイヤーが使うことを前提に作られたgetComboSpeedだが
            //速さという意味でNPC・プレイヤー双方に作用させられる
            BiAttackData.ParamInfo param = hunter.Status.BiAttackData.GetParam(this.attackTableList[this.actTblNum][this.attackCnt]);
            if (this.ActTime > 30f / param.speed)
            {
                // A dagger's Attack07 step waits for the charge: it advances once AttackGrade
                // reaches holdingMaxCount, without checking NextAction. Every other step needs
                // NextAction to be 0.
                if (hunter.Status.Profile.option.weaponType == BattleWeapon.Dagger && this.attackTableList[this.actTblNum][this.attackCnt] == BiAttackData.ActionType.Attack07)
                {
                    // 溜めの順位の攻撃を行うとき
                    if (hunter.Status.AttackGrade >= rule.holdingMaxCount)
                    {
                        this.attackCnt += 1;
                        this.ActTime = 0f;
                    }
                }
                else
                {
                    if (hunter.NextAction == 0)
                    {
                        this.attackCnt += 1;
                        this.ActTime = 0f;
                    }
                }
            }
            else { ActTime += 1f; }

            // Finishing the row starts it again from step 0, so this mode never moves to another
            // row.
            if (this.attackCnt >= this.attackTableList[this.actTblNum].Length || this.actTblNum != this.attackTableList.Length - 1)
            {
                this.ActTime = 0f;
                this.attackCnt = 0;
                this.actTblNum = this.attackTableList.Length - 1;
            }

            if (hunter.NextAction == 0)
            {
                SelectAction(hunter, battleMaster);
            }
        }

        /// <summary>
        /// コンボ最大特化
        /// </summary>
        private void ComboHighValue(Hunter hunter, BattleMaster battleMaster)
        {
            BiAttackData.ParamInfo param = hunter.Status.BiAttackData.GetParam(this.attackTableList[this.actTblNum][this.attackCnt]);

            //主にプレイヤーが使うことを前提に作られたgetComboSpeedだが
            //速さという意味でNPC・プレイヤー双方に作用させられる
            if (this.ActTime > 30f / param.speed)
            {
                //ハンマー、弓の溜め攻撃の時に初手溜め時間をかね備えるため追加
                if (!this.atkFlag)
                {
                    // Hammer Attack04 and bow Attack06 steps take two passes. The first pass over
                    // the time limit sends Release on button 2 and sets atkFlag without advancing.
                    // The next pass with NextAction 0 advances and clears the flag.
                    if (hunter.Status.Profile.option.weaponType == BattleWeapon.Hammer && this.attackTableList[this.actTblNum][this.attackCnt] == BiAttackData.ActionType.Attack04
                        || hunter.Status.Profile.option.weaponType == BattleWeapon.Bow && this.attackTableList[this.actTblNum][this.attackCnt] == BiAttackData.ActionType.Attack06)
                    {
                        this.atkFlag = true;
                        this.operation.buttonNo = 2;
                        this.operation.type = RpgOperationType.Release;

                        this.ActTime += 1;
                    }
                    else
                    {
                        // Ordinary steps advance as soon as the hunter has no queued action.
                        if(hunter.NextAction == 0)
                        {
                            this.attackCnt += 1;
                            this.atkFlag = false;

                            this.ActTime += 1;
                        }
                    }
                }
                else
                {
                    if (hunter.NextAction == 0)
                    {
                        this.attackCnt += 1;
                        this.atkFlag = false;

                        this.ActTime += 1;
                    }
                }
            }
            else { ActTime += 1f; }

            if (this.attackCnt >= this.attackTableList[this.actTblNum].Length)
            {
                this.ActTime = 0f;
                this.attackCnt = 0;
                // The next row excludes the last one, since Range's upper bound is exclusive.
                this.actTblNum = UnityEngine.Random.Range(0, this.attackTableList.Length - 1);

                // At rarity 1 or lower, the pick is checked against indices baseTblLen + 1, 2 *
                // baseTblLen + 1 and so on, in rising order. A pick equal to the current index
                // moves up one, or down one when it is the last row, and the walk then continues
                // with the next index.
                if (hunter.Status.RarityLv <= 1)
                {
                    int j = this.baseTblLen + 1;
                    //break攻撃が出ないよう対策
                    while (j < this.attackTableList.Length)
                    {
                        if (j == this.actTblNum)
                        {
                            if (this.actTblNum >= this.attackTableList.Length - 1)
                            {
                                this.actTblNum -= 1;
                            }
                            else
                            {
                                this.actTblNum += 1;
                            }
                        }

                        j += this.baseTblLen;
                    }
                }
            }

            //ハンマー、弓の初手溜め時に、冗長になるので追加
            if (!this.atkFlag)
            {
                // While a charged release is pending, the Release operation set above is kept
                // instead of a new SelectAction result.
                if (hunter.NextAction == 0)
                {
                    SelectAction(hunter, battleMaster);
                }
            }
        }

        /// <summary>
        /// 攻撃回避
        /// </summary>
        /// <param name="hunter">ハンター</param>
        private void AvoidHighValue(Hunter hunter)
        {
            // Runs on real time: 3 seconds of guarding, then 0.5 seconds of button-1 attacks, then
            // back to guarding. ActTime counts seconds and is zeroed at each switch.
            this.ActTime += Time.deltaTime;

            if (!this.atkFlag && this.ActTime >= 3)
            {
                this.atkFlag = true;
                this.ActTime = 0;
            }
            else if (this.atkFlag && this.ActTime >= 0.5f)
            {
                this.atkFlag = false;
                this.ActTime = 0;
            }

            if (this.atkFlag)
            {
                this.operation.buttonNo = 1;
                this.operation.type = RpgOperationType.Attack;
            }
            else
            {
                this.operation.buttonNo = 0;
                this.operation.type = RpgOperationType.Guard;
            }
        }

        // 攻撃のタイミング
        private void SelectAction(Hunter hunter, BattleMaster battleMaster)
        {
            // Turns the current step's button and input type into the operation; it relies on
            // attackCnt lying within the current row.
            BiAttackData.ParamInfo param = hunter.Status.BiAttackData.GetParam(this.attackTableList[this.actTblNum][this.attackCnt]);

            this.operation.buttonNo = param.buttonNo;

            // ランスの時は構えを作ってから攻撃する
            if (hunter.Status.Profile.option.weaponType == BattleWeapon.Lance &&
               this.operation.buttonNo == 2)
            {
                // A lance step on button 2 becomes the button-1 stance while any monster is idle.
                // ActTime is set to 30, which already exceeds the 30 / speed limit when speed is
                // above 1, so the next step follows on the next free call.
                foreach (Battler monster in battleMaster.MonsterList)
                {
                    if (monster.NowState != "OnAttack")
                    {
                        this.operation.buttonNo = 1;
                        ActTime = 30.0f;
                        break;
                    }
                }
            }

            // Every listed input type except Release presses Attack; any other type leaves the
            // operation at None.
            switch (param.inputType)
            {
                case BiAttackData.InputType.Touch: this.operation.type = RpgOperationType.Attack; break;
                case BiAttackData.InputType.Counter: this.operation.type = RpgOperationType.Attack; break;
                case BiAttackData.InputType.Holding: this.operation.type = RpgOperationType.Attack; break;
                case BiAttackData.InputType.Continuous: this.operation.type = RpgOperationType.Attack; break;
                case BiAttackData.InputType.Release: this.operation.type = RpgOperationType.Release; break;
                default: this.operation.type = RpgOperationType.None; break;
            }
        }

        /// <summary>
        /// ガードの攻撃の判定をつくる。
        /// </summary>
        private void GuardTypeSelect()
        {
            // The limit arrays hold the maximum at index 0 and the minimum at index 1, as the
            // Clamp arguments show.
            BattleRules rule = BattleRules.Instance;

            //ガードパーセント上限
            this.perJustGuard = Mathf.Clamp(this.perJustGuard, rule.npcJustGuardLimit[1], rule.npcJustGuardLimit[0]);
            this.perNormalGuard = Mathf.Clamp(this.perNormalGuard, rule.npcNormalGuardLimit[1], rule.npcNormalGuardLimit[0]);

            // Mode bonus: ACTIVE_HIGH_COMBO adds 2 and 10, and ACTIVE_AVOID adds the ActTime
            // band's values, so ActTime 6 adds 2 and 15. Other modes add nothing.
            switch (this.actType)
            {
                case ActiveType.ACTIVE_HIGH_COMBO:
                    this.perJustGuard += 2;
                    this.perNormalGuard += 10;
                    break;
                case ActiveType.ACTIVE_AVOID:
                    if (ActTime >= 0f && ActTime <= 4.99f)
                    {
                        this.perJustGuard += incJustPer[0];
                        this.perNormalGuard += incNormPer[0];
                    }
                    else if (ActTime >= 5 && ActTime <= 9.99f)
                    {
                        this.perJustGuard += incJustPer[1];
                        this.perNormalGuard += incNormPer[1];
                    }
                    else
                    {
                        this.perJustGuard += incJustPer[2];
                        this.perNormalGuard += incNormPer[2];
                    }
                    break;
                default:
                    break;
            }

            // プレイヤー依存成功数
            BattleContext context = BattleContext.Instance;
            // The player's guard history feeds in. With GuardSuccessNum 3, JustGuardSuccessNum 1,
            // GuardFailureNum 2 and plyJGSuccess[0] of 2, the just-guard chance rises by 3*2 +
            // (1-2)*2 = 4 before the final clamp.
            this.perJustGuard = Mathf.Clamp(this.perJustGuard + context.GuardSuccessNum * rule.plyJGSuccess[0] +
                (context.JustGuardSuccessNum - context.GuardFailureNum) * rule.plyJGSuccess[0], rule.npcJustGuardLimit[1], rule.npcJustGuardLimit[0]);
            // The normal-guard chance weights successes with plyNGSuccess[1] and the just-guard
            // balance with plyJGSuccess[1].
            this.perNormalGuard = Mathf.Clamp(this.perNormalGuard + context.GuardSuccessNum * rule.plyNGSuccess[1] +
                (context.JustGuardSuccessNum - context.GuardFailureNum) * rule.plyJGSuccess[1], rule.npcNormalGuardLimit[1], rule.npcNormalGuardLimit[0]);

            // ジャストガード
            if (Math.Abs(this.guardTime) >= 0.25f)
            {
                //ジャストガードにするかの確率
                if (CalcPercentage(this.perJustGuard) == true)
                {
                    this.isJustGuard = true;
                }
            }
            // ガード
            else
            {
                //ガードにするかの確率
                if (CalcPercentage(this.perNormalGuard) == true)
                {
                    // Reached only when the absolute guardTime is below 0.25; only one guard kind
                    // is rolled per notice, and a failed roll leaves both flags as they were.
                    this.isNormalGuard = true;
                }
            }
            // The counter roll is independent of the guard roll and uses the HP-based perCounter
            // from the latest ControlAction; only lances act on it.
            if (CalcPercentage(this.perCounter) == true)
            {
                this.isLanceCounter = true;
            }
        }

        /// <summary>
        /// Integer Random.Range(0, 100) yields 0 to 99, so per 20 succeeds on 20 of the 100 values.
        /// Per 0 or less never succeeds, and 100 or more always does.
        /// </summary>
        private bool CalcPercentage(int per)
        {
            bool ret = false;
            if (UnityEngine.Random.Range(0, 100) < per)
            {
                ret = true;
            }
            return ret;
        }

        //ギアバースト入力可能かチェックする関数
        private bool IsGearBurst(Hunter hunter)
        {
            // A combined gear burst that is already under way takes precedence: the first gear
            // type whose combine info has an invoker id of 0 or more is joined at once, with
            // button type + 1.
            foreach(GearType type in Enum.GetValues(typeof(GearType)))
            {
                BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(type);

                if(combineInfo.invokerId >= 0)
                {
                    this.operation.type = RpgOperationType.GearBurst;
                    this.operation.buttonNo = (int)type + 1;
                    return true;
                }
            }

            // 発動優先度
            int priority = -1;
            // Otherwise each gear type with a full gauge must pass a Range(1, 100) roll, which
            // yields 1 to 99, against its filtered invoke rate. The highest priority wins, and
            // ties keep the earlier type because the comparison is strict.
            foreach (GearType type in Enum.GetValues(typeof(GearType)))
            {
                if (UnityEngine.Random.Range(1, 100) <= hunter.Status.OrbEffect.GearBurstInvokeRateFilter(type, 0) && hunter.Status.IsMaxBurstGauge(type))
                {
                    var baseData = hunter.Status.Profile.GetGearBurstBaseData(type);
                    int next = this.GetGearBurstPriority(baseData);

                    // GetGearBurstPriority returns 0 for every input, so the first type that
                    // passes is the one kept.
                    if(priority < next)
                    {
                        this.operation.type = RpgOperationType.GearBurst;
                        this.operation.buttonNo = (int)type + 1;
                        priority = next;
                    }
                }
            }

            // -1 means no gear type passed and the operation was left as it was.
            return (priority >= 0);
        }

        //ギアバーストの優先度を取得する関数
        private int GetGearBurstPriority(Simulation.SimJsonGearBurstBaseData baseData)
        {
            if (baseData != null)
            {

            }

            // Returns 0 for any base data, null included.
            return 0;
        }
    }
}

/*
 * Maps hunter battle events to visual effects, balloon messages and sound effects, and serves as
 * the base that weapon effectors such as HammerEffector override. Field initializers resolve
 * effect packs and fly specs once per instance from the HunterBaseData and FlyBaseData singletons,
 * and Preload lets a BattleEffector load their resources ahead of use. Many virtual hooks here are
 * empty so subclasses supply behaviour only where needed. Heart rewards chain two flights: a drop
 * flight whose finish spawns a collect flight, with the caller's callback attached to the last one
 * created. Gear-burst effects are created under a cancel key, their nodes are tagged, and their
 * sounds are scheduled by frame delay.
 */
namespace Rpg.Battle.Effector
{
    using UnityEngine;
    using System;
    using DRAROTEC;

    /**
    * ハンター用エフェクター
    */
    public class HunterEffector
    {
        // 吹き出し：合わせワザ
        readonly string strCombineGearBurst =
            DRAROTEC.SysTextData.GetText("battle_msg_combine_gearburst");

        /// <summary>
        /// Balloon texts are looked up once when the instance is built, not per event.
        /// </summary>
        readonly string strHelpMe =
            DRAROTEC.SysTextData.GetText("battle_msg_help_me");

        #region フィールド
        /**
        * クリティカル
        */
        Rpg.Battle.Data.EffectPack critical =
            Rpg.Battle.Data.HunterBaseData.Instance.GetEffectPack("HN_CRIT_HIT_01");

        /**
        * 敵 行動エフェクト 吹っ飛び
        */
        Rpg.Battle.Data.EffectPack flung =
            Rpg.Battle.Data.HunterBaseData.Instance.GetEffectPack("HN_FLUNG_GROUND");

        /**
        * 通常ヒットのダメージ表記
        */
        Rpg.Battle.Data.EffectPack normalDamage =
            Rpg.Battle.Data.HunterBaseData.Instance.GetEffectPack("NORMAL_HIT_EFFECT");

        /**
        * クリティカルのダメージ表記
        */
        Rpg.Battle.Data.EffectPack criticalDamage =
            Rpg.Battle.Data.HunterBaseData.Instance.GetEffectPack("CRITICAL_HIT_EFFECT");

        /**
        * ハートドロップ放出Ⅰ型
        */
        Rpg.Battle.Data.FlySpec dropHeartSpec1 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_DROP_HEART");

        /**
        * ハートドロップ放出Ⅱ型
        */
        Rpg.Battle.Data.FlySpec dropHeartSpec2 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_DROP_HEART2");

        /**
        * ハートドロップ放出Ⅲ型
        */
        Rpg.Battle.Data.FlySpec dropHeartSpec3 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_DROP_HEART3");

        /**
        * ハート回収Ⅰ型
        */
        Rpg.Battle.Data.FlySpec getHeartSpec1 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_GET_HEART");

        /**
        * ハート回収Ⅱ型
        */
        Rpg.Battle.Data.FlySpec getHeartSpec2 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_GET_HEART2");

        /**
        * ハート回収Ⅲ型
        */
        Rpg.Battle.Data.FlySpec getHeartSpec3 =
            Rpg.Battle.Data.FlyBaseData.Instance.GetFlySpec(BattlerType.Hunter, "HN_GET_HEART3");
        #endregion

        /**
        * ガード反射エフェクト
        */
        protected GameObject effGuardPrefab;

        /**
        * ジャストガード反射エフェクト
        */
        protected GameObject effJustGuardPrefab;

        /// <summary>
        /// The hunter argument is not used here. These two 2D prefabs are loaded directly, not
        /// through effect packs, and are what subclasses such as HammerEffector use in EffReflect.
        /// </summary>
        public HunterEffector(Hunter hunter)
        {
            this.effGuardPrefab = Rpg.Battle.Data.BattleResources.GetPrefab(Rpg.Battle.Data.BattleResources.Effect2dPath("BtlIfGuard"));
            this.effJustGuardPrefab = Rpg.Battle.Data.BattleResources.GetPrefab(Rpg.Battle.Data.BattleResources.Effect2dPath("BtlIfJustGuard"));
        }

        /// <summary>
        /// Covers only the four effect packs and six fly specs held in this base class's fields. It
        /// does not load the guard prefabs or any packs held by subclasses.
        /// </summary>
        public virtual void Preload(BattleEffector effector, bool isAsync)
        {
            // エフェクトリソースを読み込む
            effector.PreloadEffectPackResources(BattlerType.Hunter, this.critical, isAsync);
            effector.PreloadEffectPackResources(BattlerType.Hunter, this.flung, isAsync);
            effector.PreloadEffectPackResources(BattlerType.Hunter, this.normalDamage, isAsync);
            effector.PreloadEffectPackResources(BattlerType.Hunter, this.criticalDamage, isAsync);

            effector.PreloadFlyResource(this.dropHeartSpec1, isAsync);
            effector.PreloadFlyResource(this.dropHeartSpec2, isAsync);
            effector.PreloadFlyResource(this.dropHeartSpec3, isAsync);
            effector.PreloadFlyResource(this.getHeartSpec1, isAsync);
            effector.PreloadFlyResource(this.getHeartSpec2, isAsync);
            effector.PreloadFlyResource(this.getHeartSpec3, isAsync);
        }

        #region イベント通知
        /**
        * ギアバーストを開始
        */
        public virtual void EffInvokeGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType)
        {
            // The gear-burst text comes from the hunter's own profile, so it can differ per
            // hunter, unlike the shared text used for combined bursts.
            HunterView view = hunter.View;

            // 吹き出し発声
            view.BalloonMsg(hunter.Status.Profile.commentGearBurst, 2);
        }

        /**
        * 合わせワザ
        */
        public virtual void EffInvokeCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType)
        {
            HunterView view = hunter.View;

            // 吹き出し発声
            view.BalloonMsg(strCombineGearBurst, 2);
        }

        /**
        * モンスターバーストを開始
        */
        public virtual void EffInvokeMonsterBurst(BattleMaster battleMaster, Hunter hunter)
        {
            HunterView view = hunter.View;

            // Unlike the other balloon texts, this one is looked up on every call rather than
            // cached in a field.
            string text = DRAROTEC.SysTextData.GetText("battle_msg_monsterburst");
            view.BalloonMsg(text, 2);
        }

        /**
        * ダメージを受けた
        */
        public virtual void EffDamaged(BattleMaster battleMaster, Hunter hunter, long damage)
        {
            // HPチェック
            if (hunter.Status.IsAlive == true)
            {
                // The pinch balloon is considered only while the hunter is alive and fires when
                // GetLifeRate() is below 20.
                HunterView view = hunter.View;

                // ピンチ判定のみ実施
                if (hunter.Status.GetLifeRate() < 20)
                {
                    // 吹き出し発声
                    view.BalloonMsg(hunter.Status.Profile.commentPinch, 1);
                }
            }

            // The damage sound plays whether or not the hunter is still alive.
            DRAROTEC.SysAudioPlayer.PlaySE("se_damage_blow01");
        }

        /**
        * 通常ヒット
        */
        public virtual void EffNormalDamage(BattleMaster battleMaster, Hunter hunter)
        {
            hunter.CreateEffect(battleMaster, this.normalDamage);
        }

        /**
        * クリティカルヒット
        */
        public virtual void EffCriticalDamage(BattleMaster battleMaster, Hunter hunter)
        {
            hunter.CreateEffect(battleMaster, this.criticalDamage);
        }

        /**
        * 回避開始
        */
        public virtual void EffBeginDodge(BattleMaster battleMaster, Hunter hunter)
        {
            DRAROTEC.SysAudioPlayer.PlaySE("se_dodge");
        }

        /**
        * 捕獲された
        */
        public virtual void EffCaptured(BattleMaster battleMaster, Hunter hunter)
        {
            // 吹き出し発声
            hunter.View.BalloonMsg(strHelpMe, 1);
        }

        /**
         * 力尽きた
         */
        public virtual void EffDown(BattleMaster battleMaster, Hunter hunter)
        {
            DRAROTEC.SysAudioPlayer.PlaySE("se_down01");
        }

        /**
        * 死亡
        */
        public virtual void EffDead(BattleMaster battleMaster, Hunter hunter)
        {
            // 吹き出し発声
            hunter.View.BalloonMsg(hunter.Status.Profile.commentDeath, 1);

            DRAROTEC.SysAudioPlayer.PlaySE("se_down01");
        }

        /**
        * 移動開始
        */
        public virtual void EffMove(BattleMaster battleMaster, Hunter hunter)
        {
            DRAROTEC.SysAudioPlayer.PlaySE("se_running01");
        }

        /**
        * ハート回収1
        */
        public virtual void EffGetHeart1(BattleMaster battleMaster, Hunter hunter, int num, Action action)
        {
            // ハート回収演出エフェクト最大値を取得
            int maxNum = Rpg.Battle.Data.BattleRules.Instance.heartEffectMaxNum;

            // A positive maxNum caps the number of effects, while zero or a negative value means
            // no cap. For example, num 12 with max 5 creates 5 effects. A num of 0 or less creates
            // nothing, and the action is then never called.
            if (maxNum > 0)
            {
                num = Mathf.Min(num, maxNum);
            }

            // Counting down means the action is attached only when num is 1, which is the last
            // effect created. The earlier effects receive null.
            for(;num > 0; num--)
            {
                // num量分を発生させる
                CreateHeartEffect(battleMaster, hunter, this.dropHeartSpec1, this.getHeartSpec1, true,
                                  num == 1 ? action : null);
            }
        }

        /**
        * ハート回収2
        */
        public virtual void EffGetHeart2(BattleMaster battleMaster, Hunter hunter, int num, Action action, bool isChance)
        {
            // The chance flag switches both the drop and collect flights from the type II specs to
            // the type III specs.
            Rpg.Battle.Data.FlySpec spec1 = isChance ? this.dropHeartSpec3 : this.dropHeartSpec2;
            Rpg.Battle.Data.FlySpec spec2 = isChance ? this.getHeartSpec3 : this.getHeartSpec2;

            // ハート回収演出エフェクト最大値を取得
            int maxNum = Rpg.Battle.Data.BattleRules.Instance.heartEffectMaxNum;

            if (maxNum > 0)
            {
                num = Mathf.Min(num, maxNum);
            }

            for (; num > 0; num--)
            {
                // Adjust is false, so the collect flight keeps its spec's own target, unlike
                // EffGetHeart1.
                CreateHeartEffect(battleMaster, hunter, spec1, spec2, false,
                                  num == 1 ? action : null);
            }
        }

        /**
        * 吹っ飛び
        */
        public virtual void EffFlung(BattleMaster battleMaster, Hunter hunter)
        {
            hunter.CreateEffect(battleMaster, this.flung);
        }

        /**
        * 防御オーラ取得
        */
        public virtual void EffAuraBarrierEffect(BattleMaster battleMaster, Hunter hunter, string size)
        {
			// The aura wrappers differ only in the base key they pass. EffAuraEffect appends
			// "_RA_" and the size, and EffAuraHitEffect appends "_EF_" and the size.
			EffAuraEffect(battleMaster, hunter, "SHIELD_AURA_HIT", size);
        }

        /**
        * 攻撃オーラ取得
        */
        public virtual void EffAuraDamageEffect(BattleMaster battleMaster, Hunter hunter, string size)
        {
			EffAuraEffect(battleMaster, hunter, "DAMAGE_AURA_HIT", size);
        }

        /**
        * 暑冷オーラ取得（炎）
        */
        public virtual void EffAuraHeatEffect(BattleMaster battleMaster, Hunter hunter, string size)
        {
			EffAuraEffect(battleMaster, hunter, "HOT_AURA_HIT", size);
        }

        /**
        * 暑冷オーラ取得（冷）
        */
        public virtual void EffAuraColdEffect(BattleMaster battleMaster, Hunter hunter, string size)
        {
			EffAuraEffect(battleMaster, hunter, "COLD_AURA_HIT", size);
        }

        /**
		* HPオーラ取得（光）
		*/
        public virtual void EffAuraHPEffect(BattleMaster battleMaster, Hunter hunter, string size)
        {
			EffAuraEffect(battleMaster, hunter, "AURA_HP_HIT", size);
        }

        /**
        * 防御オーラヒット時
        */
        public virtual void EffAuraBarrierHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, string size)
        {
			EffAuraHitEffect(battleMaster, hunter, offset, "SHIELD_AURA_HIT", size);
        }

        /**
        * 攻撃オーラヒット時
        */
        public virtual void EffAuraDamageHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, string size)
        {
			EffAuraHitEffect(battleMaster, hunter, offset, "DAMAGE_AURA_HIT", size);
        }

        /**
        * HPオーラヒット時（光）
        */
        public virtual void EffAuraHPHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, string size)
        {
			EffAuraHitEffect(battleMaster, hunter, offset, "AURA_HP_HIT", size);
        }

        /**
         * クリティカルエフェクトを表示
         */
        public virtual void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
        {
            // Every node of the critical pack is shifted by the caller's offset, with 0 as the
            // fourth argument.
            hunter.CreateEffect(battleMaster, this.critical, new Action<BattleEffectNode[]>(nodes =>
            {
                if (nodes != null)
                {
                    Array.ForEach(nodes, node =>
                    {
                        node.AddOffset(offset.x, offset.y, offset.z, 0.0f);
                    });
                }
            }));
        }

        /**
         * ダメージプレートを表示
         */
        public virtual void ShowDamagePlate(BattleMaster battleMaster, Hunter hunter,
                                            long damage, string message, bool isSpAttack, bool isFinish, float exScale = 1.0f)
        {
            // Forwards to the battle-wide BattleEffector, passing this hunter and the display
            // options unchanged.
            battleMaster.Effector.CreateMonsterDamageEffect(hunter, damage, message, isSpAttack, isFinish, exScale);
        }

        public virtual void ShowMissPlate(BattleMaster battleMaster, Hunter hunter)
        {
            battleMaster.Effector.CreateMonsterMissEffect(hunter);
        }

        public virtual void ShowGearBurstDamagePlate(BattleMaster battleMaster, Hunter hunter, long damage)
        {
            battleMaster.Effector.CreateGearBurstDamageEffect(hunter, damage);
        }

        public virtual void ShowGearBurstMissPlate(BattleMaster battleMaster, Hunter hunter)
        {
            battleMaster.Effector.CreateGearBurstMissEffect(hunter);
        }

        public virtual void ShowGearBurstMissHitPlate(BattleMaster battleMaster, Hunter hunter)
        {
            battleMaster.Effector.CreateGearBurstMissHitEffect(hunter);
        }

        public virtual void ShowGearBurstInvalidPlate(BattleMaster battleMaster, Hunter hunter)
        {
            battleMaster.Effector.CreateGearBurstInvalidEffect(hunter);
        }

        /**
        * 攻撃開始
        */
        public virtual void EffBeginAttack(BattleMaster battleMaster, Hunter hunter,
                                          Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
        }

        /**
        * 攻撃終了
        */
        public virtual void EffEndAttack(BattleMaster battleMaster, Hunter hunter,
                                          Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
        }

        /**
        * 最終攻撃
        */
        public virtual void EffLastAttack(BattleMaster battleMaster, Hunter hunter,
                                         Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
        }

        /**
        * 攻撃打点
        */
        public virtual void EffHitAttack(BattleMaster battleMaster, Hunter hunter,
                                         Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
        }

        /**
        * 攻撃打点
        */
        public virtual void EffHitAttackLate(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack)
        {
        }

        /**
        * 反射開始
        */
        public virtual void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
        {
        }

        /**
        * ガード開始
        */
        public virtual void EffBeginGuard(BattleMaster battleMaster, Hunter hunter)
        {
        }

        /**
        * ガード終了
        */
        public virtual void EffEndGuard(BattleMaster battleMaster, Hunter hunter)
        {
        }

        /**
        * カウンター準備開始
        */
        public virtual void EffPrepareCounter(BattleMaster battleMaster, Hunter hunter)
        {
        }

        /**
        * ヒットエフェクトを開始
        */
        public virtual void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
        {
        }

        /**
         * 属性ダメージのエフェクトを開始
         */
        public virtual void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage)
        {
        }

        /**
        * 武器エフェクトを開始
        */
        public virtual void EffWeaponAffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
        {
        }

        /**
         * 属性ダメージのエフェクトを開始
         */
        public virtual void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, 
            Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
        {
        }

        /**
         * スキルが選択された
         */
        public virtual void EffSkillSelect(BattleMaster battleMaster, Hunter hunter)
        {
        }

        /**
        * 必の一撃攻撃時ヒットエフェクトを開始
        */
        public void EffHitGearBurst(BattleMaster battleMaster, Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData, GearType gearType)
        {
            // Both overloads behave the same way. This one ignores gearType, and a null baseData
            // skips the effect entirely.
            if (baseData != null)
            {
                CreateGearBurstEffect(battleMaster, hunter, baseData);
            }
        }

        /**
        * 必の一撃HP吸収ヒットエフェクトを開始
        */
        public void EffHitGearBurst(BattleMaster battleMaster, Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData)
        {
            if (baseData != null)
            {
                CreateGearBurstEffect(battleMaster, hunter, baseData);
            }
        }
        #endregion イベント通知

        /**
        * 防御オーラないし、攻撃オーラを発動
        */
        private void EffAuraEffect(BattleMaster battleMaster, Hunter hunter, string baseName, string size)
        {
            Rpg.Battle.Data.HunterBaseData data = Rpg.Battle.Data.HunterBaseData.Instance;
            // Builds the key from the base name and size. For example, "SHIELD_AURA_HIT" with size
            // "M" gives "SHIELD_AURA_HIT_RA_M".
            Rpg.Battle.Data.EffectPack prefabPack = data.GetEffectPack(string.Format("{0}_RA_{1}", baseName, size));
            // size はS=小、M=中、L=大
            hunter.CreateEffect(battleMaster, prefabPack);
        }

        /**
        * 防御オーラないし、攻撃オーラヒット時
        */
        private void EffAuraHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, string baseName, string size)
        {
            Rpg.Battle.Data.HunterBaseData data = Rpg.Battle.Data.HunterBaseData.Instance;
            // Uses the same key scheme with "_EF_", so "DAMAGE_AURA_HIT" with size "L" gives
            // "DAMAGE_AURA_HIT_EF_L". The nodes are then shifted by the caller's offset.
            Rpg.Battle.Data.EffectPack prefabPack = data.GetEffectPack(string.Format("{0}_EF_{1}", baseName, size));
            // size はS=小、M=中、L=大
            hunter.CreateEffect(battleMaster, prefabPack, new Action<BattleEffectNode[]>(nodes =>
            {
                if (nodes != null)
                {
                    Array.ForEach(nodes, node =>
                    {
                        node.AddOffset(offset.x, offset.y, offset.z, 0.0f);
                    });
                }
            }));
        }

        /**
        * ハート発生演出
        */
        private void CreateHeartEffect(BattleMaster battleMaster, Hunter hunter,
                                       Rpg.Battle.Data.FlySpec spec1, Rpg.Battle.Data.FlySpec spec2, bool adjust, Action action)
        {
            // 放出終了後に回収に飛んでいくのでコールバックで起動
            BattleFlyNode[] prevs = battleMaster.Effector.CreateFly(battleMaster, hunter, spec1);

            // Only the first drop node is used. It gets a random y and z shift in [-0.5,0.5], and
            // UpdateStartPos is called so the shift takes effect.
            if (prevs != null && prevs.Length > 0) {
				float prevy = UnityEngine.Random.Range (-0.50f, 0.50f);
				float prevz = UnityEngine.Random.Range (-0.50f, 0.50f);
				prevs [0].Offset += new Vector3 (0.0f, prevy, prevz);
				prevs [0].UpdateStartPos (false);
                // The collect flight is created only when the drop flight finishes, which makes
                // the two flights play in sequence.
                prevs[0].onFinished += delegate()
                {
                    BattleFlyNode[] nodes = battleMaster.Effector.CreateFly(battleMaster, hunter, spec2);

                    if (nodes != null && nodes.Length > 0)
                    {
                        if (adjust == true)
                        {
                            // 急カーブにして終点をハンターハート前に設定
                            nodes[0].TargetOffset = prevs[0].CachedTrans.position;
                            // Adjust is true only when called from EffGetHeart1. The target is the
                            // drop node's final world position, and the tangent is set to 0 after
                            // the target is updated.
                            nodes[0].UpdateTargetPos(true);
                            nodes[0].Tangent = 0.0f;
                        }

                        // When the collect flight exists, the caller's action runs when that
                        // flight finishes.
                        if (action != null)
                        {
                            // 吸収終了後のコールバック
                            nodes[0].onFinished += action;
                        }
                    }
                    else if (action != null)
                    {
                        // If the collect flight could not be created, the action runs at once, so
                        // the caller's completion callback is still delivered.
                        action();
                    }
                };
            }
            else if (action != null)
            {
                // The same fallback applies when the drop flight itself produced no nodes.
                action();
            }
        }

        private void CreateGearBurstEffect(BattleMaster battleMaster, Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData)
        {
            // The gear-burst pack is looked up by the effect key in baseData. If the pack is null,
            // no effect is created and no sounds are scheduled.
            Rpg.Battle.Data.GearBurstPack gearBurstPack = Rpg.Battle.Data.HunterBaseData.Instance.GetGearBurstPack(baseData.effect);
            if (gearBurstPack != null)
            {
                // Created under the cancel key "GearBurst". The two callbacks tag every effect
                // node and every fly node of the pack with 2.
                hunter.CreateEffectWithCancelKey(battleMaster, gearBurstPack, "GearBurst",
					nodes => {
						foreach (BattleEffectNode node in nodes) {
							node.Tag	= 2;
						}
					},
					nodes => {
						foreach (BattleFlyNode node in nodes) {
							node.Tag	= 2;
						}
					}
				);
                
                if (gearBurstPack.seInfos != null)
                {
                    BattleEffector effector = battleMaster.Effector;

                    // Each sound entry is scheduled separately, so sounds with different frame
                    // values play at different times.
                    foreach(Rpg.Battle.Data.SEInfo seInfo in gearBurstPack.seInfos)
                    {
                        EntryPlaySE(effector, seInfo);
                    }
                }
            }
        }

        private void EntryPlaySE(BattleEffector effector, Rpg.Battle.Data.SEInfo seInfo)
        {
            // Plays the sound after seInfo.frame frames through the BattleEffector's
            // delayed-action queue, with the queue name taken from the same entry.
            effector.AddDelayActionByFrame(seInfo.frame, () =>
            {
                DRAROTEC.SysAudioPlayer.PlaySE(seInfo.queName);
            }, null);
        }
    }
}

/*
 * Drives the hammer weapon's battle presentation as a subclass of HunterEffector. The constructor
 * looks up every effect pack once from the HunterBaseData singleton, and the overrides below use
 * those packs, plus sound effects and balloon messages, when attacks begin and end, guards
 * reflect, hits land, attribute damage occurs or a critical lands. Special attacks run in two
 * steps: EffBeginContinuous creates the start pack from a row of spAttacks, and EffEndAttack later
 * creates the end pack from the same row. Both pick the row from the hunter's FirstComboCount. Hit
 * effects apply the caller's offset to each created node through a callback passed to
 * CreateEffect.
 */
using UnityEngine;
using System;

namespace Rpg.Battle.Effector
{
    /**
    * ハンマー演出
    */
    public class HammerEffector : HunterEffector
    {
		/**
        * 奥義攻撃
        */
        private static readonly string[,] spAttackNames =
        new string[,] {
            {"HN_HMR_SP_ATK01", "HN_HMR_SP_ATK01_ED"},
            {"HN_HMR_SP_ATK01_LP_CMD01", "HN_HMR_SP_ATK01_ED_CMD01"},
            {"HN_HMR_SP_ATK01_LP_CMD02", "HN_HMR_SP_ATK01_ED_CMD02"},
            {"HN_HMR_SP_ATK01_LP_CMD03", "HN_HMR_SP_ATK01_ED_CMD03"},
            {"HN_HMR_SP_ATK01_LP_CMD04", "HN_HMR_SP_ATK01_ED_CMD04"},
            {"HN_HMR_SP_ATK01_LP_CMD05", "HN_HMR_SP_ATK01_ED_CMD05"},
        };

		/**
		* ガード
		*/
        Rpg.Battle.Data.EffectPack guard;

        /**
        * ジャストガード
        */
        Rpg.Battle.Data.EffectPack justGuard;

		/**
		* 通常攻撃命中
		*/
        Rpg.Battle.Data.EffectPack normalHit;

		/**
		* 奥義命中
		*/
        Rpg.Battle.Data.EffectPack specialHit;

        /**
        * 通常攻撃命中（アビリティ）
        */
        Rpg.Battle.Data.EffectPack normalAbiHit;

        /**
        * 奥義攻撃命中（アビリティ）
        */
        Rpg.Battle.Data.EffectPack specialAbiHit;

        /**
        * 追加攻撃命中（アビリティ）
        */
        Rpg.Battle.Data.EffectPack extraAbiHit;

        /**
		* 属性攻撃：炎
		*/
        Rpg.Battle.Data.EffectPack attrFire;

        /**
		* 属性攻撃命中：炎
		*/
        Rpg.Battle.Data.EffectPack attrFireHit;

        /**
		* 属性攻撃：水
		*/
        Rpg.Battle.Data.EffectPack attrWater;

        /**
		* 属性攻撃命中：水
		*/
        Rpg.Battle.Data.EffectPack attrWaterHit;

        /**
		* 属性攻撃：木
		*/
        Rpg.Battle.Data.EffectPack attrWood;

        /**
		* 属性攻撃命中：木
		*/
        Rpg.Battle.Data.EffectPack attrWoodHit;

        /**
		* 属性攻撃：光
		*/
        Rpg.Battle.Data.EffectPack attrLight;

        /**
		* 属性攻撃命中：光
		*/
        Rpg.Battle.Data.EffectPack attrLightHit;

        /**
		* 属性攻撃：闇
		*/
        Rpg.Battle.Data.EffectPack attrDark;

        /**
		* 属性攻撃命中：闇
		*/
        Rpg.Battle.Data.EffectPack attrDarkHit;

        /**
		* 奥義コンボ
		*/
        Rpg.Battle.Data.EffectPack[] spCombos;
        /// <summary>
        /// Built in the constructor with the same shape as spAttackNames: one row per combo level,
        /// with column 0 holding the start pack and column 1 the end pack of that row.
        /// </summary>
        Rpg.Battle.Data.EffectPack[,] spAttacks;

		// SE
		private readonly string[] seNormalAttackList = { "se_hammer_attack01",
														 "se_hammer_attack02",
                                                         "se_hammer_attack03",
                                                         "se_hammer_attack04",
                                                         "se_hammer_attack05",
                                                         "se_hammer_attack06",
                                                         "se_hammer_attack07" };

        // ふきとばし
        readonly string strTornadeAttack =
            DRAROTEC.SysTextData.GetText("battle_msg_tornade_attack");

        // ためうちついげきコマンドメッセージ
        readonly string strPowerAttack =
            DRAROTEC.SysTextData.GetText("battle_msg_power_attack");

        // ためうちついげきコマンドメッセージ
        readonly string strChargePowerAttack =
            DRAROTEC.SysTextData.GetText("battle_msg_charge_power_attack");

		/// <summary>
		/// The base constructor runs first and loads the guard prefabs that EffReflect uses. All
		/// pack lookups below happen once per instance, so later calls never touch HunterBaseData.
		/// </summary>
		public HammerEffector(Hunter hunter) : base(hunter)
        {
            // ガードエフェクト
            Rpg.Battle.Data.HunterBaseData data = Rpg.Battle.Data.HunterBaseData.Instance;
            this.guard = data.GetEffectPack("HN_GUARD_NML");
            this.justGuard = data.GetEffectPack("HN_GUARD_JUST");
            this.normalHit = data.GetEffectPack("HAMMER_NORMAL_HIT_EFFECT");
            this.specialHit = data.GetEffectPack("HAMMER_SPECIAL_HIT_EFFECT");
            this.normalAbiHit = data.GetEffectPack("HUN_ATK_HMR_NM_ABI");
            this.specialAbiHit = data.GetEffectPack("HUN_ATK_HMR_SP_ABI");
            this.extraAbiHit = data.GetEffectPack("HN_HMR_WEP_ABI_EFF01");
            this.attrFire = data.GetEffectPack("HN_HMR_WEP_FIRE_EFF01");
            this.attrWater = data.GetEffectPack("HN_HMR_WEP_ICE_EFF01");
            this.attrWood = data.GetEffectPack("HN_HMR_WEP_TREE_EFF01");
            this.attrLight = data.GetEffectPack("HN_HMR_WEP_LGHT_EFF01");
            this.attrDark = data.GetEffectPack("HN_HMR_WEP_DARK_EFF01");
            this.attrFireHit = data.GetEffectPack("HAMMER_FIRE_HIT_EFFECT");
            this.attrWaterHit = data.GetEffectPack("HAMMER_ICE_HIT_EFFECT");
            this.attrWoodHit = data.GetEffectPack("HAMMER_TREE_HIT_EFFECT");
            this.attrLightHit = data.GetEffectPack("HAMMER_LIGHT_HIT_EFFECT");
            this.attrDarkHit = data.GetEffectPack("HAMMER_DARK_HIT_EFFECT");

            // SP
            this.spCombos = new Rpg.Battle.Data.EffectPack[6];
            // Only slots 2 to 5 are assigned, so slots 0 and 1 stay null. EffBeginAttack indexes
            // this array directly by FirstComboCount, so a count of 0 or 1 hands a null pack to
            // CreateEffect.
            this.spCombos[2] = data.GetEffectPack("HN_HMR_CMB_SP_LV2");
            this.spCombos[3] = data.GetEffectPack("HN_HMR_CMB_SP_LV3");
            this.spCombos[4] = data.GetEffectPack("HN_HMR_CMB_SP_LV4");
            this.spCombos[5] = data.GetEffectPack("HN_HMR_CMB_SP_LV5");

            // The dimensions come from the name table, so adding a row of names grows spAttacks
            // automatically. With the current table, lengthX is 6 and lengthY is 2.
            int lengthX = spAttackNames.GetLength(0);
            int lengthY = spAttackNames.GetLength(1);
            this.spAttacks = new Rpg.Battle.Data.EffectPack[lengthX, lengthY];
            for (int i = 0; i < lengthX; i++)
            {
                for (int j = 0; j < lengthY; j++)
                {
                    this.spAttacks[i, j] = data.GetEffectPack(spAttackNames[i, j]);
                }
            }
        }

        /// <summary>
        /// Clamps FirstComboCount into the valid row range 0..5, so a count of 9 uses row 5 and a
        /// count of -1 uses row 0. It then binds that row's start pack (column 0). EffEndAttack
        /// uses the same clamp to pick the matching end pack.
        /// </summary>
        public void EffBeginContinuous(BattleMaster battleMaster, Hunter hunter)
        {
            int index = Mathf.Clamp(hunter.Status.FirstComboCount, 0, this.spAttacks.GetLength(0) - 1);
            hunter.CreateBindEffect(battleMaster, this.spAttacks[index, 0], null);
        }

		/** 突き上げ開始 */
        public void EffPowerAttack(BattleMaster battleMaster, Hunter hunter)
        {
            // 吹き出し表示
            if (!string.IsNullOrEmpty(strPowerAttack))
            {
                // The balloon is shown only when the text lookup made at construction returned a
                // non-empty string.
                hunter.View.BalloonMsg(strPowerAttack, 2);
            }
        }

        /**
        * ため打ち付けげき開始
        */
        public void EffCharegePowerAttack(BattleMaster battleMaster, Hunter hunter)
        {
            // 吹き出し表示
            if (!string.IsNullOrEmpty(strChargePowerAttack))
            {
                // Same guard as EffPowerAttack, but for the charged power-attack text.
                hunter.View.BalloonMsg(strChargePowerAttack, 2);
            }
        }

        /** 特殊攻撃を開始 */
        public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
            HunterStatus status = hunter.Status;

            // 奥義演出表示
            if (isSpAttack == true)
            {
                // The index is capped only at the top: a count of 7 uses slot 5, and a count of 3
                // uses slot 3.
                hunter.CreateEffect(battleMaster, this.spCombos[Mathf.Min(status.FirstComboCount, this.spCombos.Length - 1)]);
			}

			string seName = null;

			// Attack06 and Attack07 get fixed special sounds. Every other action type indexes
			// seNormalAttackList by combo count, capped at 6. For example, a count of 2 plays
			// "se_hammer_attack03", and a count of 10 plays "se_hammer_attack07".
			switch (actionType) {
				case Rpg.Battle.Data.BiAttackData.ActionType.Attack06:
					seName = "se_hammer_special02";
					break;
				case Rpg.Battle.Data.BiAttackData.ActionType.Attack07:
					seName = "se_hammer_special03";
					break;
				default:
					// 通常攻撃
					seName = seNormalAttackList [Mathf.Min (hunter.Status.FirstComboCount, seNormalAttackList.Length - 1)];
					break;
				}

			if (!string.IsNullOrEmpty (seName)) {
				DRAROTEC.SysAudioPlayer.PlaySE (seName);
			}

        }

		public override void EffEndAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
            HunterView view = hunter.View;

            // 奥義終了
            if (isSpAttack == true)
            {
                // Uses the same clamp as EffBeginContinuous, so the end pack comes from the same
                // row as the start pack, provided FirstComboCount has not changed between the two
                // calls.
                int index = Mathf.Clamp(hunter.Status.FirstComboCount, 0, this.spAttacks.GetLength(0) - 1);
                hunter.CreateBindEffect(battleMaster, this.spAttacks[index, 1], null);
            }

            // 吹き出し表示
            switch (actionType)
            {
	            // Only Attack04 shows a balloon after the attack ends. Unlike the power-attack
	            // balloons, this text is not checked for empty.
	            case Rpg.Battle.Data.BiAttackData.ActionType.Attack04:
                    view.BalloonMsg(strTornadeAttack, 2);
	                break;
            }
		}

        /**
        * ガード反射
        */
        public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
        {
            // The just-guard flag selects all three outputs together: the effect pack, the 2D
            // screen prefab and the sound effect.
            hunter.CreateEffect(battleMaster, (isJustGuard ? this.justGuard : this.guard));

            // The screen effect is placed at the hunter view's transform position. The
            // rotation-like vector and the 1.2 are fixed constants for both guard kinds.
            battleMaster.Effector.CreateScreenEffect(
                (isJustGuard ? this.effJustGuardPrefab : this.effGuardPrefab), hunter.View.CachedTrans.position, new Vector3(0.0f, -30.0f, 0.0f), 1.2f);
            DRAROTEC.SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_hammer_guard");
        }

        /**
        * ヒットエフェクトを開始
        */
        public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
        {
            Rpg.Battle.Data.EffectPack prefabPack = null;

            // Makes a four-way choice: the ability flag picks the ability packs or the plain
            // packs, and isSpAttack then picks the special or normal pack within that pair.
            if (hasAbility == true)
            {
                prefabPack = isSpAttack ? this.specialAbiHit : this.normalAbiHit;
            }
            else
            {
                prefabPack = isSpAttack ? this.specialHit : this.normalHit;
            }

            // Random.value lies in [0,1], so 1 - 2v lies in [-1,1], and multiplying by 45 gives a
            // value in [-45,45]. For example, v = 0.25 gives 22.5. One value is drawn per call and
            // shared by every node of this effect.
            float rxofst = (1.0f - UnityEngine.Random.value * 2.0f) * 45.0f;
            hunter.CreateEffect(battleMaster, prefabPack, new Action<BattleEffectNode[]>( nodes =>
            {
                // The callback receives the created nodes and skips them when creation produced
                // null.
                if (nodes != null)
                {
                    Array.ForEach(nodes, node =>
                    {
                        // どこでも命中座標設定が追加されました
                        node.AddOffset(offset.x, offset.y, offset.z, rxofst);
                    });
                }
            }));
        }

        /**
         * 属性ダメージのエフェクトを開始
         */
        public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter,
                                                 Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
        {
            Rpg.Battle.Data.EffectPack prefab1 = null;
            Rpg.Battle.Data.EffectPack prefab2 = null;
            // Any AttrDamageType outside these five cases leaves both packs null, and they are
            // still passed to CreateEffect below.
            switch (attrDamage)
            {
                case AttrDamageType.Fire:
                    prefab1 = this.attrFire;
                    prefab2 = this.attrFireHit;
                    break;
                case AttrDamageType.Water:
                    prefab1 = this.attrWater;
                    prefab2 = this.attrWaterHit;
                    break;
                case AttrDamageType.Wood:
                    prefab1 = this.attrWood;
                    prefab2 = this.attrWoodHit;
                    break;
                case AttrDamageType.Light:
                    prefab1 = this.attrLight;
                    prefab2 = this.attrLightHit;
                    break;
                case AttrDamageType.Dark:
                    prefab1 = this.attrDark;
                    prefab2 = this.attrDarkHit;
                    break;
            }

            // 武器アビリティ
            if (hasAbility == true)
            {
                // The weapon-ability pack is created before the attribute packs whenever the hit
                // has an ability.
                hunter.CreateEffect(battleMaster, this.extraAbiHit);
            }

            // The base attribute pack is created without an offset. Only the hit pack on the next
            // line is moved by the caller's offset, with 0 as its fourth argument.
            hunter.CreateEffect(battleMaster, prefab1);
            hunter.CreateEffect(battleMaster, prefab2, new Action<BattleEffectNode[]>(nodes =>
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
         * クリティカルエフェクトを開始
         */
        public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
        {
            // The base creates the critical pack at the offset, and the hammer adds its own
            // critical sound on top.
            base.EffCriticalEffect(battleMaster, hunter, offset);

            {
                DRAROTEC.SysAudioPlayer.PlaySE("se_hammer_critical");
            }
        }
    }
}

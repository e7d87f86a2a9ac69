/*
 * Supplies the rod-wielding hunter's battle visuals and sounds. As with the lance, the constructor
 * fetches packs once by key, and each Eff method maps one battle event to effects on the hunter
 * and a sound. The constructor also instantiates a SkillSelectView prefab under the hunter's info
 * view and shows the selected skill from the rod's custom profile data; EffSkillSelect refreshes
 * it later. ShowDamagePlate plays any pending pack held in hitAffectCache once and then clears it.
 * Attack sounds depend only on combo count, because the attack switch has no action-specific
 * branches.
 */
namespace Rpg.Battle.Effector
{
    using Rpg.Battle.Data;
    using System;
    using System.Runtime.CompilerServices;
    using DRAROTEC;
    using UnityEngine;

    public class RodEffector : HunterEffector
    {
        private Rpg.Battle.Data.EffectPack guard;
        private Rpg.Battle.Data.EffectPack justGuard;
        private Rpg.Battle.Data.EffectPack normalHit;
        private Rpg.Battle.Data.EffectPack specialHit;
        private Rpg.Battle.Data.EffectPack normalAbiHit;
        private Rpg.Battle.Data.EffectPack specialAbiHit;
        private Rpg.Battle.Data.EffectPack extraAbiHit;
        private Rpg.Battle.Data.EffectPack attrFire;
        private Rpg.Battle.Data.EffectPack attrFireHit;
        private Rpg.Battle.Data.EffectPack attrWater;
        private Rpg.Battle.Data.EffectPack attrWaterHit;
        private Rpg.Battle.Data.EffectPack attrWood;
        private Rpg.Battle.Data.EffectPack attrWoodHit;
        private Rpg.Battle.Data.EffectPack attrLight;
        private Rpg.Battle.Data.EffectPack attrLightHit;
        private Rpg.Battle.Data.EffectPack attrDark;
        private Rpg.Battle.Data.EffectPack attrDarkHit;
        private Rpg.Battle.Data.EffectPack successHit;
        private Rpg.Battle.Data.EffectPack criticalHit;
        private Rpg.Battle.Data.EffectPack finalHit;
        /// <summary>
        /// Holds at most one pending pack; ShowDamagePlate consumes it and clears it.
        /// </summary>
        private EffectPack hitAffectCache;
        /// <summary>
        /// Stays null when the prefab is missing or instantiation fails, and the private
        /// EffSkillSelect checks for that.
        /// </summary>
        private SkillSelectView skillSelectView;
        /// <summary>
        /// Five sound keys; any combo count above 4 reuses the last entry.
        /// </summary>
        private readonly string[] seNormalAttackList = new string[] { "se_rod_attack01", "se_rod_attack02", "se_rod_attack03", "se_rod_attack04", "se_rod_attack05" };
        /// <summary>
        /// Only slots 2 to 5 are filled below, so slots 0 and 1 stay null.
        /// </summary>
        private EffectPack[] spCombo = new EffectPack[6];

        public RodEffector(Hunter hunter) : base(hunter)
        {
            HunterBaseData instance = HunterBaseData.Instance;
            this.guard = instance.GetEffectPack("HN_GUARD_NML");
            this.justGuard = instance.GetEffectPack("HN_GUARD_JUST");
            this.normalHit = instance.GetEffectPack("ROD_NORMAL_HIT_EFFECT");
            this.specialHit = instance.GetEffectPack("ROD_SPECIAL_HIT_EFFECT");
            this.normalAbiHit = instance.GetEffectPack("HUN_ATK_ROD_NM_ABI");
            this.specialAbiHit = instance.GetEffectPack("HUN_ATK_ROD_SP_ABI");
            this.extraAbiHit = instance.GetEffectPack("HN_ROD_WEP_ABI_EFF01");
            this.attrFire = instance.GetEffectPack("HN_ROD_WEP_FIRE_EFF01");
            this.attrWater = instance.GetEffectPack("HN_ROD_WEP_ICE_EFF01");
            this.attrWood = instance.GetEffectPack("HN_ROD_WEP_TREE_EFF01");
            this.attrLight = instance.GetEffectPack("HN_ROD_WEP_LGHT_EFF01");
            this.attrDark = instance.GetEffectPack("HN_ROD_WEP_DARK_EFF01");
            this.attrFireHit = instance.GetEffectPack("ROD_FIRE_HIT_EFFECT");
            this.attrWaterHit = instance.GetEffectPack("ROD_ICE_HIT_EFFECT");
            this.attrWoodHit = instance.GetEffectPack("ROD_TREE_HIT_EFFECT");
            this.attrLightHit = instance.GetEffectPack("ROD_LIGHT_HIT_EFFECT");
            this.attrDarkHit = instance.GetEffectPack("ROD_DARK_HIT_EFFECT");
            this.spCombo[2] = instance.GetEffectPack("HN_ROD_CMB_SP_LV2");
            this.spCombo[3] = instance.GetEffectPack("HN_ROD_CMB_SP_LV3");
            this.spCombo[4] = instance.GetEffectPack("HN_ROD_CMB_SP_LV4");
            this.spCombo[5] = instance.GetEffectPack("HN_ROD_CMB_SP_LV5");
            // The selector view is built once per effector. If the prefab is not found, the hunter
            // has no selector and every later EffSkillSelect call does nothing.
            GameObject prefab = BattleResources.GetPrefab(BattleResources.UIModelPath("SkillSelectView"));
            if (prefab != null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
                if (gameObject != null)
                {
                    // The object is parented under the hunter's info view through AddScaleChild,
                    // then its component is fetched and the current selection is shown right away.
                    hunter.View.InfoView.AddScaleChild(gameObject.transform);
                    this.skillSelectView = gameObject.GetComponent<SkillSelectView>();
                    this.EffSkillSelect(hunter, false);
                }
            }
        }

        /// <summary>
        /// Shows the caller's text in the hunter's balloon; unlike the lance counter messages,
        /// empty text is not filtered out here.
        /// </summary>
        public void EffSequence(BattleMaster battleMaster, Hunter hunter, string msg)
        {
            hunter.View.BalloonMsg(msg, 1);
        }

        public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
            HunterStatus status = hunter.Status;
            string str = null;
            if (isSpAttack)
            {
                // Same clamping as the lance: a FirstComboCount of 4 picks spCombo[4] and 9 picks
                // spCombo[5], while counts 0 and 1 select the null slots.
                hunter.CreateEffect(battleMaster, this.spCombo[Mathf.Min(status.FirstComboCount, this.spCombo.Length - 1)], null, null);
            }
            // The switch has only a default branch, so every action type plays the combo-indexed
            // sound: count 1 gives se_rod_attack02 and count 7 gives se_rod_attack05.
            switch (actionType)
            {
                default:
                    str = this.seNormalAttackList[Mathf.Min(status.FirstComboCount, this.seNormalAttackList.Length - 1)];
                    break;
            }
            if (!string.IsNullOrEmpty(str))
            {
                SysAudioPlayer.PlaySE(str);
            }
        }

        public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
        {
            hunter.CreateEffect(battleMaster, isJustGuard ? this.justGuard : this.guard, null, null);
            Vector3 position = hunter.View.CachedTrans.position;
            battleMaster.Effector.CreateScreenEffect(isJustGuard ? base.effJustGuardPrefab : base.effGuardPrefab, position, new Vector3(0f, -30f, 0f), 1.2f);
            // A just guard uses the shared perfect-guard sound; a normal guard uses the
            // "se_sword_guard" key.
            SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_sword_guard");
        }

        public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
        {
            // The random fourth argument has a narrower range than the lance's, [-10, 10]: a
            // Random.value of 0.75 gives (1 - 1.5) * 10 = -5. One value is shared by all nodes of
            // this hit.
            float rxofst = (1f - (UnityEngine.Random.value * 2f)) * 10f;
            Action<BattleEffectNode[]> onCreate = delegate (BattleEffectNode[] nodes) {
                if (nodes != null)
                {
                    Array.ForEach<BattleEffectNode>(nodes, delegate (BattleEffectNode node) {
                        node.AddOffset(offset.x, offset.y, offset.z, rxofst);
                    });
                }
            };
            if (hasAbility)
            {
                hunter.CreateEffect(battleMaster, isSpAttack ? this.specialAbiHit : this.normalAbiHit, onCreate, null);
            }
            else
            {
                hunter.CreateEffect(battleMaster, isSpAttack ? this.specialHit : this.normalHit, onCreate, null);
            }
        }

        /// <summary>
        /// The public override always passes true to the private overload, while the constructor
        /// passes false.
        /// </summary>
        public override void EffSkillSelect(BattleMaster battleMaster, Hunter hunter)
        {
            this.EffSkillSelect(hunter, true);
        }

        public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
        {
            base.EffCriticalEffect(battleMaster, hunter, offset);
            SysAudioPlayer.PlaySE("se_rod_critical");
        }

        public override void ShowDamagePlate(BattleMaster battleMaster, Hunter hunter, long damage, string message, bool isSpAttack, bool isFinish, float exScale = 1)
        {
            // The base plate is shown first, then any pending pack is created once; clearing the
            // field stops the next plate from playing it again.
            base.ShowDamagePlate(battleMaster, hunter, damage, message, isSpAttack, isFinish, exScale);
            if (this.hitAffectCache != null)
            {
                hunter.CreateEffect(battleMaster, this.hitAffectCache, null, null);
                this.hitAffectCache = null;
            }
        }

        /// <summary>
        /// Does nothing when there is no view or when the profile's customData is not a
        /// SimJsonRodInfo. The entry is looked up in info by the hunter's SkillSelectId with no
        /// range check here, and its effectName and iconId are passed to ShowBalloon.
        /// </summary>
        private void EffSkillSelect(Hunter hunter, bool isAnim)
        {
            if (this.skillSelectView != null)
            {
                Simulation.SimJsonRodInfo customData = hunter.Status.Profile.customData as Simulation.SimJsonRodInfo;
                if (customData != null)
                {
                    Simulation.SimJsonRodInfoData data = customData.info[hunter.Status.SkillSelectId];
                    this.skillSelectView.ShowBalloon(data.effectName, data.iconId, true);
                }
            }
        }

        public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
        {
            EffectPack pack = null;
            EffectPack pack2 = null;
            // Unlisted attribute values leave both packs null, and they are still passed on to
            // CreateEffect.
            switch (attrDamage)
            {
                case AttrDamageType.Fire:
                    pack = this.attrFire;
                    pack2 = this.attrFireHit;
                    break;

                case AttrDamageType.Water:
                    pack = this.attrWater;
                    pack2 = this.attrWaterHit;
                    break;

                case AttrDamageType.Wood:
                    pack = this.attrWood;
                    pack2 = this.attrWoodHit;
                    break;

                case AttrDamageType.Light:
                    pack = this.attrLight;
                    pack2 = this.attrLightHit;
                    break;

                case AttrDamageType.Dark:
                    pack = this.attrDark;
                    pack2 = this.attrDarkHit;
                    break;
            }
            // The ability pack is requested before the attribute packs when both apply.
            if (hasAbility)
            {
                hunter.CreateEffect(battleMaster, this.extraAbiHit, null, null);
            }
            hunter.CreateEffect(battleMaster, pack, null, null);
            // Only the hit pack gets the offset, with 0 as the fourth argument instead of a random
            // value.
            hunter.CreateEffect(battleMaster, pack2, delegate (BattleEffectNode[] nodes) {
                if (nodes != null)
                {
                    Array.ForEach<BattleEffectNode>(nodes, delegate (BattleEffectNode node) {
                        node.AddOffset(offset.x, offset.y, offset.z, 0f);
                    });
                }
            }, null);
        }
    }
}

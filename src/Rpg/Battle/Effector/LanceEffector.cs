/*
 * Supplies the lance-wielding hunter's battle visuals and sounds. The constructor looks up every
 * effect pack once by key from HunterBaseData, and the counter texts are read once when the object
 * is built, so later calls only choose among cached values. The battle flow calls each Eff method
 * for one event: attack start, hit, critical, guard, counter wait, counter success or attribute
 * damage. Each one turns the event into CreateEffect or CreateBindEffect calls on the hunter, a
 * sound through SysAudioPlayer, or a balloon message. Combo progress comes from
 * hunter.Status.FirstComboCount, which picks both the special-combo pack and the normal attack
 * sound.
 */
namespace Rpg.Battle.Effector
{
    using Rpg.Battle.Data;
    using System;
    using System.Runtime.CompilerServices;
    using DRAROTEC;
    using UnityEngine;

    public class LanceEffector : HunterEffector
    {
        private Rpg.Battle.Data.EffectPack guard;
        private Rpg.Battle.Data.EffectPack justGuard;
        private Rpg.Battle.Data.EffectPack normalHit;
        private Rpg.Battle.Data.EffectPack specialHit;
        private Rpg.Battle.Data.EffectPack normalAbiHit;
        private Rpg.Battle.Data.EffectPack specialAbiHit;
        private Rpg.Battle.Data.EffectPack extraAbiHit;
        private Rpg.Battle.Data.EffectPack specialAttack;
        private Rpg.Battle.Data.EffectPack justAttack;
        private Rpg.Battle.Data.EffectPack waitCounter;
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
        /// <summary>
        /// Seven sound keys indexed by combo count; any count above 6 reuses the last entry.
        /// </summary>
        private readonly string[] seNormalAttackList = new string[] { "se_lance_attack01", "se_lance_attack02", "se_lance_attack03", "se_lance_attack04", "se_lance_attack05", "se_lance_attack06", "se_lance_attack07" };
        /// <summary>
        /// Read once at construction; if the text comes back null or empty, EffSuccessCounter shows
        /// no balloon for it.
        /// </summary>
        private readonly string strCounter = SysTextData.GetText("battle_msg_counter", new object[0]);
        private readonly string strJustCounter = SysTextData.GetText("battle_msg_just_counter", new object[0]);
        /// <summary>
        /// Indexed by combo count; the constructor fills only slots 2 to 5, so slots 0 and 1 hold
        /// null.
        /// </summary>
        private EffectPack[] spCombo = new EffectPack[6];

        /// <summary>
        /// Every pack is fetched by key here, so each effect call reuses the same pack objects
        /// instead of looking them up per event.
        /// </summary>
        public LanceEffector(Hunter hunter) : base(hunter)
        {
            HunterBaseData instance = HunterBaseData.Instance;
            this.guard = instance.GetEffectPack("HN_GUARD_NML");
            this.justGuard = instance.GetEffectPack("HN_GUARD_JUST");
            this.normalHit = instance.GetEffectPack("LANCE_NORMAL_HIT_EFFECT");
            this.specialHit = instance.GetEffectPack("LANCE_SPECIAL_HIT_EFFECT");
            this.normalAbiHit = instance.GetEffectPack("HUN_ATK_LNC_NM_ABI");
            this.specialAbiHit = instance.GetEffectPack("HUN_ATK_LNC_SP_ABI");
            this.extraAbiHit = instance.GetEffectPack("HN_LNC_WEP_ABI_EFF01");
            this.specialAttack = instance.GetEffectPack("HN_LNC_SP_ATK01");
            this.justAttack = instance.GetEffectPack("HN_LNC_SP_ATK02");
            this.waitCounter = instance.GetEffectPack("HN_LNC_COUNTER_WAIT");
            this.attrFire = instance.GetEffectPack("HN_LNC_WEP_FIRE_EFF01");
            this.attrWater = instance.GetEffectPack("HN_LNC_WEP_ICE_EFF01");
            this.attrWood = instance.GetEffectPack("HN_LNC_WEP_TREE_EFF01");
            this.attrLight = instance.GetEffectPack("HN_LNC_WEP_LGHT_EFF01");
            this.attrDark = instance.GetEffectPack("HN_LNC_WEP_DARK_EFF01");
            this.attrFireHit = instance.GetEffectPack("LANCE_FIRE_HIT_EFFECT");
            this.attrWaterHit = instance.GetEffectPack("LANCE_ICE_HIT_EFFECT");
            this.attrWoodHit = instance.GetEffectPack("LANCE_TREE_HIT_EFFECT");
            this.attrLightHit = instance.GetEffectPack("LANCE_LIGHT_HIT_EFFECT");
            this.attrDarkHit = instance.GetEffectPack("LANCE_DARK_HIT_EFFECT");
            this.spCombo[2] = instance.GetEffectPack("HN_LNC_CMB_SP_LV2");
            this.spCombo[3] = instance.GetEffectPack("HN_LNC_CMB_SP_LV3");
            this.spCombo[4] = instance.GetEffectPack("HN_LNC_CMB_SP_LV4");
            this.spCombo[5] = instance.GetEffectPack("HN_LNC_CMB_SP_LV5");
        }

        /// <summary>
        /// Shows the just-counter text when isJustCounter is true and the plain counter text
        /// otherwise, in the hunter's balloon; nothing appears if the chosen text is null or empty,
        /// and no effect or sound is played here.
        /// </summary>
        public void EffSuccessCounter(BattleMaster battleMaster, Hunter hunter, bool isJustCounter)
        {
            HunterView view = hunter.View;
            if (isJustCounter)
            {
                if (!string.IsNullOrEmpty(this.strJustCounter))
                {
                    view.BalloonMsg(this.strJustCounter, 2);
                }
            }
            else if (!string.IsNullOrEmpty(this.strCounter))
            {
                view.BalloonMsg(this.strCounter, 2);
            }
        }

        public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack)
        {
            HunterStatus status = hunter.Status;
            if (isSpAttack)
            {
                // Mathf.Min caps the index at 5, the last slot: a FirstComboCount of 3 picks
                // spCombo[3] and 8 picks spCombo[5]. Only the upper end is clamped, so counts 0
                // and 1 select the null slots and a negative count would index outside the array.
                hunter.CreateEffect(battleMaster, this.spCombo[Mathf.Min(status.FirstComboCount, this.spCombo.Length - 1)], null, null);
            }
            string str = null;
            // Attack05 and Attack09 attach different bind effects but share one special sound;
            // Attack06 only changes the sound; every other action type uses the combo-indexed
            // normal sound.
            switch (actionType)
            {
                case Rpg.Battle.Data.BiAttackData.ActionType.Attack05:
                    hunter.CreateBindEffect(battleMaster, this.specialAttack, null);
                    str = "se_lance_special02";
                    break;

                case Rpg.Battle.Data.BiAttackData.ActionType.Attack06:
                    str = "se_lance_special03";
                    break;

                case Rpg.Battle.Data.BiAttackData.ActionType.Attack09:
                    hunter.CreateBindEffect(battleMaster, this.justAttack, null);
                    str = "se_lance_special02";
                    break;

                default:
                    // Same capping as the combo pack: count 2 plays se_lance_attack03 and count 10
                    // plays se_lance_attack07.
                    str = this.seNormalAttackList[Mathf.Min(hunter.Status.FirstComboCount, this.seNormalAttackList.Length - 1)];
                    break;
            }
            if (!string.IsNullOrEmpty(str))
            {
                SysAudioPlayer.PlaySE(str);
            }
        }

        public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
        {
            // The base critical handling runs first, then the lance critical sound is added on
            // top.
            base.EffCriticalEffect(battleMaster, hunter, offset);
            SysAudioPlayer.PlaySE("se_lance_critical");
        }

        public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
        {
            // Random.value lies in [0, 1], so rxofst falls in [-45, 45]; a value of 0.25 gives (1
            // - 0.5) * 45 = 22.5. It is drawn once per call, so every node created for this hit
            // gets the same value.
            float rxofst = (1f - (UnityEngine.Random.value * 2f)) * 45f;
            // Runs with the created nodes and shifts each one by the caller's offset plus rxofst
            // as the fourth argument; a null array is skipped.
            Action<BattleEffectNode[]> onCreate = delegate (BattleEffectNode[] nodes) {
                if (nodes != null)
                {
                    Array.ForEach<BattleEffectNode>(nodes, delegate (BattleEffectNode node) {
                        node.AddOffset(offset.x, offset.y, offset.z, rxofst);
                    });
                }
            };
            // hasAbility selects the ability variant and isSpAttack the special one, giving four
            // possible packs.
            if (hasAbility)
            {
                hunter.CreateEffect(battleMaster, isSpAttack ? this.specialAbiHit : this.normalAbiHit, onCreate, null);
            }
            else
            {
                hunter.CreateEffect(battleMaster, isSpAttack ? this.specialHit : this.normalHit, onCreate, null);
            }
        }

        public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
        {
            // Both the pack on the hunter and the screen effect follow isJustGuard, so normal and
            // just guard visuals are never mixed in one call.
            hunter.CreateEffect(battleMaster, isJustGuard ? this.justGuard : this.guard, null, null);
            Vector3 position = hunter.View.CachedTrans.position;
            // The screen effect is placed at the hunter's current world position; the remaining
            // arguments are the same for both guard kinds.
            battleMaster.Effector.CreateScreenEffect(isJustGuard ? base.effJustGuardPrefab : base.effGuardPrefab, position, new Vector3(0f, -30f, 0f), 1.2f);
            SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_lance_guard");
        }

        public override void EffPrepareCounter(BattleMaster battleMaster, Hunter hunter)
        {
            // Runs when the counter stance begins; the matching success feedback comes from
            // EffSuccessCounter.
            hunter.CreateEffect(battleMaster, this.waitCounter, null, null);
            SysAudioPlayer.PlaySE("se_lance_special01");
        }

        public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
        {
            EffectPack pack = null;
            EffectPack pack2 = null;
            // Any value other than the five listed leaves both packs null, and they are still
            // passed to CreateEffect below.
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
            // Only the hit pack is shifted by offset, with 0 as the fourth argument instead of the
            // random value EffHitEffect uses; the weapon attribute pack is created without any
            // adjustment.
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

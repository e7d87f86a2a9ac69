/*
 * Bow-specific visual and sound feedback for a hunter. The constructor loads effect packs by key
 * from HunterBaseData. When the weapon carries affect data, it also loads per-combo attack and hit
 * packs plus a balloon text chosen by affect id. Overrides of the HunterEffector hooks then spawn
 * those packs, push balloon messages and play sound effects at each attack, guard, hit and
 * critical moment. Several choices clamp the hunter's FirstComboCount to the last slot of an
 * array.
 */
using UnityEngine;
using System;

using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Effector
{
public class BowEffector : HunterEffector
{
    private EffectPack guard;
    private EffectPack justGuard;

    private EffectPack normalHit;
    private EffectPack specialHit;

	private EffectPack specialBulkHit;

    private EffectPack normalAbiHit;
    private EffectPack specialAbiHit;

    // 追加属性
    private EffectPack extraAbiHit;
    private EffectPack attrFire;
    private EffectPack attrFireHit;
    private EffectPack attrWater;
    private EffectPack attrWaterHit;
    private EffectPack attrWood;
    private EffectPack attrWoodHit;
    private EffectPack attrLight;
    private EffectPack attrLightHit;
    private EffectPack attrDark;
    private EffectPack attrDarkHit;

#region Messages

	/// <summary>
	/// Stays null unless affectId is 4, 5 or 6. EffBeginAttack then skips the balloon.
	/// </summary>
	private string strAffectAttack;

	/// <summary>
	/// Indexed by FirstComboCount clamped to 6: combo 0 plays attack01, and combo 10 plays
	/// attack07.
	/// </summary>
	private readonly string[] seNormalAttackList = new string[] {
		"se_bow_attack01",
		"se_bow_attack02",
		"se_bow_attack03",
		"se_bow_attack04",
		"se_bow_attack05",
		"se_bow_attack06",
		"se_bow_attack07",
	};

	/// <summary>
	/// Field initializers look up these texts when the object is constructed, before the
	/// constructor body runs.
	/// </summary>
	private readonly string strContinuousAttack = SysTextData.GetText("battle_msg_continuous_attack");
	private readonly string strBulkAttack = SysTextData.GetText("battle_msg_bulk_attack");

#endregion

#region Effect

#region Special

    /// <summary>
    /// The constructor fills only slots 2 to 5. Slots 0 and 1 stay null, and counts of 5 or more
    /// use slot 5.
    /// </summary>
    private EffectPack[] spCombo = new EffectPack[6];
    /// <summary>
    /// Both arrays are filled only when the weapon has affect data. Otherwise every slot stays
    /// null.
    /// </summary>
    private EffectPack[] atkAffectCombo = new EffectPack[6];
	private EffectPack[] hitAffectCombo = new EffectPack[6];

#endregion

#endregion


    public BowEffector(Hunter hunter) : base(hunter)
    {
        var effectBaseData = HunterBaseData.Instance;

        this.guard = effectBaseData.GetEffectPack("HN_GUARD_NML");
        this.justGuard = effectBaseData.GetEffectPack("HN_GUARD_JUST");

        this.attrFire = effectBaseData.GetEffectPack("HN_BOW_WEP_FIRE_EFF01");
        this.attrWater = effectBaseData.GetEffectPack("HN_BOW_WEP_ICE_EFF01");
        this.attrWood = effectBaseData.GetEffectPack("HN_BOW_WEP_TREE_EFF01");
        this.attrLight = effectBaseData.GetEffectPack("HN_BOW_WEP_LGHT_EFF01");
        this.attrDark = effectBaseData.GetEffectPack("HN_BOW_WEP_DARK_EFF01");

        this.normalHit = effectBaseData.GetEffectPack("BOW_NORMAL_HIT_EFFECT");
        this.specialHit = effectBaseData.GetEffectPack("BOW_SPECIAL_HIT_EFFECT");

		this.specialBulkHit = effectBaseData.GetEffectPack("BOW_SPECIAL_BULK_HIT_EFFECT");

        this.normalAbiHit = effectBaseData.GetEffectPack("HUN_ATK_BOW_NM_ABI");
        this.specialAbiHit = effectBaseData.GetEffectPack("HUN_ATK_BOW_SP_ABI");
        this.extraAbiHit = effectBaseData.GetEffectPack("HN_BOW_WEP_ABI_EFF01");

        this.attrFireHit = effectBaseData.GetEffectPack("BOW_FIRE_HIT_EFFECT");
        this.attrWaterHit = effectBaseData.GetEffectPack("BOW_ICE_HIT_EFFECT");
        this.attrWoodHit = effectBaseData.GetEffectPack("BOW_TREE_HIT_EFFECT");
        this.attrLightHit = effectBaseData.GetEffectPack("BOW_LIGHT_HIT_EFFECT");
        this.attrDarkHit = effectBaseData.GetEffectPack("BOW_DARK_HIT_EFFECT");

        this.spCombo[2] = effectBaseData.GetEffectPack("HN_BOW_CMB_SP_LV2");
        this.spCombo[3] = effectBaseData.GetEffectPack("HN_BOW_CMB_SP_LV3");
        this.spCombo[4] = effectBaseData.GetEffectPack("HN_BOW_CMB_SP_LV4");
        this.spCombo[5] = effectBaseData.GetEffectPack("HN_BOW_CMB_SP_LV5");

        // This affect data drives both the balloon text and the affect-combo effect keys.
        var gearAudioBaseData = hunter.Status.Profile.weaponAffectBaseData;
        if (gearAudioBaseData != null) {
            switch (gearAudioBaseData.parameter.affectId) {
            case 4:
                this.strAffectAttack = SysTextData.GetText("battle_msg_bow_affect_poison");
                break;
            case 5:
                this.strAffectAttack = SysTextData.GetText("battle_msg_bow_affect_blind");
                break;
            case 6:
                this.strAffectAttack = SysTextData.GetText("battle_msg_bow_affect_weak");
                break;
            }

            for (int ai = 0; ai < this.atkAffectCombo.Length; ai++) {
                // D2 pads the slot number, so with effect "X" slot 3 loads "X_ATK_CMB03" and
                // "X_HIT_CMB03".
                this.atkAffectCombo[ai] = effectBaseData.GetEffectPack(string.Format("{0}_ATK_CMB{1:D2}",gearAudioBaseData.effect, ai));
				this.hitAffectCombo[ai] = effectBaseData.GetEffectPack(string.Format("{0}_HIT_CMB{1:D2}", gearAudioBaseData.effect, ai));
            }
        }
    }

	/// <summary>
	/// The begin, continuous and end methods play the a, b and c parts of one sound sequence. Only
	/// the begin shows a balloon.
	/// </summary>
	public void EffBeginContinuousAttack(BattleMaster battleMaster, Hunter hunter)
	{
		var hunterView = hunter.View;

		hunterView.BalloonMsg(this.strContinuousAttack, 2);
		SysAudioPlayer.PlaySE("se_bow_special01_a");
	}

	public void EffContinuousAttack(BattleMaster battleMaster, Hunter hunter)
	{
		SysAudioPlayer.PlaySE("se_bow_special01_b");
	}

	public void EffEndContinuousAttack(BattleMaster battleMaster, Hunter hunter)
	{
		SysAudioPlayer.PlaySE("se_bow_special01_c");
	}

	public void EffBulkAttack(BattleMaster battleMaster, Hunter hunter)
	{
		// An empty or missing text skips the balloon.
		if (!string.IsNullOrEmpty(this.strBulkAttack)) {
			hunter.View.BalloonMsg(this.strBulkAttack, 2);
		}
	}

	public void EffBulkHitEffect(BattleMaster battleMaster, Hunter hunter)
	{
		hunter.CreateEffect(battleMaster, this.specialBulkHit, null, null);
	}

    /// <summary>
    /// Attacks whose param is of the Affect special type take precedence over special-attack
    /// effects. Sound selection then runs regardless of which branch fired.
    /// </summary>
    public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
    {
		// 属性付与
        var status = hunter.Status;
        var attackParam = status.BiAttackData.GetParam(actionType);
        if (attackParam != null && attackParam.specialType == BiAttackData.SpecialType.Affect) {
            // With FirstComboCount 8, min(8, 5) selects slot 5.
            hunter.CreateBindEffect(battleMaster, atkAffectCombo[Mathf.Min(status.FirstComboCount, atkAffectCombo.Length - 1)], null);
            if (!string.IsNullOrEmpty(strAffectAttack)) {
                hunter.View.BalloonMsg(this.strAffectAttack, 2);
            }
        }
		else if (isSpAttack) {
			hunter.CreateEffect(battleMaster, spCombo[Mathf.Min(status.FirstComboCount, spCombo.Length - 1)], null, null);
		}

		// 音
		string seName = null;
		// Attack03 and Attack05 have fixed sounds. All other actions use the combo-indexed list.
		switch (actionType) {
		case BiAttackData.ActionType.Attack03: seName = "se_bow_special03"; break;
		case BiAttackData.ActionType.Attack05: seName = "se_bow_special02"; break;
		default:
			seName = this.seNormalAttackList[Mathf.Min(hunter.Status.FirstComboCount, this.seNormalAttackList.Length - 1)];
			break;
		}
		if (!string.IsNullOrEmpty(seName)) {
			SysAudioPlayer.PlaySE(seName);
		}
    }

    /// <summary>
    /// Shows a guard effect on the hunter and a screen effect at the hunter's position, both chosen
    /// by whether the guard was a just guard.
    /// </summary>
    public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
    {
        hunter.CreateEffect(battleMaster, isJustGuard ? this.justGuard : this.guard, null, null);
        battleMaster.Effector.CreateScreenEffect(
            isJustGuard ? this.effJustGuardPrefab : this.effGuardPrefab,
            hunter.View.CachedTrans.position,
            new Vector3(0f, -30f, 0f),
            1.2f
        );

        SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_sword_guard");
    }

    public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
    {
		// Random.value lies in [0,1], so 1 − 2v lies in [−1,1] and the result in [−5,5]. It is
		// drawn once per call and shared by every node of this effect.
		var rxofst = (1f - UnityEngine.Random.value * 2f) * 5f;
        // Offsets are applied in the load callback, once the effect nodes exist.
        System.Action<BattleEffectNode[]> eventLoaded =
            (nodes) => {
                if (nodes != null) {
                    Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, rxofst));
                }
            };
        if (hasAbility) {
            hunter.CreateEffect(battleMaster, isSpAttack ? this.specialAbiHit : this.normalAbiHit, eventLoaded, null);
        }
        else {
            hunter.CreateEffect(battleMaster, isSpAttack ? this.specialHit : this.normalHit, eventLoaded, null);
        }
    }

    /// <summary>
    /// The ability effect, when present, is spawned first. Then the attribute effect, and last the
    /// hit effect with the caller's offset.
    /// </summary>
    public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
    {
        EffectPack attrEffect = null;
        EffectPack attrHitEffect = null;

        // Any other attribute leaves both packs null, and they are still passed to CreateEffect.
        switch (attrDamage) {
        case AttrDamageType.Fire:
            attrEffect = this.attrFire;
            attrHitEffect = this.attrFireHit;
            break;
        case AttrDamageType.Water:
            attrEffect = this.attrWater;
            attrHitEffect = this.attrWaterHit;
            break;
        case AttrDamageType.Wood:
            attrEffect = this.attrWood;
            attrHitEffect = this.attrWoodHit;
            break;
        case AttrDamageType.Light:
            attrEffect = this.attrLight;
            attrHitEffect = this.attrLightHit;
            break;
        case AttrDamageType.Dark:
            attrEffect = this.attrDark;
            attrHitEffect = this.attrDarkHit;
            break;
        }

        if (hasAbility) {
            hunter.CreateEffect(battleMaster, this.extraAbiHit, null, null);
        }

        hunter.CreateEffect(battleMaster, attrEffect, null, null);
        hunter.CreateEffect(
            battleMaster,
            attrHitEffect,
            (nodes) => { if (nodes != null) Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, 0f)); },
            null);
    }

	/// <summary>
	/// Uses the hit-affect pack for the clamped combo count. Without weapon affect data this pack
	/// is null.
	/// </summary>
	public override void EffWeaponAffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
	{
		var affEffect = this.hitAffectCombo[Mathf.Min(hunter.Status.FirstComboCount, this.hitAffectCombo.Length - 1)];
		hunter.CreateEffect(battleMaster, affEffect, nodes => {
			if (nodes != null) Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, 0f));
		}, null);
	}

	public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
	{
		// Runs the shared critical handling first, then adds the bow's critical sound.
		base.EffCriticalEffect(battleMaster, hunter, offset);
		SysAudioPlayer.PlaySE("se_bow_critical");
	}

}

}

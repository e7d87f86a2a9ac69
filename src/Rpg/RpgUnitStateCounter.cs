/*
 * Counter state: the unit guards as a no-damage target while a counter-preparation particle plays.
 * Once it has waited longer than spAttackTime, the responsible side sends an Attack activity and
 * switches to Attack with the stored attack parameters. OnDestroy removes the particle, clears the
 * published attack and restarts the cooldown.
 */
using DRAROTEC;
using UnityEngine;

namespace Rpg {

///--------------------------------------------------------------------------------
///対象状態移行パラメータ
public class RpgUnitStateCounterParam
{
public RpgUnitStateAttackParam attackParam;
public float spAttackTime;
}

///--------------------------------------------------------------------------------
///対象状態
public class RpgUnitStateCounter : RpgUnitState
{
public RpgUnitStateCounter( RpgUnitStateMachine stateMachine, RpgUnitStateCounterParam param ) : base(stateMachine, RpgUnitStateType.Counter)
{
	param_		= param;
}

public int	attackNo	{get{return param_.attackParam.attackNo;}}

public override void Start()
{
	// While waiting, the unit can defend and can be targeted but takes no damage.
	unit.param.stateCapable = RpgActivityCapable.Defence | RpgActivityCapable.TargetNoDamage;
	unit.activity.attackParam = param_.attackParam;
	unit.component.animation.CrossFade( unit.param.GetMotionName(RpgUnitMotionType.Attack08), 0.15f );
	goParticle_ = RpgResourceManager.GetPrefab(RpgResourceType.Particle,RpgResourceParticle.PrepareCounter).InstantiateAsChild( unit.component.trsEffectRoot );
}

public override void OnDestroy()
{
	unit.activity.attackParam = null;
	if ( goParticle_ != null ) {
		GameObject.Destroy( goParticle_ );
		goParticle_ = null;
	}
	// The cooldown restarts at its full span whenever this state ends, whether or not the counter
	// fired.
	unit.param.cooldownTime = unit.param.cooldownSpan;
}

public override void Update()
{
	updateWaitCounter_();
}

///つぶし待ち
private void updateWaitCounter_()
{
	// Only the unit's responsible side advances the timer, so that side alone decides when the
	// counter fires.
	if ( !unit.isResponsibility ) return;
	
	guardTime_ += Time.deltaTime;
	
	if ( guardTime_ > param_.spAttackTime ) {
		// The Attack activity is sent before the local change, so others receive the same attack
		// parameters; the local switch itself waits for the machine's next Update.
		new RpgActivityInfo { type=RpgActivityType.Attack, param=param_.attackParam }.SendData( unit.unitId );
		stateMachine.ChangeState( RpgUnitStateType.Attack, param_.attackParam );
	}
}

private RpgUnitStateCounterParam	param_;	
private float	 guardTime_;
private GameObject	goParticle_;

}

}

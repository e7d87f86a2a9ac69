/*
 * Gear burst state: a phase counter runs a sequence across frames. The operating player's unit
 * shows a cutin first; other units wait a fixed time instead. Both paths jump to a shared part: a
 * particle on the first enemy, then random damage after half a second, then Idle when the burst
 * motion ends. Start empties the burst gauge and makes the unit a no-damage target.
 */
using DRAROTEC;
using UnityEngine;

namespace Rpg {

//■ギアバーストパラメータ
public class RpgUnitStateGearBurstParam
{
public int	id;
}

//■ギアバースト
public class RpgUnitStateGearBurst : RpgUnitState
{
public RpgUnitStateGearBurst( RpgUnitStateMachine stateMachine, RpgUnitStateGearBurstParam param ) : base(stateMachine, RpgUnitStateType.GearBurst)
{
	param_		= param;
}

//---
public override void Start()
{
	unit.param.burstGauge = 0;
	unit.param.stateCapable = RpgActivityCapable.TargetNoDamage;
	unit.component.animation.Play( unit.param.GetMotionName(RpgUnitMotionType.GearBurst) );
}

public override void OnDestroy()
{
	if ( goCutin_ != null ) {
		GameObject.Destroy( goCutin_ );
		goCutin_ = null;
	}
	animation_ = null;
}

public override void Update()
{
	switch( phase_ )
	{
	case 0:
		//自分のみカットイン演出
		if ( !unit.isMyOperation ) { phase_ = 10; Update(); break; }
		goCutin_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, RpgResourceManager.GetPrefab(RpgResourceType.GearBurst) );
		animation_ = goCutin_.GetComponentInChildren<Animation>();
		phase_++;
		break;
	//---カットイン演出---
	case 1:
		if ( animation_.isPlaying ) break;
		animation_ = null;
		GameObject.Destroy( goCutin_ );
		goCutin_ = null;
		phase_ = 20;
		// Calling Update directly runs phase 20 in the same frame instead of waiting for the next
		// one.
		Update();
		break;
	//---本体演出---
	case 10:
		phase_ = 10;
		counter_ = 0.0f;
		phase_++;
		break;
	case 11:
		counter_ += Time.deltaTime;
		// The wait is 1/1.2*1.7, about 1.42 s.
		if ( counter_ < 1.0f/1.2f*1.7f ) break;
		phase_ = 20;
		Update();
		break;
	//---演出共有---
	case 20:
		phase_ = 20;
		//エフェクト
		{
			// The effect and the damage both use the first enemy, so at least one enemy must
			// exist.
			var enemy = RpgUnitManager.enemies[0];
			var goEffect = RpgResourceManager.GetPrefab(RpgResourceType.Particle,RpgResourceParticle.GearBurst).InstantiateAsChild( enemy.component.transform );
			GameObject.Destroy( goEffect, 2.0f );
		}
		counter_ = 0.0f;
		phase_++;
		break;
	case 21:
		counter_ += Time.deltaTime;
		if ( counter_ > 0.5f ) {
			//自分が判定を行う
			if ( unit.isResponsibility ) {
				// Damage lies between min and max and is truncated, e.g. min 100, max 200 and
				// Random.value 0.25 give 125.
				var damage = (int)(RpgPrototypeParam.gearBurstDamageMin + (RpgPrototypeParam.gearBurstDamageMax-RpgPrototypeParam.gearBurstDamageMin)*Random.value);
				var curLife = RpgUnitManager.enemies[0].param.currentLife;
				// Capping damage at remaining life makes isDead true exactly when the hit takes
				// all of it.
				if ( damage > curLife ) damage = curLife;
				var result = new RpgAttackResult()
				{
					targetUnitId		= RpgUnitManager.enemies[0].unitId
					,targetUnitRegion	= RpgUnitRegion.Body
					,damage				= damage
					,isDead				= (damage >= curLife)
					,isArmor			= RpgUnitManager.enemies[0].conditionControl.IsCondition(RpgUnitConditionType.AngryProto)
				};
				// Applied directly here, not queued on the manager, then sent as a packet so other
				// peers apply the same result.
				RpgAttackApply.Apply( result );		//コッチが自分でやる
				RpgSpPacketTransfer<RpgSpPacketAttackResult>.SendData( result.ToPacket() );
			}
			// The phase advances on every side, responsible or not, so all of them wait for the
			// motion next.
			phase_++;
		}
		break;
	case 22:
		if ( unit.component.animation.IsPlaying(unit.param.GetMotionName(RpgUnitMotionType.GearBurst)) ) break;
		stateMachine.ChangeState( RpgUnitStateType.Idle );
		break;
	//---完了---
	}
}

private RpgUnitStateGearBurstParam	param_;	//開始パラメータ
private float		counter_;
private int			phase_;

private GameObject	goCutin_;
private Animation	animation_;

} //class
} //namespace

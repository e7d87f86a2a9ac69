/*
 * Attack state: it plays one combo step's motion and converts that step's hit, cancel, effect and
 * weak-point frames into seconds of the motion. These times decide when to spawn effects, expose a
 * weak point, run attack judgements and accept the next combo input. Start must run before Update,
 * because it builds the motion state and converted times that the update helpers read. OnDestroy
 * undoes the lock-on counts, facing, target region and particles that Start and Update set.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Rpg {

///--------------------------------------------------------------------------------
///攻撃状態移行パラメータ
public class RpgUnitStateAttackParam
{
public int[]	targetUnitIds;	//ターゲットユニットID
public int		attackNo;		//攻撃番号
public int		grade;			//攻撃グレード
}

public class RpgUnitStateAttack : RpgUnitState
{
public RpgUnitStateAttack( RpgUnitStateMachine stateMachine, RpgUnitStateAttackParam param ) : base(stateMachine, RpgUnitStateType.Attack)
{
	param_	= param;
	
	// Each check only logs and leaves the constructor early; the state object is still created
	// either way.
	if ( !SysDebug.VerifyNotNull(unit,"unit null") ) return;
	if ( !SysDebug.VerifyNotNull(unit.param,"unit param null. UnitId:{0}", unit.unitId) ) return;
	if ( !SysDebug.VerifyNotNull(param_,"Attack Param null. UnitId:{0}", unit.unitId) ) return;
}

public override void Start()
{
	// The attack number picks the combo step's data, and every timing below comes from it.
	biattackParam_ = unit.param.GetBiattackParam(param_.attackNo);

	// While attacking, the unit accepts attack and defence input; enemies are also flagged as
	// armored targets.
	unit.param.stateCapable = RpgActivityCapable.AttackInput | RpgActivityCapable.DefenceInput;
	// The current attack is published on the activity until OnDestroy clears it.
	unit.activity.attackParam = param_;
	if ( unit.param.type == RpgUnitType.Enemy ) {
		unit.param.stateCapable |= RpgActivityCapable.TargetArmor;
	}
	
	motionName_ = biattackParam_.motionName;
	motionState_ = unit.component.animation[motionName_];
	SysDebug.Assert( motionState_ != null, "Motion not found. UnitId:{0}, MotionName:{1}", unit.unitId, motionName_ );
	unit.component.animation.Play( motionName_ );
	// Rewinds the motion so a replayed clip starts from zero, matching prevAnimationTime_'s
	// starting value of 0 used by the hit check.
	motionState_.time = 0.0f;
	//アニメーションフレーム変換
	hitFrameTimes_ = new float[biattackParam_.hitFrames.Length];
	for( int i=0; i<biattackParam_.hitFrames.Length; i++ ) {
		// Frames become seconds through the clip's frame rate, e.g. frame 15 of a 30 fps clip is
		// 0.5 s.
		hitFrameTimes_[i] = biattackParam_.hitFrames[i] / motionState_.clip.frameRate;
	}
	cancelFrameTime_ = biattackParam_.cancelFrame / motionState_.clip.frameRate;
	// A cancel frame of 0 means none was set, so the combo window opens 0.1 s after the last hit,
	// e.g. at 0.6 s for a last hit at 0.5 s. With no hit frames it stays at 0.
	if ( cancelFrameTime_ == 0.0f && biattackParam_.hitFrames.Length - 1 >= 0 ) {
		cancelFrameTime_ = hitFrameTimes_[biattackParam_.hitFrames.Length-1] + 0.1f;
	}
	effectFrame_ = biattackParam_.effectFrame / motionState_.clip.frameRate;
	
	// Only single-target attacks show a visible lock-on marker; the others raise the hidden
	// lock-on count instead.
	isShowLockOnMarker_ = (biattackParam_.range == RpgUnitAttackRange.Single);
	
	// Adds this attack's lock-on count to each target. The flag keeps this to once, paired with
	// the reset after the last hit or in OnDestroy.
	setLockOnMarker_();
	
	//突っ込むのはトゥイーンで行う
	turnEnemyToTarget();
}

public override void OnDestroy(){
	resetLockOnMarker_();
	// When the combo went on, the motion keeps running and the hit counter is kept for the next
	// step; otherwise the motion stops and the count returns to zero.
	if ( !isComboSuccess_ ) {
		unit.component.animation.Stop( motionName_ );
		unit.param.numBiattackHits = 0;
	}
	//エネミーの向きを戻す
	resetEnemyToTarget();
	
	unit.activity.attackParam = null;
	
	// Resets the region to Body in case the state ended inside a weak-point window.
	unit.param.targetRegion = RpgUnitRegion.Body;
	
	if ( goParticles_ != null ) {
		foreach( var go in goParticles_ ) {
			GameObject.Destroy(go);
		}
		goParticles_ = null;
	}
}

public override void Update()
{
	updateEffect_();
	updateWeakPoint_();
	updateAttack_();
	updateStateChange_();
}

///エフェクト表示
private void updateEffect_()
{
	// Particles spawn once: goParticles_ stays non-null from the first spawn until OnDestroy, even
	// when no transform was found.
	if ( isEffectFrame_() && biattackParam_.effect != RpgResourceParticle.None && goParticles_ == null ) {
		goParticles_ = new List<GameObject>();
		List<Transform> trsList = new List<Transform>();
		switch( biattackParam_.effectTarget ) {
		case RpgEffectTarget.Self:
			trsList.Add( unit.component.trsEffectRoot );
			break;
		// Any target setting other than Self spawns on each target's current lock-on transform;
		// missing units or transforms are skipped.
		case RpgEffectTarget.Target:
		default:
			foreach( var unitId in param_.targetUnitIds ) {
				var targetUnit = RpgUnitManager.GetUnit( unitId );
				if ( targetUnit == null ) continue;
				var trsTarget = targetUnit.lockonMarker.GetCurrentTransform();
				if ( trsTarget != null ) {
					trsList.Add( trsTarget );
				}
			}
			break;
		}
		foreach( var trs in trsList ) {
			goParticles_.Add( RpgResourceManager.GetPrefab(RpgResourceType.Particle, biattackParam_.effect).InstantiateAsChild( trs ) );
		}
	}
}

///ウィークポイント更新
private void updateWeakPoint_()
{
	float animTime = motionState_.time;	//秒
	// Inside the half-open window [weakFrameBegin, weakFrameEnd), converted to seconds, the weak
	// point becomes the unit's target region; outside it, the region falls back to Body.
	if ( animTime >= (biattackParam_.weakFrameBegin / motionState_.clip.frameRate) && animTime < (biattackParam_.weakFrameEnd / motionState_.clip.frameRate) ) {
		unit.param.targetRegion = biattackParam_.weakPoint;
	} else {
		unit.param.targetRegion = RpgUnitRegion.Body;
	}
}

///攻撃命中更新
private void updateAttack_()
{
	if ( isAttackFrame_() ) {
		//攻撃判定パラメータを決め、攻撃を実行する
		var attackJudge = new RpgAttackJudge( new RpgAttackParam { attackUnitId = unit.unitId, targetUnitIds = param_.targetUnitIds, attackNo = param_.attackNo, grade = param_.grade } );
		attackJudge.ApplyAttack();

		
		numAttacked_++;
		// After the last hit frame, the lock-on markers are released before the state ends.
		if ( numAttacked_ >= hitFrameTimes_.Length ) {
			resetLockOnMarker_();
		}
	}
}

///攻撃命中フレームか判定
private bool isAttackFrame_()
{
	// Once every hit frame has fired, this returns early and prevAnimationTime_ stops updating.
	if ( numAttacked_ >= hitFrameTimes_.Length ) return false;
	
	bool isAttack = false;
	float animTime = motionState_.time;	//秒
	// A hit fires when its time lies in [previous time, current time), e.g. 0.48 s before and 0.52
	// s now fire a hit at 0.5 s. Only the next pending hit is tested per call.
	if ( prevAnimationTime_ <= hitFrameTimes_[numAttacked_] && hitFrameTimes_[numAttacked_] < animTime ) {
		isAttack = true;
	}
	prevAnimationTime_ = animTime;

	return isAttack;
}

///状態遷移更新
private void updateStateChange_()
{
	//次の連続攻撃命中
	if ( isComboAttackFrame_() ) {
		// Past the cancel time, the combo continues only if the activity has already moved to
		// Attack, Counter or Holding. The test repeats every frame while the motion plays, so
		// later input can still succeed.
		isComboSuccess_ = (unit.activity.type == RpgActivityType.Attack || unit.activity.type == RpgActivityType.Counter || unit.activity.type == RpgActivityType.Holding);
		if ( isComboSuccess_ ) {
			// On success the combo hit counter rises and the activity performs its own transition.
			// isComboSuccess_ then tells OnDestroy to keep the motion and the count.
			unit.param.stateCapable = RpgActivityCapable.Attack;
			unit.param.numBiattackHits++;	//連続攻撃カウンタアップ
			unit.activity.TransitionState();
		}
		else {
			// Without combo input, defence is added so the unit can guard for the rest of the
			// motion.
			unit.param.stateCapable |= RpgActivityCapable.Defence;
		}
	}
	
	// Once the motion stops, Idle is requested. ChangeState only queues the next state, so a later
	// request in the same frame replaces an earlier one.
	if ( !unit.component.animation.IsAnimating(motionName_) ) {
		//連続攻撃失敗はアイドル
		stateMachine.ChangeState( RpgUnitStateType.Idle );
		return;
	}
}

///キャンセルフレームか判定
private bool isComboAttackFrame_()
{
	bool isHit = false;
	float animTime = motionState_.time;	//秒
	// Strictly after, so with a cancel time of 0 the window opens as soon as the motion time
	// passes 0.
	if ( animTime > cancelFrameTime_ ) {
		isHit = true;
	}
	return isHit;
}

///エフェクトフレームか判定
private bool isEffectFrame_()
{
	bool isEffect = false;
	float animTime = motionState_.time;	//秒
	if ( animTime > effectFrame_ ) {
		isEffect = true;
	}
	return isEffect;
}

private void setLockOnMarker_()
{
	// The flag keeps set and reset balanced, so a reset after the last hit followed by one in
	// OnDestroy decrements only once.
	if ( isToggleLockOnMarker_ ) return;
	isToggleLockOnMarker_ = true;
	setLockOnMarkerCore_( true,isShowLockOnMarker_ );
}

private void resetLockOnMarker_()
{
	if ( !isToggleLockOnMarker_ ) return;
	isToggleLockOnMarker_ = false;
	setLockOnMarkerCore_( false,isShowLockOnMarker_ );
}

/// <summary>
/// Increments or decrements each target's visible or hidden lock-on count; ids with no unit are
/// skipped.
/// </summary>
private void setLockOnMarkerCore_( bool toggle, bool isShow )
{
	foreach( var unitId in param_.targetUnitIds ) {
		var unit = RpgUnitManager.GetUnit( unitId );
		if ( unit != null ) {
			if ( toggle ) {
				if ( isShow )	++unit.lockonMarker.numLockOn;
				else			++unit.lockonMarker.numInvisibleLockOn;
			} else {
				if ( isShow )	--unit.lockonMarker.numLockOn;
				else			--unit.lockonMarker.numInvisibleLockOn;
			}
		}
	}
}

///エネミーを攻撃先にむける
private void turnEnemyToTarget()
{
	// Only enemies doing single-target attacks turn. They face the first target id, using a fixed
	// yaw per id (0 for any other id), over 0.2 s.
	if ( unit.param.type == RpgUnitType.Enemy && biattackParam_.range == RpgUnitAttackRange.Single ) {
		if ( 0 < param_.targetUnitIds.Length ) {

			//ターゲットがとりあえず一人以上いることを前提に、先頭のユニットへ向ける
			float y;
			switch( param_.targetUnitIds[0] ) {
			case 2:	y=+050.0f;	break;
			case 3:	y=+030.0f;	break;
			case 4:	y=+330.0f;	break;
			case 5:	y=+310.0f;	break;
			default:y=+000.0f;	break;
			}
			
			TweenRotation.Begin( unit.component.gameObject, 0.2f, UnityEngine.Quaternion.Euler(0,y,0) );
			
		}
	} else {
		resetEnemyToTarget();
	}
}


///向きを戻す
private void resetEnemyToTarget()
{
	if ( unit.param.type == RpgUnitType.Enemy && biattackParam_.range == RpgUnitAttackRange.Single ) {
		// Tweens back to zero rotation over 0.2 s, under the same enemy and single-target
		// condition used for turning.
		TweenRotation.Begin( unit.component.gameObject, 0.2f, UnityEngine.Quaternion.identity );
	}
}

private RpgUnitStateAttackParam	param_;			//パラメータ
private RpgUnitBiattackParam	biattackParam_;	//パラメータ（コンボ攻撃情報）
private string			motionName_;	//モーション名
private AnimationState	motionState_;	//アニメーションステート
private float			prevAnimationTime_;	//アニメーションフレーム更新用
private float[]			hitFrameTimes_;		//変換済みフレームを秒に変換したもの
private int				numAttacked_;		//攻撃した回数
private float			cancelFrameTime_;	//次攻撃可能時間[秒]
private float			effectFrame_;		//エフェクトフレーム

private bool			isComboSuccess_;				//連続攻撃キャンセルフラグ
private bool			isComboFail_;			//連続攻撃キャンセルフラグ

private bool			isToggleLockOnMarker_;		//ロックオンマーカー設定フラグ
private bool			isShowLockOnMarker_;		//ロックオンマーカー表示フラグ

private List<GameObject>	goParticles_;			//エフェクト

} //class
} //namespace

namespace Rpg
{
	public class RpgUnitStateHolding : RpgUnitState
	{
		static private readonly int		maxHolding_ = 3;
		static private readonly float	forceAttackTime_ = 0.0f;

		RpgUnitStateHoldingParam	param_;
		RpgUnitBiattackParam		biattackParam_;
		string						motionName_;
		float						holdingTime_;
		int							numHolding_;
		UnityEngine.GameObject		goParticle_;
		RpgResourceParticle			particleId_;

		public RpgUnitStateHolding( RpgUnitStateMachine stateMachine, RpgUnitStateHoldingParam param )
			: base( stateMachine, RpgUnitStateType.Holding )
		{
			param_ = param;
		}

		public int attackNo
		{
			get
			{
				return param_.attackParam.attackNo;
			}
		}

		public int numHolding
		{
			get
			{
				return numHolding_;
			}
		}

		public override void Start()
		{
			unit.param.stateCapable = RpgActivityCapable.AttackInput;
			unit.activity.attackParam = param_.attackParam;
			holdingTime_ = 0.0f;
			numHolding_ = 0;
			biattackParam_ = unit.param.GetBiattackParam( param_.attackParam.attackNo );
			motionName_ = biattackParam_.motionName;
			unit.component.animation.CrossFade( motionName_, 0.15f );

			playParticle_( numHolding );
		}

		public override void OnDestroy()
		{
			unit.activity.attackParam = null;

			if ( goParticle_ != null )
			{
				UnityEngine.Object.Destroy( goParticle_ );
				goParticle_ = null;
			}
		}
			 
		public override void Update()
		{
			holdingTime_ += UnityEngine.Time.deltaTime;
			if ( numHolding_ < maxHolding_ && holdingTime_ >= param_.spAttackTime )
			{
				++numHolding_;
				holdingTime_ -= param_.spAttackTime;
				playParticle_( numHolding );
			}

			if ( unit.activity.type == RpgActivityType.Release )
			{
				unit.param.stateCapable = RpgActivityCapable.Attack;
				unit.activity.TransitionState();
			}
			else if ( isForceAttack_() )
			{
				unit.param.stateCapable = RpgActivityCapable.Attack;
				unit.activity.operation.SolveOperationCore( new RpgOperationInfo {
					type = RpgOperationType.Release, buttonNo = 2 } );
				unit.activity.TransitionState();
			}
		}

		private bool isForceAttack_()
		{
			if ( unit.isResponsibility && numHolding_ == maxHolding_ && holdingTime_ > forceAttackTime_ )
			{
				return true;
			}

#if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX
			if ( unit.isMyOperation && UnityEngine.Input.touchCount == 0 && !UnityEngine.Input.GetMouseButton(0) )
			{
				return true;
			}
#endif
			return false;
		}

		private void playParticle_( int grade )
		{
			if ( grade < 0 || grade >= maxHolding_ )
			{
				return;
			}

			// 蓄積レベル 0 は particle_grade_0、1 は particle_grade_1、、、
			RpgResourceParticle newParticleId = ( RpgResourceParticle.Grade0 + grade );

			if ( particleId_ == newParticleId )
			{
				return;
			}

			particleId_ = newParticleId;

			if ( goParticle_ != null )
			{
				UnityEngine.Object.Destroy( goParticle_ );
				goParticle_ = null;
			}

			goParticle_ = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
				RpgResourceManager.GetPrefab( RpgResourceType.Particle, particleId_ ),
				unit.component.trsEffectRoot );
		}

		private void onGUI_()
		{
			UnityEngine.GUI.Label( new UnityEngine.Rect( 40.0f, 40.0f, 200.0f, 30.0f ),
				string.Format( "{0}: {1}", numHolding_, holdingTime_ ) );
		}
	}
}

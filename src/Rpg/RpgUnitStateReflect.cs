/*
 * Guard reaction state. Start adds an RpgUnitReflectAnimation component to the unit and shows a
 * guard particle on a just guard. It also spawns a guard or just-guard damage effect at the
 * lock-on marker of the struck region. Update waits until that animation reports isDone, then
 * returns to Guard while the activity is still guarding, and to Idle otherwise. OnDestroy removes
 * the component.
 */
namespace Rpg
{
	public class RpgUnitStateReflectParam
	{
		public bool isJustGuard;
		public RpgUnitRegion targetRegion;
	}

	public class RpgUnitStateReflect : RpgUnitState
	{
		RpgUnitStateReflectParam	param_;
		RpgUnitReflectAnimation		anime_;

		public RpgUnitStateReflect( RpgUnitStateMachine stateMachine, RpgUnitStateReflectParam param )
			: base( stateMachine, RpgUnitStateType.Reflect )
		{
			param_ = param;
		}

		public override void Start()
		{
			unit.param.stateCapable = RpgActivityCapable.DefenceInput;

			// The component lives until OnDestroy, and Update reads anime_.isDone every frame, so
			// Start must have run before the first Update.
			anime_ = unit.component.transform.gameObject.AddComponent<RpgUnitReflectAnimation>();

			if ( param_.isJustGuard )
			{
				UnityEngine.GameObject guardEffect = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
					RpgResourceManager.GetPrefab( RpgResourceType.Particle, RpgResourceParticle.Guard ),
					unit.component.trsEffectRoot );
				// Both spawned objects destroy themselves on timers (2 s here, 1.2 s below), so
				// OnDestroy has nothing of theirs to clean up.
				UnityEngine.Object.Destroy( guardEffect, 2.0f );
			}

			UnityEngine.Transform marker = unit.lockonMarker.GetTransform( param_.targetRegion );
			// The effect prefab is chosen by isJustGuard and placed at the marker position with a
			// -30 vertical offset.
			UnityEngine.GameObject cntd = DRAROTEC.SysUIPanelManager.Instantiate3d( DRAROTEC.SysUIPanelId.Main,
				RpgResourceManager.GetPrefab( RpgResourceType.DamageEffect, param_.isJustGuard
					? RpgResourceDamageEffect.JustGuard : RpgResourceDamageEffect.Guard ), marker.position,
				new UnityEngine.Vector3( 0.0f, -30.0f, 0.0f ) );
			UnityEngine.Object.Destroy( cntd, 1.2f );
		}

		public override void OnDestroy()
		{
			UnityEngine.Object.Destroy( anime_ );
			anime_ = null;
		}

		public override void Update()
		{
			if ( anime_.isDone )
			{
				if ( unit.activity.isGuard )
				{
					stateMachine.ChangeState( RpgUnitStateType.Guard, null );
				}
				else
				{
					stateMachine.ChangeState( RpgUnitStateType.Idle, null );
				}
			}
		}
	}
}

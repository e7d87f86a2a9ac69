/*
 * Loads the eight prefabs for the orb slot result animation one after another without blocking,
 * and builds the animation screen from them. cmdCreate is a phase machine: phase 0 starts every
 * load, and phase 1 waits until all of them are done. Phase 1 then creates the result,
 * strength-result, add-animation, base, background and skip-button objects. It moves to phase 2 or
 * phase 3 depending on the success flag passed to the constructor. Setup reads compositionBase_,
 * so it only works after phase 1 has run. cmdRelease and OnDestroy share release_, which destroys
 * whatever has been instantiated so far.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// アニメーションビュー
	/// </summary>
	public	class	SimOrbSlotAnimView : SimPanelView {
		
		/// <summary>
		/// Each value is an index into ResourceNames and requests_, so this order must match the
		/// path array exactly; Num gives the count used to size and loop over both arrays.
		/// </summary>
		private enum ResourceType {
			CompositionResult,
			OrbSlotStrengthResult,
			AddAnim,
			BaseAnim,
			SuccessAnim,
			FailureAnim,			
			BG,
			SkipButton,

			Num,
		}

		private SimJsonGearData					gearData_ = null;
		private int								slotNum_  = 0;
		private SysResourceRequest[]			requests_ = null;
		private SimUIOrbSlotStrengthResult		orbStrengthResult_ = null;
		private SimUICompositionSlotResult		compositionResult_ = null;
		private SimUICompositionAdd				compositionAdd_ = null;
		private SimUICompositionBase			compositionBase_ = null;
		private SimUICompositionSuccess			compositionSuccess_ = null;
		private GameObject						compositionBg_ = null;
		private bool							isSuccess_ = false;
		private bool							isStrength_  = false;
		/// <summary>
		/// A time in seconds, computed in phase 1 from frame counts divided by the add-animation
		/// clip's frame rate.
		/// </summary>
		private float							baseAnimStartFrame_ = 0.0f;
		private SimUIButton						skipButton_ = null;
	    /// <summary>
	    /// Indexed by ResourceType, so the paths must stay in enum order and there must be exactly
	    /// Num of them, or cmdCreate loads the wrong prefab or runs past the end of the array.
	    /// </summary>
	    private string[]						ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/composition_result_slot.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotStrengthResult.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_add.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_base_3d.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/conposition_success.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/conposition_failure.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimBgComposition.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimAnimSkipButton.prefab",
		};

		/// <summary>
		/// Only stores its arguments; nothing is loaded until cmdCreate runs.
		/// </summary>
		public SimOrbSlotAnimView( SimJsonGearData gearData, int slotNum, bool isSuccess, bool isStrength ) {
			gearData_  = gearData;
			slotNum_   = slotNum;
			isSuccess_ = isSuccess;
			isStrength_= isStrength;
		}

		public SimUICompositionSlotResult 	compositionResult{ get { return compositionResult_; } }
		public SimUIOrbSlotStrengthResult		orbStrengthResult{ get { return orbStrengthResult_; } }
		public SimUICompositionAdd				compositionAdd { get{ return compositionAdd_; } }
		public SimUICompositionBase				compositionBase { get { return compositionBase_; } }
		public SimUICompositionSuccess			compositionSuccess { get { return compositionSuccess_; } }
		public float							baseAnimStartFrame { get { return baseAnimStartFrame_; } }
		public GameObject						compositionBg { get { return compositionBg_; } }
		public SimUIButton						skipButton { get { return skipButton_; } }



		/// <summary>
		/// Chooses which hunter model slot shows the gear. A weapon id uses the Weapon slot, and
		/// gear kinds 101, 102 and 103 use Helmet, Armor and Gauntlet. Any other kind returns
		/// without touching a model.
		/// </summary>
		public void	Setup( SimJsonGearData gearData, int weaponId, int gender )
		{
			SimUIHunterModel	model;
			if ( SimHunterUtil.IsWeapon( gearData.id ) ) {
				model = compositionBase_.GetHunterModel( SimDetailHunterPosition.Weapon );
			}
			else {
				var kind = SimHunterUtil.GetGearKind( gearData.id );
				switch ( kind ) {
				case 101:	model = compositionBase_.GetHunterModel( SimDetailHunterPosition.Helmet );		break;
				case 102:	model = compositionBase_.GetHunterModel( SimDetailHunterPosition.Armor );		break;
				case 103:	model = compositionBase_.GetHunterModel( SimDetailHunterPosition.Gauntlet );	break;
				default:	return;
				}
			}
			model.layerName = SimHunterUtil.GetCullingLayerName( 0 );
			model.SetupGearDetail( gearData.id, weaponId, gender );
		}

		/// <summary>
		/// Cmds the create.
		/// </summary>
		public override void cmdCreate() {
			// Each call handles one phase, so the panel system must keep calling until Done() is
			// reached in phase 2 or 3.
			switch( phase ) {
			case 0:
				requests_ = new SysResourceRequest[ ( int )ResourceType.Num ];
				for ( int i = 0; i < ( int )ResourceType.Num; ++i ) {
					requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
				}
				++phase;
				break;
			case 1:
				for ( int i = 0; i < ( int )ResourceType.Num; ++i ) {
					// Returning leaves phase at 1, so the next call checks again; nothing is
					// instantiated until all eight requests are done.
					if ( !requests_[ i ].isDone )	return;
				}
				compositionResult_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.CompositionResult ].prefab ).GetComponent< SimUICompositionSlotResult >();
				// The result and all three of its sub-objects start hidden; phase 2 or 3 later
				// turns on the one that matches the outcome.
				compositionResult_.gameObject.SetActive( false );
				compositionResult_.strengthObjct.SetActive( false );
				compositionResult_.extraObjct.SetActive( false );
				compositionResult_.failureObjct.SetActive( false );
				// Parented under the result's strengthRoot, so it is shown or hidden along with
				// the result object.
				orbStrengthResult_  = requests_[ ( int )ResourceType.OrbSlotStrengthResult ].prefab.InstantiateAsChild( compositionResult_.strengthRoot ).GetComponent< SimUIOrbSlotStrengthResult >();
				orbStrengthResult_.gameObject.SetActive( false );
				orbStrengthResult_.root.SetLocalPosition( Vector3.zero );
				orbStrengthResult_.Setup( gearData_, slotNum_, isSuccess_ );

				compositionAdd_     = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.AddAnim ].prefab ).GetComponent< SimUICompositionAdd >();
				compositionAdd_.gameObject.SetActive( false );
				// Goes through ten material slots. Each filled slot overwrites
				// baseAnimStartFrame_, so the highest filled index decides it. For example,
				// baseAdjustFrame 10, addAdjustFrame 5, last filled index 3 and 30 fps give (10 +
				// 15) / 30 ≈ 0.83 s. With no filled slot the value stays 0.
				for ( int i = 0; i < 10; ++i ) {
					if ( SimOrbSlotWindow.orbSlotParam.materialGear[ i ] != null )
					{
						baseAnimStartFrame_ = ( compositionAdd_.baseAdjustFrame + i * compositionAdd_.addAdjustFrame ) / compositionAdd_.addAnimation.clip.frameRate;
					}
					if ( SimOrbSlotWindow.orbSlotParam.materialGear[ i ] != null ) {
						compositionAdd_.Setup( i, SimOrbSlotWindow.orbSlotParam.materialGear[ i ] );
					}
					else {
						// Empty slots use the overload that takes no gear.
						compositionAdd_.Setup( i );
					}
				}
				compositionBase_    = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.BaseAnim ].prefab ).GetComponent< SimUICompositionBase >();
				compositionBg_      = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.BG ].prefab );
				skipButton_			= SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[ ( int )ResourceType.SkipButton ].prefab ).GetComponent< SimUIButton >();

				if ( isSuccess_ ) {
					phase = 2;
				}
				else {
					phase = 3;
				}
				break;
			case 2:
				// The success animation is stopped and hidden so that it can be started later;
				// isStrength_ decides whether the strength or the extra part of the result is
				// shown.
				compositionSuccess_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.SuccessAnim ].prefab ).GetComponent< SimUICompositionSuccess >();
				compositionSuccess_.successAnimation.Stop();
				compositionSuccess_.gameObject.SetActive( false );
				if( isStrength_ )
					compositionResult_.strengthObjct.SetActive( true );
				else
					compositionResult_.extraObjct.SetActive( true );
				Done();
				break;
			case 3:
				// The failure prefab is read through the same component type and stored in the
				// same field as the success animation, so callers can use compositionSuccess for
				// either outcome.
				compositionSuccess_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.FailureAnim ].prefab ).GetComponent< SimUICompositionSuccess >();
				compositionSuccess_.successAnimation.Stop();
				compositionSuccess_.gameObject.SetActive( false );
				compositionResult_.strengthObjct.SetActive( false );
				compositionResult_.extraObjct.SetActive( false );
				compositionResult_.failureObjct.SetActive( true );
				Done();
				break;
			}
		}
	

		/// <summary>
		/// Cmds the release.
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done();
		}

		/// <summary>
		/// Also releases here, so instances are destroyed even if this view goes away without
		/// cmdRelease.
		/// </summary>
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}
		

		/// <summary>
		/// Every branch checks for null first, so a release during phase 1, before anything exists,
		/// does nothing. The strength result is destroyed before compositionResult, which is its
		/// parent.
		/// </summary>
		protected void release_() {	
			if ( orbStrengthResult_ != null ) {
				GameObject.Destroy( orbStrengthResult_.gameObject );
				orbStrengthResult_ = null;
			}
			if ( compositionAdd_ != null ) {
				GameObject.Destroy( compositionAdd_.gameObject );
				compositionAdd_ = null;
			}	
			if ( compositionBase_ != null ) {
				GameObject.Destroy( compositionBase_.gameObject );
				compositionBase_ = null;
			}	
			if ( compositionSuccess_ != null ) {
				GameObject.Destroy( compositionSuccess_.gameObject );
				compositionSuccess_ = null;
			}
			if ( compositionResult_ != null ) {
				GameObject.Destroy( compositionResult_.gameObject );
				compositionResult_ = null;
			}
			if ( compositionBg_ != null ) {
				GameObject.Destroy( compositionBg_ );
			}
			if ( skipButton_ != null ) {
				GameObject.Destroy( skipButton_.gameObject );
				skipButton_ = null;
			}
		}

	}
}

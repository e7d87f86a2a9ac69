/*
 * Builds and shows a hunter character model for the UI. A Setup method chooses the animation
 * clips, the effect flags and the gear model names, then setupCoreAsync_ clears the previous model
 * and starts asynchronous loads into requests_. UpdateLoading must be called again and again: it
 * returns early until every request is done, then assembles the model with CreateHunterModel,
 * attaches rarity and aura effects from effectNodes_, applies layer, face material, outline and
 * visibility, and starts the animation. A loading placeholder stands in while requests are
 * pending, and a static frame counter lets only one model be built per frame across all instances.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Awake gives this component a SimHunterModelUpdator registered with SimResourceLoadManager
	/// through resist_, and OnDestroy removes it and frees every load, so the lifetime of the
	/// registration matches the component.
	/// </summary>
	public class SimUIHunterModel : MonoBehaviour
	{
		//=========================================================

		public string layerName { get { return _layerName; } set { _layerName = value; } }
		/// <summary>
		/// Returns -1 when no layer name is set; LayerMask.NameToLayer also gives -1 for a name
		/// that is not defined. UpdateLoading applies the layer only when this is 0 or more.
		/// </summary>
		public int layerId { get { return this._layerName.IsNullOrEmpty() ? -1 : LayerMask.NameToLayer(_layerName); } }
		public int layerMask { get { return 1 << this.layerId; } }
		public bool isBusy { get { return this.isBusy_; } }
		/// <summary>
		/// Setting this when a model exists re-evaluates visibility right away and replays the idle
		/// clips, so hiding and showing again restarts the animation.
		/// </summary>
		public bool isDisplay { get { return this.isDisplay_; } set { this.isDisplay_ = value; if(this.goHunter_ != null){ this.updateVisibility_(); this.playAnimation_(); }}}
		/// <summary>
		/// False while no model exists; otherwise it reports whether the queued second clip is the
		/// one currently playing.
		/// </summary>
		public bool isAnimation2 { get { return this.goHunter_ ? this.goHunter_.GetComponent<Animation>().IsPlaying(this.animationName2_) : false; } }
		/// <summary>
		/// Read by CreateHunterModel and UpdateLoading when they enable the eye and mouth nodes, so
		/// it must be set before the model is built to take effect.
		/// </summary>
		public bool hideFace { get { return this.hideFace_; } set { this.hideFace_ = value; } }
		/// <summary>
		/// Added to the loading placeholder's local position after the fixed offsets in
		/// setupCoreAsync_; SetupGearDetail sets it for helmets.
		/// </summary>
		public Vector3 loadingPosition { get { return loadingPosition_; } set { loadingPosition_ = value; } }

		//=========================================================

		[SerializeField] float _outlineWidth = 0.0002f;
		[SerializeField] string _layerName = string.Empty;


		/// <summary>
		/// The assembled model instance. It stays null until UpdateLoading has built it, and Clear
		/// destroys it.
		/// </summary>
		private GameObject goHunter_;
		/// <summary>
		/// Primary clip, played first; an empty name means no animation is started.
		/// </summary>
		private string animationName_ = "";
		/// <summary>
		/// Optional clip queued after the primary clip; empty means none is queued.
		/// </summary>
		private string animationName2_ = "";
		/// <summary>
		/// True from the start of a load in setupCoreAsync_ until UpdateLoading finishes building
		/// the model or Clear runs.
		/// </summary>
		private bool isBusy_ = false;

		/// <summary>
		/// Chooses which layer number getEffectNodes_ writes into the aura effect prefab: Layer2D
		/// gives 31, LayerRelics 26, and Non -1.
		/// </summary>
		private RelicsEffectLayer relicsEffectLayer_ = RelicsEffectLayer.Non;
		/// <summary>
		/// Chooses which aura prefab family getEffectNodes_ uses (home, normal or only variants).
		/// </summary>
		private RelicsEffectType relicsEffectType_ = RelicsEffectType.Normal;
		/// <summary>
		/// Passed to RelicsEffect.ParticleSystemEnable on the aura prefab.
		/// </summary>
		private bool relicsEffectNgui = false;
		/// <summary>
		/// When set, aura effects get RotateSet after they are created.
		/// </summary>
		private bool relicsEffectRotate_ = false;
		/// <summary>
		/// When set, effects that carry EffectRotationFixid get LockRotatereForward, unless
		/// relicsEffectRotate_ is also set.
		/// </summary>
		private bool relicsRotateForward_ = false;

		/// <summary>
		/// Normal shows the whole model; the detail types hide top-level parts so that only the
		/// inspected gear stays visible.
		/// </summary>
		private DisplayType displayType_ = DisplayType.Normal;
		/// <summary>
		/// Static, so it is shared by every instance: it holds the frame in which any instance last
		/// built a model, and UpdateLoading builds at most one model per frame.
		/// </summary>
		private static long lastCreateFrameCount_ = 0;


		/// <summary>
		/// One effect to attach: every transform under the model whose name matches node gets its
		/// own instance of prefab.
		/// </summary>
		public class EffectNodeInfo
		{
			public string node;
			public GameObject prefab;
			/// <summary>
			/// Marks the aura entries, which are the only ones affected by relicsEffectRotate_.
			/// </summary>
			public bool relicsEffect;
		}

		/// <summary>
		/// Computed by the Setup methods before loading starts and read by UpdateLoading once the
		/// model exists.
		/// </summary>
		private EffectNodeInfo[] effectNodes_ = null;
		private bool hideFace_ = false;
		/// <summary>
		/// Value 2 selects the female face material in UpdateLoading; any other value selects the
		/// male one.
		/// </summary>
		private int gender_ = 0;
		private bool initial_ = false;


		//=========================================================


		const string MALE_MATERIAL = "Assets/DLC/FaceMaterials/tex_ht_0000000_m03_{0:d4}.mat";
		/// <summary>
		/// The face number is formatted with four digits, so face 7 gives a name ending in
		/// 0007.mat; the same number is used for the male and the female path.
		/// </summary>
		const string FEMALE_MATERIAL = "Assets/DLC/FaceMaterials/tex_ht_0000000_f13_{0:d4}.mat";


		/// <summary>
		/// One slot per ResourceType entry before Num, eight in all. A null slot means that part
		/// was not requested.
		/// </summary>
		SysResourceRequest[] requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
		/// <summary>
		/// Placeholder shown while loads are pending. It is created beside this object, under the
		/// same parent, and is destroyed when the model is built or on Clear.
		/// </summary>
		GameObject			goLoading_ = null;
		Material			matFace_ = null;
		SimHunterModelUpdator updator_ = null;
		Camera modelCamera_ = null;
		/// <summary>
		/// Ancestor UIPanels, looked up once on the first visibility check and cached after that.
		/// </summary>
		UIPanel[] panels_ = null;

		Vector3				loadingPosition_ = new Vector3(0.0f, 0.0f, 0.0f);


		/// <summary>
		/// Index into requests_. Num is the array length and is never used as a slot.
		/// </summary>
		enum ResourceType
		{
			BaseModel = 0, 		//!< 基本となるモデル
			Helmet,				//!< 兜
			Armor,				//!< 鎧
			Gauntlet,			//!< 籠手
			Weapon,				//!< 武器
			Loading,			//!< ロード中表示用プレハブ
			FaceMale,			//!< 顔用マテリアル(男)
			FaceFemale,			//!< 顔用マテリアル(女)

			Num,				
		};
		public enum RelicsEffectType
		{
			Normal = 0,
			Home,
			Only,
		}
		enum RelicsEffectLayer
		{
			Layer2D = 0,
			LayerRelics,
			Non,			
		}
		enum DisplayType
		{
			Normal = 0,

			DetailWeapon,
			DetailGuard,
		}


		//=========================================================

		void Awake()
		{
			this.resist_();
		}

		void OnDestroy()
		{
			// The registration is removed before Clear, so the manager no longer holds an updator
			// for a component that is being destroyed.
			this.unresist_();
			this.Clear();
		}
		void OnEnable()
		{
			// Restarts the clips when the component is re-enabled; playAnimation_ does nothing
			// until a model exists and is active.
			this.playAnimation_();
		}

		//=========================================================
		public void PlayAnimation( SimJsonHunterData hunterData,  string animationName, string animationName2 = "" )
		{
			// The names are stored even when no model exists yet, so playAnimation_ uses them once
			// UpdateLoading has built the model.
			this.animationName_ = SimHunterUtil.GetAnimationName( hunterData.weapon.id, hunterData.gender, animationName );
			this.animationName2_ = !animationName2.IsNullOrEmpty() ? SimHunterUtil.GetAnimationName( hunterData.weapon.id, hunterData.gender, animationName2 ) : string.Empty;


			if( goHunter_ == null ) return;
			if( goHunter_.activeInHierarchy == false ) return;
			if( animationName_.IsNullOrEmpty() ) return;

			Animation animation = goHunter_.GetComponent< Animation >();

			// Cross-fades over 0.1 seconds from the current clip, unlike playAnimation_, which
			// starts the clip directly.
			animation.CrossFade( animationName_, 0.1f );
			if( !animationName2_.IsNullOrEmpty() ) animation.PlayQueued( animationName2_ );
		}


		public void Setup( SimJsonPlayerData playerData, string layerName = null, bool relicsNgui = false, Camera modelCamera = null, RelicsEffectType effectType = RelicsEffectType.Normal )
		{
			// Uses the hunter part of the player data and passes its hunter data on unchanged.
			this.Setup( playerData.hunter, layerName, relicsNgui, modelCamera, effectType );
		}

		public void Setup( SimJsonHunterData hunterData, string layerName = null, bool relicsNgui = false, Camera modelCamera = null, RelicsEffectType effectType = RelicsEffectType.Normal, bool relicsRotateForward = false )
		{
			// Unpacks the ids, gender and face of the hunter data; relicsNgui defaults to false
			// here, but to true in the int overload.
			this.Setup( hunterData.weapon.id, hunterData.helmet.id, hunterData.armor.id, hunterData.gauntlet.id, hunterData.gender, hunterData.face, layerName, relicsNgui, modelCamera, effectType, relicsRotateForward );
		}

		public void Setup( int weaponId, int helmetId, int armorId, int gauntletId, int gender, int face = -1, string layerName = null, bool relicsNgui = true, Camera modelCamera = null, RelicsEffectType effectType = RelicsEffectType.Normal, bool relicsRotateForward = false )
		{
			// The second clip is not reset here, so a name left by an earlier setup is still
			// queued after this one.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_B_lp" );
			this.displayType_ = DisplayType.Normal;

			// The relics fields must be set before getEffectNodes_, because that method reads them
			// when it configures the aura prefab.
			this.relicsEffectLayer_ = RelicsEffectLayer.Non;
			this.relicsEffectNgui = relicsNgui;
			this.modelCamera_ = modelCamera;
			this.relicsEffectType_ = effectType;
			this.relicsRotateForward_ = relicsRotateForward;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );

			gender_ = gender;


			// Resets the model: the previous model and loads are cleared inside setupCoreAsync_
			// before the new loads start.
			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				face,
				layerName );

		}

		public void SetupHunterDetail( SimJsonHunterData hunterData, string layerName = null )
		{
			this.SetupHunterDetail(
				hunterData.weapon.id,
				hunterData.helmet.id,
				hunterData.armor.id,
				hunterData.gauntlet.id,
				hunterData.gender,
				hunterData.face,
				layerName,
				false);
		}
		public void SetupHunterDetail( int weaponId, int helmetId, int armorId, int gauntletId, int gender, int face = -1, string layerName = null, bool relicsRotate = false )
		{
			// Plays the "_A" idle once and then queues the looping "_B_lp" idle.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_A" );
			this.animationName2_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_B_lp" );
			this.displayType_ = DisplayType.Normal;


			relicsEffectLayer_ = RelicsEffectLayer.Non;
			relicsEffectNgui = false;
			// Only uses the aura prefabs of the "only" family in getEffectNodes_.
			relicsEffectType_ = RelicsEffectType.Only;
			relicsEffectRotate_ = relicsRotate;
			effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );


			gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				face,
				layerName );
		}

		public void SetupBanner( int weaponId, int helmetId, int armorId, int gauntletId, int gender, int face = -1, string layerName = null )
		{
			// Uses the banner idle with no follow-up clip.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_banner" );
			this.animationName2_ = string.Empty;
			this.displayType_ = DisplayType.Normal;

			this.relicsEffectLayer_ = RelicsEffectLayer.Non;
			this.relicsEffectNgui = false;
			this.relicsEffectType_ = RelicsEffectType.Only;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );


			gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				face,
				layerName );
		}

		public void SetupBook( int weaponId, int helmetId, int armorId, int gauntletId, int gender, int face = -1, string layerName = null )
		{
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_B_lp" );
			this.animationName2_ = string.Empty;
			this.displayType_ = DisplayType.Normal;

			// Layer2D makes getEffectNodes_ write layer 31 into the aura prefab.
			this.relicsEffectLayer_ = RelicsEffectLayer.Layer2D;
			this.relicsEffectNgui = false;
			this.relicsEffectType_ = RelicsEffectType.Home;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );

			gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				face,
				layerName );

		}


		public void SetupResult( SimJsonHunterData hunterData, string layerName = null )
		{
			int weaponId = hunterData.weapon.id;
			int helmetId = hunterData.helmet.id;
			int armorId = hunterData.armor.id;
			int gauntletId = hunterData.gauntlet.id;
			int gender = hunterData.gender;

			// Uses getEffectNodesBattle_, which adds only the chest aura from the battle resources
			// and no per-gear effects; the relics layer, NGUI flag and camera are left as they
			// were.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_B_lp" );
			this.animationName2_ = string.Empty;
			this.displayType_ = DisplayType.Normal;

			this.relicsEffectType_ = SimUIHunterModel.RelicsEffectType.Normal;
			this.effectNodes_ = getEffectNodesBattle_( new int[]{ weaponId, helmetId, armorId, gauntletId } );


			this.gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				hunterData.face,
				layerName );

		}

		public void SetupDeckSelect( SimJsonHunterData hunterData, string layerName = null )
		{
			int weaponId = hunterData.weapon.id;
			int helmetId = hunterData.helmet.id;
			int armorId = hunterData.armor.id;
			int gauntletId = hunterData.gauntlet.id;
			int gender = hunterData.gender;

			// Plays the tutorial idle first, then loops the sim idle.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_tutorial" );
			this.animationName2_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_sim", "_B_lp" );
			this.displayType_ = DisplayType.Normal;

			this.relicsEffectLayer_ = RelicsEffectLayer.Non;
			this.relicsEffectNgui = false;
			this.relicsEffectType_ = RelicsEffectType.Normal;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );

			this.gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				hunterData.face,
				layerName );

		}
		//-----------------------
		//       G E A R
		//-----------------------
		public void SetupGearDetail( int gearId, int weaponId, int gender, int face = -1, string layerName = null, bool relicsRotate = false )
		{
			// Returns without changing anything when the gear id has no base data.
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetGearBaseData( gearId );
			if( baseData == null ) return;

			// A weapon gear replaces the weaponId argument, so the base model, the animation and
			// the weapon slot all follow the inspected weapon.
			this.displayType_ = SimHunterUtil.IsWeapon( baseData.id ) ? DisplayType.DetailWeapon : DisplayType.DetailGuard;
			if( displayType_ == DisplayType.DetailWeapon ) weaponId = gearId;

			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_equip" );
			this.animationName2_ = string.Empty;

			this.relicsEffectLayer_ = RelicsEffectLayer.Non;
			this.relicsEffectNgui = false;
			this.relicsEffectType_ = RelicsEffectType.Only;
			this.relicsEffectRotate_ = relicsRotate;
			// Only the inspected gear gets rarity effects, so the one-id branch in getEffectNodes_
			// can pick the head-only aura.
			this.effectNodes_ = getEffectNodes_( new int[]{ gearId } );
			// The face is hidden unless the inspected gear is a helmet.
			this.hideFace_ = ( baseData.type == EquipGearType.HELMET ) ? false : true;

			gender_ = gender;

			// Lifts the loading placeholder for helmets; no other branch here sets
			// loadingPosition.
			if( baseData.type == EquipGearType.HELMET ) loadingPosition = new Vector3( 0, 270f, 0 );

			// Each armor slot loads the inspected gear if it matches that slot, and otherwise a
			// black model of that slot's kind for the gender. For example, inspecting an armor
			// loads black helmet, gauntlet and weapon models with the real armor.
			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				( baseData.type == EquipGearType.HELMET ) ? SimHunterUtil.GetModelName( baseData.id, gender ) : SimHunterUtil.GetBlackModelName( EquipGearType.HELMET, gender ),
				( baseData.type == EquipGearType.ARMOR ) ? SimHunterUtil.GetModelName( baseData.id, gender ) : SimHunterUtil.GetBlackModelName( EquipGearType.ARMOR, gender ),
				( baseData.type == EquipGearType.GAUNTLET ) ? SimHunterUtil.GetModelName( baseData.id, gender ) : SimHunterUtil.GetBlackModelName( EquipGearType.GAUNTLET, gender ),
				( this.displayType_ == DisplayType.DetailWeapon ) ? SimHunterUtil.GetModelName( baseData.id, gender ) : SimHunterUtil.GetBlackModelName( SimHunterUtil.GetGearKind( weaponId ), gender ),
				face,
				layerName );

		}
		//-------------------
		//    F A C E
		//-------------------
		public void SetupFaceSelect( int weaponId, int helmetId, int armorId, int gauntletId, int gender, int face = -1, string layerName = null )
		{
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "idle_equip" );
			this.animationName2_ = string.Empty;
			this.displayType_ = DisplayType.Normal;

			this.relicsEffectLayer_ = RelicsEffectLayer.Non;
			this.relicsEffectNgui = false;
			this.relicsEffectType_ = RelicsEffectType.Normal;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );


			gender_ = gender;


			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				SimHunterUtil.GetModelName( weaponId, gender ),
				face,
				layerName );

		}

		public void SetupHome( SimJsonHunterData hunterData, string layerName = null )
		{
			int weaponId = hunterData.weapon.id;
			int helmetId = hunterData.helmet.id;
			int armorId = hunterData.armor.id;
			int gauntletId = hunterData.gauntlet.id;
			int gender = hunterData.gender;
			int face = hunterData.face;

			// Uses the home idle; Layer2D and an NGUI-enabled aura are set for the home screen.
			this.animationName_ = SimHunterUtil.GetAnimationName( weaponId, gender, "home_idle" );
			this.animationName2_ = string.Empty;
			this.displayType_ = DisplayType.Normal;

			relicsEffectLayer_ = RelicsEffectLayer.Layer2D;
			relicsEffectNgui = true;
			this.relicsEffectType_ = RelicsEffectType.Home;
			this.effectNodes_ = getEffectNodes_( new int[]{ weaponId, helmetId, armorId, gauntletId } );

			gender_ = gender;


			// The weapon name is null, so no weapon is requested and CreateHunterModel hides the
			// base model's "weapon" node.
			setupCoreAsync_(
				SimHunterUtil.GetBaseModelName( weaponId ),
				SimHunterUtil.GetModelName( helmetId, gender ),
				SimHunterUtil.GetModelName( armorId, gender ),
				SimHunterUtil.GetModelName( gauntletId, gender ),
				null,
				face,
				layerName );

		}

		//---------------------
		//      M A I N  
		//---------------------
		public void Clear()
		{
			if( goHunter_ != null ) {
				Destroy( goHunter_ );
				goHunter_ = null;
			}

			if( goLoading_ != null ) {
				Destroy( goLoading_ );
				goLoading_ = null;
			}

			//-------------------------

			for( int i = 0; i < this.requests_.Length; i++ ) {
				if( requests_[ i ] != null ) {
					// Each non-null request is unloaded and its slot emptied, so a later
					// UpdateLoading cannot read stale assets.
					requests_[ i ].UnloadAsset();
					requests_[ i ] = null;
				}
			}

			//-------------------------

			isBusy_ = false;
		}

		//-------------------------
		private void setupCoreAsync_( string baseModel, string helmet, string armor, string gauntlet, string weapon, int face, string layerName )
		{
			// An empty or null layer name keeps the layer set before, including the serialized
			// one.
			if( !layerName.IsNullOrEmpty() ) this.layerName = layerName;

			// Clearing first discards any model or load from an earlier setup, so only the newest
			// setup's requests are ever built.
			this.Clear();


			this.requests_[ (int)ResourceType.BaseModel ] = SysResourceLoader.LoadAsync( Rpg.Battle.Data.BattleResources.HunterModelPath( baseModel ) );
			// Each part is requested only when a name is given; the empty slots stay null and
			// later reach CreateHunterModel as null prefabs, which hide the matching base node.
			if( !string.IsNullOrEmpty( helmet ) ) this.requests_[ (int)ResourceType.Helmet ] = SysResourceLoader.LoadAsync( Rpg.Battle.Data.BattleResources.HunterModelPath( helmet ) );
			if( !string.IsNullOrEmpty( armor ) ) this.requests_[ (int)ResourceType.Armor ] = SysResourceLoader.LoadAsync( Rpg.Battle.Data.BattleResources.HunterModelPath( armor ) );
			if( !string.IsNullOrEmpty( gauntlet ) ) this.requests_[ (int)ResourceType.Gauntlet ] = SysResourceLoader.LoadAsync( Rpg.Battle.Data.BattleResources.HunterModelPath( gauntlet ) );
			if( !string.IsNullOrEmpty( weapon ) ) this.requests_[ (int)ResourceType.Weapon ] = SysResourceLoader.LoadAsync( Rpg.Battle.Data.BattleResources.HunterModelPath( weapon ) );
			this.requests_[ (int)ResourceType.Loading ] = SysResourceLoader.Load( "Assets/Common Assets/Interfaces/Prefabs/Loading/Model_Loading.prefab", SysResourceLoadType.Async );
			// A face of 0 or less falls back to the player's own hunter face, and to 1 if that is
			// not positive either. For example, face -1 with a player face of 0 gives face 1.
			if( face <= 0 ) {
				face = SimParamManager.jsonPlayerData.hunter.face;
				if( face <= 0 ) face = 1;
			}
			// Both face materials are requested; UpdateLoading picks one by gender_ once
			// everything is loaded.
			this.requests_[ (int)ResourceType.FaceMale ] = SysResourceLoader.LoadAsync( MALE_MATERIAL.FormatString( face ) );
			this.requests_[ (int)ResourceType.FaceFemale ] = SysResourceLoader.LoadAsync( FEMALE_MATERIAL.FormatString( face ) );


			this.isBusy_ = true;

			// If every request is already done, this builds the model at once and isBusy_ becomes
			// false, so no placeholder is created.
			this.UpdateLoading();


			if( isBusy_ && goLoading_ == null ) {
				// The placeholder is instantiated under this transform, then reparented to this
				// object's parent and moved up by this object's Y scale, to Z -1000 and by
				// loadingPosition, with unit scale and no rotation.
				goLoading_ = requests_[ (int)ResourceType.Loading ].prefab.InstantiateAsChild( transform );
				goLoading_.transform.parent = this.transform.parent;
				goLoading_.transform.AddLocalPositionY( this.transform.localScale.y * 1f );
				goLoading_.transform.SetLocalPositionZ( -1000f );
				goLoading_.transform.SetLocalScale( Vector3.one );
				goLoading_.transform.localRotation = Quaternion.identity;
				goLoading_.transform.AddLocalPosition( loadingPosition );

				// Makes sure the updator is registered while loading is pending; it does nothing
				// if one already exists.
				resist_();
			}
		}

		//=========================================

		public void UpdateLoading()
		{
			// Visibility is checked on every call, also when idle, so panel changes still show or
			// hide an existing model.
			updateVisibility_();

			if( !isBusy_ ) return;


			//-----------------------------------
			// 同フレームで作らないように気をつける
			//-----------------------------------
			for( int i = 0; i < this.requests_.Length; i++ ) {
				if( this.requests_[ i ] != null ) {
					if( this.requests_[ i ].isDone == false ) return;
				}
			}
			// Two instances that finish in the same frame do not both build: the second returns
			// here and builds on its next call in a later frame.
			if( lastCreateFrameCount_ == SysTime.frameCountSinceStartup ) return;
			lastCreateFrameCount_ = SysTime.frameCountSinceStartup;

			//-----------------------------------
			if( goLoading_ != null ) {
				Destroy( goLoading_ );
				goLoading_ = null;
			}

			// The face material must be chosen before CreateHunterModel, which assigns it to the
			// helmet's eye and mouth nodes.
			this.matFace_ = this.requests_[ (int)( (gender_ == 2) ? ResourceType.FaceFemale : ResourceType.FaceMale) ].asset as Material;

			this.goHunter_ = CreateHunterModel(
					this.transform,
					this.requests_[ (int)ResourceType.BaseModel ]	== null ? null : this.requests_[ (int)ResourceType.BaseModel ].prefab,
					this.requests_[ (int)ResourceType.Helmet ]		== null ? null : this.requests_[ (int)ResourceType.Helmet ].prefab,
					this.requests_[ (int)ResourceType.Armor ]		== null ? null : this.requests_[ (int)ResourceType.Armor ].prefab,
					this.requests_[ (int)ResourceType.Gauntlet ]		== null ? null : this.requests_[ (int)ResourceType.Gauntlet ].prefab,
					this.requests_[ (int)ResourceType.Weapon ]		== null ? null : this.requests_[ (int)ResourceType.Weapon ].prefab );

			// Without a base model nothing is built and isBusy_ stays true, so later calls try
			// again.
			if( goHunter_ == null ) return;

			foreach( var render in this.goHunter_.GetComponentsInChildren<SkinnedMeshRenderer>( true ) ) {
				// Skinning keeps updating for meshes that Unity would judge to be off screen, so
				// animated parts do not freeze.
				render.updateWhenOffscreen = true;
			}


			if( this.effectNodes_ != null ) {
				foreach( EffectNodeInfo effectNode in this.effectNodes_ ) {
					// Each effect node is searched by name through the whole hierarchy, and an
					// effect is created under every match; the assert expects at least one match.
					Transform[] nodeTransition = this.goHunter_.transform.FindRecursives( effectNode.node );
					SysDebug.Assert( 0 < nodeTransition.Length );

					foreach( Transform effectTransition in nodeTransition ) {
						GameObject go = effectNode.prefab.InstantiateAsChild( effectTransition );
						// When relicsRotateForward_ is set this runs for every effect, not only
						// auras, and if relicsEffectRotate_ is also set, RotateSet wins over
						// LockRotatereForward.
						if( (effectNode.relicsEffect && relicsEffectRotate_) || this.relicsRotateForward_ ) {
							EffectRotationFixid effectRot = go.GetComponent< EffectRotationFixid >();
							if( effectRot != null ) {
								if( relicsEffectRotate_ ) {
									effectRot.RotateSet();
								} else if( relicsRotateForward_ ) {
									effectRot.LockRotatereForward();
								}
							}
						}
					}
				}
			}

			//-----------------------------------
			//  レイヤー設定
			//-----------------------------------
			if( this.layerId >= 0 ) this.goHunter_.SetLayerRecursively( this.layerId, true );

			//-----------------------------------
			if( displayType_ != DisplayType.Normal ) {
				// Only active top-level children are considered, so parts that CreateHunterModel
				// has already hidden stay hidden. For example, DetailGuard keeps head, body and
				// arm and hides weapon.
				foreach( Transform trans in goHunter_.transform ) {
					if( !trans.gameObject.activeSelf ) continue;

					if( trans.gameObject.name == "head" ) trans.gameObject.SetActive( displayType_ == DisplayType.DetailGuard );
					if( trans.gameObject.name == "body" ) trans.gameObject.SetActive( displayType_ == DisplayType.DetailGuard );
					if( trans.gameObject.name == "arm" ) trans.gameObject.SetActive( displayType_ == DisplayType.DetailGuard );
					if( trans.gameObject.name == "weapon" ) trans.gameObject.SetActive( displayType_ == DisplayType.DetailWeapon );
				}
			}


			{
				Transform node = goHunter_.transform.Find( "shadow_grid" );
				if( node != null ) {
					// The shadow grid node of the model is always turned off.
					node.gameObject.SetActive( false );
				}
			}
			{
				// The eye and mouth nodes that remain on the model get the chosen face material
				// and follow hideFace_.
				Transform node = goHunter_.transform.Find( "eye" );
				if( node != null ) {
					node.gameObject.SetActive( hideFace_ == false );

					foreach( var mesh in node.GetComponentsInChildren<SkinnedMeshRenderer>( true ) ) {
						mesh.sharedMaterial = this.matFace_;
						mesh.sharedMaterials[ 0 ] = this.matFace_;
					}
				}
			}
			{
				Transform node = goHunter_.transform.Find( "mouth" );
				if( node != null ) {
					node.gameObject.SetActive( hideFace_ == false );

					foreach( var mesh in node.GetComponentsInChildren<SkinnedMeshRenderer>( true ) ) {
						mesh.sharedMaterial = this.matFace_;
						mesh.sharedMaterials[ 0 ] = this.matFace_;
					}
				}
			}


			// The outline pass comes after the effects are attached, so their renderers get the
			// width too; then visibility is checked and the clips start.
			this.updateOutline_();
			this.updateVisibility_();
			this.playAnimation_();


			this.isBusy_ = false;
		}

		/// <summary>
		/// Instantiates the base model under parent and fits each gear prefab onto its bones
		/// through Rpg.ModelUtils.SwapSkin. Returns null only when the base model is missing.
		/// </summary>
		public GameObject CreateHunterModel(
			Transform parent,
			GameObject baseModel,
			GameObject helmet,
			GameObject armor,
			GameObject gauntlet,
			GameObject weapon ) 
		{
			if( baseModel == null ) return null;


			GameObject goResult = baseModel.InstantiateAsChild( parent );

			// Collected once before any swap, including inactive transforms, and passed to
			// SwapSkin for each part as the bones of the base model.
			Transform[] nodes = goResult.GetComponentsInChildren<Transform>( true );


			//----------------------
			if( helmet != null ) {

				// 顔の要素を埋め込む
				{
					// The face settings are written into the helmet prefab itself before its skin
					// is swapped in, and the base model's own eye and mouth are destroyed only
					// when the helmet has them.
					Transform node = helmet.transform.Find( "eye" );
					if( node != null ) {
						node.gameObject.SetActive( hideFace_ == false );

						foreach( var meshFilter in node.GetComponentsInChildren<SkinnedMeshRenderer>( true ) ) {
							meshFilter.sharedMaterial = this.matFace_;
							meshFilter.sharedMaterials[ 0 ] = this.matFace_;
						}

						node = goResult.transform.Find( "eye" );
						if( node != null ) {
							Destroy( node.gameObject );
						}
					}
				}
				{
					Transform node = helmet.transform.Find( "mouth" );
					if( node != null ) {
						node.gameObject.SetActive( hideFace_ == false );

						foreach( var meshFilter in node.GetComponentsInChildren<SkinnedMeshRenderer>( true ) ) {
							meshFilter.sharedMaterial = this.matFace_;
							meshFilter.sharedMaterials[ 0 ] = this.matFace_;
						}

						node = goResult.transform.Find( "mouth" );
						if( node != null ) {
							Destroy( node.gameObject );
						}
					}
				}

				Rpg.ModelUtils.SwapSkin( nodes, helmet, parent );
			}
			else {
				// A missing part hides the base model's node of the same name (head, body, arm or
				// weapon) instead of swapping.
				Transform node = goResult.transform.Find( "head" );
				if( node != null ) node.gameObject.SetActive( false );
			}


			//----------------------
			if( armor != null ) {
				Rpg.ModelUtils.SwapSkin( nodes, armor, parent );
			}
			else {
				Transform node = goResult.transform.Find( "body" );
				if( node != null ) node.gameObject.SetActive( false );
			}


			//----------------------
			if( gauntlet != null ) {
				Rpg.ModelUtils.SwapSkin( nodes, gauntlet, parent );
			}
			else {
				Transform node = goResult.transform.Find( "arm" );
				if( node != null ) node.gameObject.SetActive( false );
			}


			//----------------------
			if( weapon != null ) {
				Rpg.ModelUtils.SwapSkin( nodes, weapon, parent );
			}
			else {
				Transform node = goResult.transform.Find( "weapon" );
				if( node != null ) node.gameObject.SetActive( false );
			}


			Transform trans = goResult.transform;
			// The instance takes the localScale of the base prefab.
			trans.localScale = baseModel.transform.localScale;


			return goResult;
		}
		//================================

		void resist_()
		{

			// Creates and registers at most one updator per component; unresist_ unregisters it
			// and clears the reference so a later call can register again.
			if( updator_ == null ) {
				updator_ = new SimHunterModelUpdator( this );
				SimResourceLoadManager.RegistHunterModel( updator_ );
			}
		}

		void unresist_()
		{

			if( updator_ != null ) {
				SimResourceLoadManager.UnRegistHunterModel( updator_ );
				updator_ = null;
			}
		}

		//================================
		EffectNodeInfo[] getEffectNodes_( params int[] ids )
		{

			// Builds the effects for up to four gear ids: rarity effects per gear slot, and one
			// aura when any gear has the rarity GameDef.RARITY_7. It reads relicsEffectType_,
			// relicsEffectLayer_, relicsEffectNgui and modelCamera_, so callers set these first.
			List<EffectNodeInfo> result = new List<EffectNodeInfo>();

			int relicsCount = 0;
			bool haveHead = false;

			foreach( var id in ids ) {

				var gear = SimBaseDataUtil.GetGearBaseData( id );

				if( gear != null ) {

					// Rank is rarity minus 3, capped at 2: rarity 4 gives rank 1, rarity 5 gives
					// rank 2 and rarity 6 also gives 2. Rarity 3 or lower gives no per-gear
					// effect. The relics count is taken before this skip.
					int eff = ( gear.rarity - 3 );
					if( gear.rarity == GameDef.RARITY_7 ) relicsCount++;
					if( eff <= 0 ) continue;
					if( 3 <= eff ) eff = 2;

					switch( gear.type ) {
						case EquipGearType.WEAPON_1:
							result.Add( new EffectNodeInfo { node = "j_buki_a", prefab = getEffectPrefab_( "swd", eff ) } );
							break;
						case EquipGearType.WEAPON_2:
							result.Add( new EffectNodeInfo { node = "j_buki_a", prefab = getEffectPrefab_( "dgr", eff ) } );
							// The twin-sword left node reuses the same "dgr" effect.
							result.Add( new EffectNodeInfo { node = "j_buki_b", prefab = getEffectPrefab_( "dgr", eff ) } ); // 左のエフェクトがないのでこれで代用
							break;
						case EquipGearType.WEAPON_3:
							result.Add( new EffectNodeInfo { node = "j_buki_b", prefab = getEffectPrefab_( "bow", eff ) } );
							break;
						case EquipGearType.WEAPON_4:
							result.Add( new EffectNodeInfo { node = "j_hammer_a", prefab = getEffectPrefab_( "hmr", eff ) } );
							break;
						case EquipGearType.WEAPON_5:
							result.Add( new EffectNodeInfo { node = "j_lance_a", prefab = getEffectPrefab_( "lnc", eff ) } );
							result.Add( new EffectNodeInfo { node = "j_buki_b", prefab = getEffectPrefab_( "shld", eff ) } );
							break;
						case EquipGearType.HELMET:
							result.Add( new EffectNodeInfo { node = "j_kao", prefab = getEffectPrefab_( "head", eff ) } );
							if( gear.rarity == GameDef.RARITY_7 ) haveHead = true;
							break;
						case EquipGearType.ARMOR:
							result.Add( new EffectNodeInfo { node = "j_mune", prefab = getEffectPrefab_( "body", eff ) } );
							break;
						case EquipGearType.GAUNTLET:
							// Gauntlets add four effects: the left and right arm effects, and the
							// "leg" effect on both shins.
							result.Add( new EffectNodeInfo { node = "j_ude_l", prefab = getEffectPrefab_( "arm_l", eff ) } ); // 左右は真ん中のEFFを使用
							result.Add( new EffectNodeInfo { node = "j_ude_r", prefab = getEffectPrefab_( "arm_r", eff ) } );
							result.Add( new EffectNodeInfo { node = "j_sune_l", prefab = getEffectPrefab_( "leg", eff ) } ); // 足のEFFがないのでこれで代用
							result.Add( new EffectNodeInfo { node = "j_sune_r", prefab = getEffectPrefab_( "leg", eff ) } );
							break;
						case EquipGearType.WEAPON_6:
							result.Add( new EffectNodeInfo { node = "j_buki_a", prefab = getEffectPrefab_( "cnn", eff ) } );
							break;
						case EquipGearType.WEAPON_7:
							result.Add( new EffectNodeInfo { node = "j_buki_a", prefab = getEffectPrefab_( "rod", eff ) } );
							break;

					}
				}
			}


			// Fewer than four relics pick the _01 aura of the current type, and exactly four pick
			// _02. For example, three RARITY_7 pieces with the Home type load the home _01 aura.
			if( 0 < relicsCount ) {
				string prefabpath = string.Empty;
				switch( this.relicsEffectType_ ) {
					case SimUIHunterModel.RelicsEffectType.Home:
						if( relicsCount < 4 )
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_home_01.prefab";
						if( relicsCount == 4 ) {
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_home_02.prefab";
						}

						break;

					case SimUIHunterModel.RelicsEffectType.Normal:
						if( relicsCount < 4 )
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_01.prefab";
						if( relicsCount == 4 ) {
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_02.prefab";
						}

						break;
					case SimUIHunterModel.RelicsEffectType.Only:
						if( relicsCount < 4 )
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_only_01.prefab";
						if( relicsCount == 4 ) {
							prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_only_02.prefab";
						}

						break;
				}

				// 頭のみの表示
				if( ids.Length == 1 && haveHead ) {
					prefabpath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_blue_aura_head_only_01.prefab";
				}

				GameObject effectprefab = SimResourceManager.GetPrefab( prefabpath );
				if( effectprefab != null ) {
					// The layer number, particle flag and camera are written onto the object that
					// GetPrefab returns, before UpdateLoading instantiates it.
					RelicsEffect addAdjJst = effectprefab.GetComponent<RelicsEffect>();
					switch( this.relicsEffectLayer_ ) {
						case SimUIHunterModel.RelicsEffectLayer.Layer2D:
							if( addAdjJst != null ) {
								addAdjJst.setLayerNum = 31;
								addAdjJst.ParticleSystemEnable( this.relicsEffectNgui );
								addAdjJst.modelCamera_ = modelCamera_;
							}

							break;
						case SimUIHunterModel.RelicsEffectLayer.LayerRelics:
							if( addAdjJst != null ) {
								addAdjJst.setLayerNum = 26;
								addAdjJst.ParticleSystemEnable( this.relicsEffectNgui );
								addAdjJst.modelCamera_ = modelCamera_;
							}

							break;
						case SimUIHunterModel.RelicsEffectLayer.Non:
							if( addAdjJst != null ) {
								addAdjJst.setLayerNum = -1;
								addAdjJst.ParticleSystemEnable( this.relicsEffectNgui );
								addAdjJst.modelCamera_ = modelCamera_;
							}

							break;
					}

					// 頭のみの表示
					if( ids.Length == 1 && haveHead ) {
						result.Add( new EffectNodeInfo { node = "j_kao", prefab = effectprefab, relicsEffect = true } );
					} else {
						result.Add( new EffectNodeInfo { node = "j_mune", prefab = effectprefab, relicsEffect = true } );
					}
				}
			}

			return result.ToArray();
		}
		EffectNodeInfo[] getEffectNodesBattle_( params int[] ids )
		{

			// Result-screen variant: it adds no per-gear effects, only a chest aura from the
			// battle resources when any gear has RARITY_7, _01 for fewer than four and _02 for
			// exactly four.
			List<EffectNodeInfo> result = new List<EffectNodeInfo>();

			int relicsCount = 0;


			foreach( var id in ids ) {

				var gear = SimBaseDataUtil.GetGearBaseData( id );

				if( gear != null ) {

					int eff = ( gear.rarity - 3 );
					if( gear.rarity == GameDef.RARITY_7 ) relicsCount++;
					if( eff <= 0 ) continue;
					if( 3 <= eff ) eff = 2;

				}
			}


			if( 0 < relicsCount ) {
				string prefabpath = string.Empty;
				if( relicsCount < 4 )
					prefabpath = Rpg.Battle.Data.BattleResources.EffectModelPath( "eff_btl_blue_aura_result_01" );
				if( relicsCount == 4 ) {
					prefabpath = Rpg.Battle.Data.BattleResources.EffectModelPath( "eff_btl_blue_aura_result_02" );
				}

				GameObject effectprefab = Rpg.Battle.Data.BattleResources.GetPrefab( prefabpath );
				if( effectprefab != null ) {
					RelicsEffect addAdjJst = effectprefab.GetComponent<RelicsEffect>();

					result.Add( new EffectNodeInfo { node = "j_mune", prefab = effectprefab, relicsEffect = true } );
				}
			}

			return result.ToArray();
		}
		GameObject getEffectPrefab_( string name, int rank )
		{

			// Argument 1 is the rank as two digits and argument 0 is the effect name, so name
			// "swd" with rank 1 gives eff_sim_kira_01_swd.prefab.
			string filepath = "Assets/DLC/Effects/sim/Prefabs/eff_sim_kira_{1:D2}_{0}.prefab".FormatString( name, rank );

			return SimResourceManager.GetPrefab( filepath );
		}
		//============================
		void playAnimation_()
		{
			// Does nothing until the model exists, is active and has a clip name; both the
			// isDisplay setter and OnEnable rely on this.
			if( goHunter_ == null ) return;
			if( goHunter_.activeInHierarchy == false ) return;
			if( animationName_.IsNullOrEmpty() ) return;

			Animation animation = goHunter_.GetComponent< Animation >();
			// Starts the primary clip at once; the optional second clip is queued to follow it.
			animation.Play( animationName_ );
			if( !animationName2_.IsNullOrEmpty() ) animation.PlayQueued( animationName2_ );
		}

		void updateOutline_()
		{
			// Includes inactive renderers. Renderer.material gives each renderer its own material
			// instance, so the width is not written into shared material assets.
			var items = this.GetComponentsInChildren< Renderer >( true );
			foreach( var item in items ) {
				item.material.SetFloat( "_OutlineWidth", _outlineWidth );
			}
		}
		//============================
		bool isVisible_ = true;
		/// <summary>
		/// Combined with isVisible_: the model is active only when both are true.
		/// </summary>
		bool isDisplay_ = true;
		void updateVisibility_()
		{
			if( panels_ == null ) panels_ = GetComponentsInParent< UIPanel >( true );


			if( goHunter_ != null ) {

				// Whether the model was active before this check, so the clips restart only when
				// it changes from hidden to shown.
				bool playing = goHunter_.activeInHierarchy;

				this.isVisible_ = true;
				foreach( var panel in panels_ ) {
					// Visible only when every cached ancestor UIPanel is enabled and active in the
					// hierarchy and has alpha above 0.01. A panel at alpha 0.005 hides the model;
					// with no panels it stays visible.
					isVisible_ = isVisible_ && panel.enabled && panel.gameObject.activeInHierarchy && ( panel.alpha > 0.01f );
				}

				goHunter_.SetActive( isVisible_ && isDisplay_ );

				if( isVisible_ && isDisplay_ && !playing ) playAnimation_();
			}
		}
	}

	/// <summary>
	/// 武具種別 (SimJsonGearBaseData.type、GameDef の値). 武器の番号はエフェクトの種類 (swd, dgr, bow, hmr, lnc, cnn, rod) の順.
	/// </summary>
	public static class EquipGearType
	{
		public const int HELMET		= GameDef.GEAR_TYPE_G_HEAD;
		public const int ARMOR		= GameDef.GEAR_TYPE_G_BODY;
		public const int GAUNTLET	= GameDef.GEAR_TYPE_G_ARM;
		public const int WEAPON_1	= GameDef.GEAR_TYPE_W_L_SWORD;
		public const int WEAPON_2	= GameDef.GEAR_TYPE_W_T_SWORD;
		public const int WEAPON_3	= GameDef.GEAR_TYPE_W_BOW;
		public const int WEAPON_4	= GameDef.GEAR_TYPE_W_HAMMER;
		public const int WEAPON_5	= GameDef.GEAR_TYPE_W_LANCE;
		public const int WEAPON_6	= GameDef.GEAR_TYPE_W_CANNON;
		public const int WEAPON_7	= GameDef.GEAR_TYPE_W_ROD;
	}
}

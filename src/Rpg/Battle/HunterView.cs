/*
 * Drives the on-screen parts of one hunter in battle, on top of the shared BattlerView behaviour.
 * Awake keeps any child views set in the inspector and builds the missing sub view and info panel
 * from prefabs at the hunter's position. LateUpdate keeps the sub view and a visible indicator
 * placed on the hunter each frame, and OnDestroy destroys the sub, info, indicator and gear burst
 * cutin objects. Most setters and methods forward to the sub view (damage numbers, balloons,
 * status texts) or the info panel (life, aura, gauges, icons) and do nothing when that view is
 * missing. Three flags (isShowSub, isShowInfo, isHideInfo) together decide what Show turns on. The
 * two cutin setups are coroutines that load prefabs asynchronously, so callers must run them with
 * StartCoroutine.
 */
using System.Collections;
using DRAROTEC;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	/// <summary>
	/// ハンターView.
	/// </summary>
	public class HunterView : BattlerView
	{
		/// <summary>
		/// Balloon ids of BalloonMsg: a rebirth shout is of the pinch/help/death kind (1).
		/// </summary>
		public static class TalkMsgType
		{
			/// <summary>
			/// Passed as the id to BalloonMsg, where 1 selects ShowBalloon01.
			/// </summary>
			public const int Continue = 1;
		}

		/// <summary>
		/// The sub view.
		/// </summary>
		[SerializeField]
		private HunterSubView subView;

		/// <summary>
		/// The view of Info.
		/// </summary>
		[SerializeField]
		private HunterInfoView infoView;

		/// <summary>
		/// The view of indicator.
		/// </summary>
		[SerializeField]
		private GameObject indicatorView;

		/// <summary>
		/// The shadow.
		/// </summary>
		[SerializeField]
		private GameObject shadow;
	
		/// <summary>
		/// The information view.
		/// </summary>
		public HunterInfoView InfoView { get { return infoView; } }

		/// <summary>
		/// ハンター付帯情報View
		/// </summary>
		public HunterSubView SubView { get { return subView; } }



		/// <summary>
		/// 攻撃上昇.
		/// </summary>
		public string StatusUp { set { if ( subView != null ) subView.StatusUp = value; } }

		/// <summary>
		/// 攻撃減少.
		/// </summary>
		public string StatusDown { set { if ( subView != null ) subView.StatusDown = value; } }

		/// <summary>
		/// 生命力増減.
		/// </summary>
		public string MagicUp { set { if ( subView != null ) subView.MagicUp = value; } }

		/// <summary>
		/// 技巧増減.
		/// </summary>
		public string EnchantUp { set { if ( subView != null ) subView.EnchantUp = value; } }

		/// <summary>
		/// オーラ名.
		/// </summary>
		public string AuraName { set { if ( infoView != null ) infoView.AuraName = value; } }

		/// <summary>
		/// オーラゲージ.
		/// </summary>
		public float AuraGauge { set { if ( infoView != null ) infoView.AuraGauge = value; } }

		/// <summary>
		/// 時間ゲージ.
		/// </summary>
		public float TimeGauge { set { if ( infoView != null ) infoView.TimeGauge = value; } }

		/// <summary>
		/// 体力.
		/// </summary>
		public float Life { set { if ( infoView != null ) infoView.Life = value; } }

		/// <summary>
		/// 開始時点の体力.
		/// </summary>
		public float StartLife { set { if ( infoView != null ) infoView.StartLife = value; } }

		/// <summary>
		/// ロール.
		/// </summary>
		public int Role { set { if ( infoView != null ) infoView.Role = value; } }

		/// <summary>
		/// 登場順.
		/// </summary>
		public int Number { set { if ( infoView != null ) infoView.Number = value; } }

		/// <summary>
		/// プレイヤー名.
		/// </summary>
		public string Name { set { if ( infoView != null ) infoView.Name = value; } }

		/// <summary>
		/// 強調表示.
		/// </summary>
		public bool IsEmphasis { set { if ( infoView != null ) infoView.IsEmphasis = value; } }

		/// <summary>
		/// おれの色を設定
		/// </summary>
		public Color MyColor
		{ 
			get
			{
				return this.infoView.MyColor;
			}
			set
			{
				if ( this.infoView != null ) this.infoView.MyColor = value;
			}
		}

		/// <summary>
		/// コンディション名
		/// </summary>
		public string ConditionName
		{ 
			get
			{
				// Unlike the MyColor getter, this returns null instead of reading from a missing
				// info view.
				return this.infoView != null ? this.infoView.ConditionName : null;
			}
			set
			{
				if ( this.infoView != null ) this.infoView.ConditionName = value;
			}
		}
	 
		/// <summary>
		/// 情報パネルのスケール
		/// </summary>
		public float InfoScale 
		{ 
			set
			{
				if ( this.infoView != null ) infoView.Scale = value;
			}
		}


		#region Status

		/// <summary>
		/// AddStatusIcon handles only the members from Power through DarkTolerance, and
		/// AddStatusConditionIcon handles only the ten Anti members. Passing a member from the
		/// other group to either method adds no icon.
		/// </summary>
		public enum Status
		{
			Power,
			Speed,
			AddStunRate,
			Defence,
			Critical,
			FirePower,
			WaterPower,
			WoodPower,
			LightPower,
			DarkPower,
			FireTolerance,
			WaterTolerance,
			WoodTolerance,
			LightTolerance,
			DarkTolerance,
			AntiHeat,
			AntiCold,
			AntiDark,
			AntiWind,
			AntiFireAbsorb,
			AntiWaterAbsorb,
			AntiWoodAbsorb,
			AntiLightAbsorb,
			AntiDarkAbsorb,
			AntiLight
		}

		/// <summary>
		/// Each member maps to one sprite in AddEnchantStatusIcon, and that icon always carries a
		/// level label.
		/// </summary>
		public enum EnchantStatus
		{
			PowerUp,
			DefenceUp,
			FirePowerUp,
			WaterPowerUp,
			WoodPowerUp,
			LightPowerUp,
			DarkPowerUp,
			FireToleranceUp,
			WaterToleranceUp,
			WoodToleranceUp,
			LightToleranceUp,
			DarkToleranceUp,
			ExtraDamageForBirdBeast,
			ExtraDamageForInsect,
			ExtraDamageForAquatic,
			ExtraDamageForDivineBeast,
			ExtraDamageForDragon,
			ExtraDamageForGenesis,
		}
		#endregion

		#region Cutin

		/// <summary>
		/// The cutin views.
		/// </summary>
		private GearBurstCutin2DView[] cutinViews = new GearBurstCutin2DView[ 4 ];

		/// <summary>
		/// The monster burst cutin view.
		/// </summary>
		private MonsterBurstCutin2DView mbCutinView;

		/// <summary>
		/// ギアバーストカットイン
		/// </summary>
		public GearBurstCutin2DView this[ GearType gearType ]
		{
			get
			{
				// The enum value is used directly as the array index. The array has four slots, so
				// any value outside 0 to 3 makes the array access throw. A slot stays null until
				// SetupGearBurst has finished for that gear type.
				int id = (int)gearType;
				SysDebug.Assert( id >= 0 && id < cutinViews.Length );
				return cutinViews[ id ];
			}
		}

		/// <summary>
		/// モンスターバーストカットイン
		/// </summary>
		public MonsterBurstCutin2DView MbCutinVIew
		{
			// This stays null until a SetupMonsterBurst coroutine has finished and found the
			// component on the loaded prefab.
			get { return mbCutinView; }
		}
		#endregion

		/// <summary>
		/// awake.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			// エフェクトはむねに
			EffectRoot = SysTransformExtension.FindRecursive( CachedTrans, "j_mune", false );
	
			// A view assigned in the inspector is kept. If the prefab has no HunterSubView
			// component, subView stays null and every member that forwards to it does nothing.
			if ( subView == null )
			{
				string path = BattleResources.FieldModelPath( "HunterSub" );
				GameObject go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
				subView = go.GetComponent<HunterSubView>();
			}

			if ( infoView == null )
			{
				string path = BattleResources.FieldModelPath( "HunterInfo" );
				GameObject go = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
				infoView = go.GetComponent<HunterInfoView>();
				if ( infoView != null )
				{
					// A newly built info panel starts with both the aura root and its gauge
					// hidden.
					infoView.ShowAura( false, false );
				}
			}

			if ( shadow == null )
			{
				// The shadow is found by the child name "shadow_grid". If no such child exists,
				// shadow stays null and ShowShadow has no effect.
				Transform trans = CachedTrans.FindRecursive( "shadow_grid", false );
				if ( trans != null ) shadow = trans.gameObject;
			}
		}

		/// <summary>
		/// late Update.
		/// </summary>
		private void LateUpdate()
		{
			// subはこちらの座標で位置調整
			if ( subView != null )
			{
				// Unity runs LateUpdate after every Update, so the sub view is placed using the
				// hunter's position after this frame's movement.
				SysUIPanelManager.Adjust3d( subView.transform, CachedTrans.position );
			}
			// A hidden indicator is not repositioned. It snaps back into place on the first frame
			// after ShowIndicator(true).
			if ( indicatorView != null && indicatorView.activeSelf )
			{
				SysUIPanelManager.Adjust3d( indicatorView.transform, CachedTrans.position );
			}
		}

		/// <summary>
		/// Each field is set to null after its object is destroyed, so any later forwarding call
		/// sees a missing view and skips its work.
		/// </summary>
		private void OnDestroy()
		{
			if ( subView != null )
			{
				GameObject.Destroy( subView.gameObject );
				subView = null;
			}

			if ( infoView != null )
			{
				GameObject.Destroy( infoView.gameObject );
				infoView = null;
			}

			if ( indicatorView != null )
			{
				GameObject.Destroy( indicatorView.gameObject );
				indicatorView = null;
			}

			for ( int i = 0; i < cutinViews.Length; i++ )
			{
				if ( cutinViews[i] != null )
				{
					GameObject.Destroy( cutinViews[i].gameObject );
					cutinViews[i] = null;
				}
			}
		}

		/// <summary>
		/// These flags remember the last ShowSub, ShowInfo and HideInfo requests, so that Show can
		/// combine them with its own argument.
		/// </summary>
		private bool isShowSub = true;
		private bool isShowInfo = true;
		private bool isHideInfo;
		#region Show

		/// <summary>
		/// 表示/非表示
		/// </summary>
		/// <param name="tf">If set to <c>true</c> tf.</param>
		public override void Show( bool tf )
		{
			base.Show( tf );

			// The sub view is active only when both Show and ShowSub allow it. For example,
			// ShowSub(false) followed by Show(true) keeps it off.
			if ( subView != null ) subView.gameObject.SetActive( tf && isShowSub );

			// HideInfo(true) overrides both other flags. For example, Show(true) with
			// ShowInfo(true) and HideInfo(true) leaves the panel inactive.
			if ( infoView != null ) infoView.gameObject.SetActive( tf && isShowInfo && !isHideInfo );
		}

		/// <summary>
		/// サブ表示/非表示.
		/// </summary>
		public void ShowSub( bool tf )
		{
			isShowSub = tf;

			// This applies tf directly and does not check the last Show argument, so ShowSub(true)
			// turns the sub view on even while the hunter is hidden.
			if ( subView != null ) subView.gameObject.SetActive( tf );
		}

		/// <summary>
		/// ステータスをクリア.
		/// </summary>
		public void ClearStatus()
		{
			if ( subView != null ) subView.ClearStatus();
		}

		#endregion

		#region Info

		/// <summary>
		/// 情報表示/非表示
		/// </summary>
		public void ShowInfo( bool tf )
		{
			isShowInfo = tf;
			// Like ShowSub, this ignores the last Show argument and combines only the two info
			// flags.
			if ( infoView != null ) infoView.gameObject.SetActive( isShowInfo && !isHideInfo );
		}

		public void HideInfo( bool tf )
		{
			// The panel comes back only when HideInfo(false) is called while isShowInfo is also
			// true.
			isHideInfo = tf;
			if ( infoView != null ) infoView.gameObject.SetActive( isShowInfo && !isHideInfo );
		}

		/// <summary>
		/// Shows the aura.
		/// </summary>
		/// <param name="root">If set to <c>true</c> root.</param>
		/// <param name="gauge">If set to <c>true</c> gauge.</param>
		public void ShowAura( bool root, bool gauge = false )
		{
			if ( infoView != null ) infoView.ShowAura( root, gauge );
		}

		/// <summary>
		/// Disps the aura status.
		/// </summary>
		/// <param name="status">Status.</param>
		public void DispAuraStatus( string status )
		{
			if ( infoView != null ) infoView.DispAuraStatus( status );
		}
		#endregion

		#region Indicator

		/// <summary>
		/// Creates the indicator.
		/// </summary>
		public void CreateIndicator()
		{
			// The indicator is built only once, and later calls return without doing anything.
			if ( indicatorView == null )
			{
				string path = BattleResources.FieldModelPath( "Indicator" );
				indicatorView = SysUIPanelManager.Instantiate3d( SysUIPanelId.Main, BattleResources.GetPrefab( path ), CachedTrans.position );
				// When the prefab's RelayMessage relays, the indicator deactivates itself. After
				// that, LateUpdate stops repositioning it.
				indicatorView.GetComponent<RelayMessage>().onRelay = () =>
				{
					indicatorView.SetActive( false );
				};
				// The new indicator stays hidden until ShowIndicator(true) is called.
				indicatorView.SetActive( false );
			}
		}

		/// <summary>
		/// Shows the indicator.
		/// </summary>
		/// <param name="tf">If set to <c>true</c> tf.</param>
		public void ShowIndicator( bool tf )
		{
			if ( indicatorView != null )
			{
				indicatorView.SetActive( tf );
				if ( tf )
				{
					// The forward animation restarts on every call with true. Calling with false
					// only deactivates the object.
					ActiveAnimation.Play( indicatorView.GetComponent<Animation>(), AnimationOrTween.Direction.Forward );
				}
			}
		}
		#endregion

		#region Shadow

		/// <summary>
		/// Shows the shadow.
		/// </summary>
		/// <param name="tf">If set to <c>true</c> tf.</param>
		public void ShowShadow( bool tf )
		{
			if ( shadow != null ) shadow.SetActive( tf );
		}
		#endregion

		#region Icon

		/// <summary>
		/// アイコンの追加.
		/// </summary>
		/// <param name="status">ステータス</param>
		/// <param name="upDown">true:up / false:down</param>
		public void AddStatusIcon( HunterView.Status status, bool upDown )
		{
			if ( infoView != null )
			{
				// Power through Critical have numbered up and down sprites; for example, Speed
				// with upDown false adds "spr_down_02". The element power and tolerance members
				// have only up sprites, so a down request for them adds nothing.
				switch ( status )
				{
				case HunterView.Status.Power:
					infoView.AddStatusIcon( upDown ? "spr_up_01" : "spr_down_01", string.Empty );
					break;
				case HunterView.Status.Speed:
					infoView.AddStatusIcon( upDown ? "spr_up_02" : "spr_down_02", string.Empty );
					break;
				case HunterView.Status.AddStunRate:
					infoView.AddStatusIcon( upDown ? "spr_up_03" : "spr_down_03", string.Empty );
					break;
				case HunterView.Status.Defence:
					infoView.AddStatusIcon( upDown ? "spr_up_04" : "spr_down_04", string.Empty );
					break;
				case HunterView.Status.Critical:
					infoView.AddStatusIcon( upDown ? "spr_up_05" : "spr_down_05", string.Empty );
					break;
				case HunterView.Status.FirePower:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_01_fire", string.Empty );
					break;
				case HunterView.Status.WaterPower:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_01_water", string.Empty );
					break;
				case HunterView.Status.WoodPower:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_01_wood", string.Empty );
					break;
				case HunterView.Status.LightPower:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_01_light", string.Empty );
					break;
				case HunterView.Status.DarkPower:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_01_dark", string.Empty );
					break;
				case HunterView.Status.FireTolerance:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_04_fire", string.Empty );
					break;
				case HunterView.Status.WaterTolerance:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_04_water", string.Empty );
					break;
				case HunterView.Status.WoodTolerance:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_04_wood", string.Empty );
					break;
				case HunterView.Status.LightTolerance:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_04_light", string.Empty );
					break;
				case HunterView.Status.DarkTolerance:
					if ( upDown ) infoView.AddStatusIcon( "spr_up_04_dark", string.Empty );
					break;
				}
			}
		}

		/// <summary>
		/// Adds the enchant status icon.
		/// </summary>
		/// <param name="status">Status.</param>
		/// <param name="level">Level.</param>
		public void AddEnchantStatusIcon( HunterView.EnchantStatus status, int level )
		{
			if ( infoView != null )
			{
				// The level becomes the icon's text; for example, level 3 gives "Lv3". Every
				// enchant icon receives this text, unlike the plain status icons, which pass an
				// empty string.
				string arg = string.Format( "Lv{0}", level );

				switch ( status )
				{
				case EnchantStatus.PowerUp:
					infoView.AddStatusIcon( "spr_e_up_01", arg );
					break;
				
				case EnchantStatus.DefenceUp:
					infoView.AddStatusIcon( "spr_e_up_02", arg );
					break;

				case EnchantStatus.FirePowerUp:
					infoView.AddStatusIcon( "spr_e_up_01_fire", arg );
					break;
				
				case EnchantStatus.WaterPowerUp:
					infoView.AddStatusIcon( "spr_e_up_01_water", arg );
					break;
				
				case EnchantStatus.WoodPowerUp:
					infoView.AddStatusIcon( "spr_e_up_01_wood", arg );
					break;

				case EnchantStatus.LightPowerUp:
					infoView.AddStatusIcon( "spr_e_up_01_light", arg );
					break;				
				case EnchantStatus.DarkPowerUp:
					infoView.AddStatusIcon( "spr_e_up_01_dark", arg );
					break;

				case EnchantStatus.FireToleranceUp:
					infoView.AddStatusIcon( "spr_e_up_04_fire", arg );
					break;
				case EnchantStatus.WaterToleranceUp:
					infoView.AddStatusIcon( "spr_e_up_04_water", arg );
					break;
				case EnchantStatus.WoodToleranceUp:
					infoView.AddStatusIcon( "spr_e_up_04_wood", arg );
					break;
				case EnchantStatus.LightToleranceUp:
					infoView.AddStatusIcon( "spr_e_up_04_light", arg );
					break;
				case EnchantStatus.DarkToleranceUp:
					infoView.AddStatusIcon( "spr_e_up_04_dark", arg );
					break;

				case EnchantStatus.ExtraDamageForBirdBeast:
					infoView.AddStatusIcon( "spr_e_up_05_birdbeast", arg );
					break;
				case EnchantStatus.ExtraDamageForInsect:
					infoView.AddStatusIcon( "spr_e_up_05_insect", arg );
					break;
				case EnchantStatus.ExtraDamageForAquatic:
					infoView.AddStatusIcon( "spr_e_up_05_aquatic", arg );
					break;
				case EnchantStatus.ExtraDamageForDivineBeast:
					infoView.AddStatusIcon( "spr_e_up_05_divinebeast", arg );
					break;
				case EnchantStatus.ExtraDamageForDragon:
					infoView.AddStatusIcon( "spr_e_up_05_dragon", arg );
					break;
				case EnchantStatus.ExtraDamageForGenesis:
					infoView.AddStatusIcon( "spr_e_up_05_genesis", arg );
					break;
				}
			}
		}

		/// <summary>
		/// Adds the multi buff status icon.
		/// </summary>
		public void AddMultiBuffStatusIcon()
		{
			if ( infoView != null )
				infoView.AddStatusIcon( "spr_up_potion", string.Empty );
		}

		/// <summary>
		/// アイコンの追加：状態異常
		/// </summary>
		/// <param name="status">ステータス</param>
		public void AddStatusConditionIcon( HunterView.Status status )
		{
			if ( infoView != null )
			{
				// Only the Anti members are handled, each with its own disable sprite. Any other
				// member adds nothing.
				switch ( status )
				{
				case HunterView.Status.AntiHeat:
					infoView.AddStatusIcon( "status_icon_disable_hot", string.Empty );
					break;
				case HunterView.Status.AntiCold:
					infoView.AddStatusIcon( "status_icon_disable_cold", string.Empty );
					break;
				case HunterView.Status.AntiDark:
					infoView.AddStatusIcon( "status_icon_disable_dark", string.Empty );
					break;
				case HunterView.Status.AntiWind:
					infoView.AddStatusIcon( "status_icon_disable_wind", string.Empty );
					break;
				case HunterView.Status.AntiFireAbsorb:
					infoView.AddStatusIcon( "status_icon_disable_fire_absorb", string.Empty );
					break;
				case HunterView.Status.AntiWaterAbsorb:
					infoView.AddStatusIcon( "status_icon_disable_water_absorb", string.Empty );
					break;
				case HunterView.Status.AntiWoodAbsorb:
					infoView.AddStatusIcon( "status_icon_disable_wood_absorb", string.Empty );
					break;
				case HunterView.Status.AntiLightAbsorb:
					infoView.AddStatusIcon( "status_icon_disable_light_absorb", string.Empty );
					break;
				case HunterView.Status.AntiDarkAbsorb:
					infoView.AddStatusIcon( "status_icon_disable_dark_absorb", string.Empty );
					break;
				case HunterView.Status.AntiLight:
					infoView.AddStatusIcon( "status_icon_disable_light", string.Empty );
					break;
				}
			}
		}

		/// <summary>
		/// Sets up the gear burst.
		/// </summary>
		/// <returns>The gear burst.</returns>
		/// <param name="gearType">Gear type.</param>
		/// <param name="gbName">Gb name.</param>
		/// <param name="monsterId">Monster identifier.</param>
		/// <param name="rarity">Rarity.</param>
		public IEnumerator SetupGearBurst( GearType gearType, string gbName, int monsterId, int rarity )
		{
			// When the battle context hides cutins, the coroutine ends at once and the slot for
			// this gear type stays null.
			if ( BattleContext.Instance.HideGearBurstCutin ) yield break;

			int id = (int)gearType;
			// The assert checks only the upper bound of the index.
			SysDebug.Assert( id < cutinViews.Length );
			// The slot acts as a per-type cache. If a view already exists, the call does nothing,
			// so a different gbName or monsterId in a later call is not applied.
			if ( cutinViews[ id ] == null )
			{
				// 位置調整
				Vector3 screenPos = Camera.main.WorldToScreenPoint( CachedTrans.position );
				// The hunter's world position becomes a left-anchored GUI position. Only its y is
				// used below, with x set to 0, so the cutin sits at the left edge at the hunter's
				// height.
				Vector3 uiPos = SysSingletonBase<SysCameraClip>.instance.ScreenToGUIPos3( screenPos, SysCameraClip.Side.Left );

				// The rarity is clamped to the range 1 to 6; for example, 0 gives
				// "GearBurstCutinRarity1", 9 gives "GearBurstCutinRarity6" and 4 gives
				// "GearBurstCutinRarity4".
				string path = BattleResources.UIModelPath( string.Format( "GearBurstCutinRarity{0}", Mathf.Clamp( rarity, 1, 6 ) ) );
				// The coroutine yields one frame at a time until the load finishes. The prefab is
				// used only after that.
				SysResourceRequest request = SysResourceLoader.Load( path, true, false );
				while ( request.isBusy ) yield return null;

				GameObject go = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Left, request.prefab, new Vector2( 0f, uiPos.y ) );
				GearBurstCutin2DView cutinView = go.GetComponent<GearBurstCutin2DView>();
				// The view is stored in its slot only when the component exists. Setup runs before
				// the view is cached.
				if ( cutinView != null )
				{
					cutinView.Setup( gbName, monsterId );
					cutinViews[ id ] = cutinView;
				}
			}
		}

		/// <summary>
		/// Sets up the monster burst.
		/// </summary>
		/// <returns>The monster burst.</returns>
		/// <param name="gbName">Gb name.</param>
		/// <param name="monsterId">Monster identifier.</param>
		public IEnumerator SetupMonsterBurst( string gbName, int monsterId )
		{
			// Unlike the gear burst setup, this has no cache check. Each completed call loads and
			// instantiates a new cutin and points mbCutinView at it.
			if ( BattleContext.Instance.HideGearBurstCutin ) yield break;

			// 位置調整
			Vector3 screenPos = Camera.main.WorldToScreenPoint( CachedTrans.position );
			Vector3 uiPos = SysSingletonBase<SysCameraClip>.instance.ScreenToGUIPos3( screenPos, SysCameraClip.Side.Left );

			string path = BattleResources.UIModelPath( string.Format( "MonsterBurstCutin" ) );
			SysResourceRequest request = SysResourceLoader.Load( path, true, false );
			while ( request.isBusy ) yield return null;

			GameObject go = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Left, request.prefab, new Vector2( 0f, uiPos.y ) );
			MonsterBurstCutin2DView cutinView = go.GetComponent<MonsterBurstCutin2DView>();
			if ( cutinView != null )
			{
				cutinView.Setup( gbName, monsterId );
				mbCutinView = cutinView;
			}
		}
		#endregion

		/// <summary>
		/// 終了
		/// </summary>
		private void OnEndBattle()
		{
			// The info is cleared first, then hidden through HideInfo. After this, neither
			// Show(true) nor ShowInfo(true) brings the panel back until HideInfo(false) is called.
			ClearInfo();
			HideInfo( true );
		}

		/// <summary>
		/// Clears the icons.
		/// </summary>
		public void ClearStatusIcons()
		{
			if ( infoView != null ) infoView.ClearStatusIcons();
		}

		/// <summary>
		/// 更新開始
		/// </summary>
		public void BeginUpdateStatusIcons()
		{
			if ( infoView != null )
				infoView.BeginUpdateStatusIcons();
		}

		/// <summary>
		/// 更新終了
		/// </summary>
		public void EndUpdateStatusIcons()
		{
			if ( infoView != null )
				infoView.EndUpdateStatusIcons();
		}

		/// <summary>
		/// Disps the info.
		/// </summary>
		/// <param name="questGearBonusFlag">ギアボーナスフラグ</param>
		/// <param name="abilityGroups">Ability groups.</param>
		public void DispInfo( int questGearBonusFlag, HunterAbilityGroup[] abilityGroups )
		{
			if ( infoView != null ) infoView.DispInfo( questGearBonusFlag, abilityGroups );
		}

		/// <summary>
		/// Clears the info.
		/// </summary>
		public void ClearInfo()
		{
			if ( infoView != null ) infoView.ClearInfo();
		}

		/// <summary>
		/// Disps the damage.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="value">Value.</param>
		public void DispDamage( DamageType type, long value )
		{
			if ( subView != null )
			{
				// The value is shown as plain decimal text; for example, 1200 gives "1200". The
				// type only chooses the sprite style, and a type not listed here shows nothing.
				string arg = value.ToString();
				switch ( type )
				{
					case DamageType.Normal:
						subView.DispDamage( "damage_normal", arg );
						break;
					case DamageType.Poison:
						subView.DispDamage( "damage_poison", arg );
						break;
					case DamageType.Heal:
						subView.DispDamage( "damage_heal", arg );
						break;
					case DamageType.Thunder:
						subView.DispDamage( "damage_thunder", arg );
						break;
					case DamageType.JustGuard:
						subView.DispDamage( "damage_justguard", arg );
						break;
				}
			}
		}

		/// <summary>
		/// Disps the miss.
		/// </summary>
		public void DispMiss()
		{
			if ( subView != null )
			{
				// A miss reuses the normal damage style, with the text "Miss" in place of a
				// number.
				subView.DispDamage( "damage_normal", "Miss" );
			}
		}

		/// <summary>
		/// Show the element icon.
		/// </summary>
		/// <param name="attr">Attr.</param>
		public void ShowAttrIcon( int attr )
		{
			if ( subView != null ) subView.ShowAttrIcon( attr );
		}

		public void ShowAttrIcon( BattleAttrIconView.AttrImageType attr )
		{
			// This overload converts the enum to its integer value and calls the int version.
			ShowAttrIcon( (int)attr );
		}

		/// <summary>
		/// Balloon the message.
		/// </summary>
		/// <param name="txt">Text.</param>
		/// <param name="id">Identifier.</param>
		public void BalloonMsg( string txt, int id )
		{
			if ( subView != null )
			{
				// Ids 1 to 3 choose one of three balloon styles. Any other id shows no balloon.
				switch ( id )
				{
				case 1:
					subView.ShowBalloon01( txt );
					break;
				case 2:
					subView.ShowBalloon02( txt );
					break;
				case 3:
					subView.ShowBalloon03( txt );
					break;
				}
			}
		}
	}
}

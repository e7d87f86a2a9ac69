/*
 * Builds the full gear detail screen. cmdCreate loads the ResourceNames prefabs asynchronously,
 * waits for every request, and then instantiates the profile, hunter model, title, background and
 * model switch panels into this view's panel. Setup must run after creation. It fills the profile
 * and title, picks the hunter model slot from the gear id, and prepares the source monster's model
 * unless that monster is a dummy. It then dresses the hunter model with the gear, weapon, gender
 * and face. cmdShow resets the model rotation before the base show. release_ destroys every
 * instantiated object and clears all component references.
 */
using System;
using UnityEngine;

namespace Simulation {
	public class SimGearDetailView:SimPanelView {
		// リソースタイプ一覧
		enum ResourceType {
			SimDetailGearProfile = 0,
			SimDetailHunterModel,
			SimDetailGearTitle,
			SimBgDetail,
			SimDetailModelSubSwitch,
			SimUIButton,
			/// <summary>
			/// Num sizes the request array and both load loops, so each entry above needs a path at
			/// the same index in ResourceNames.
			/// </summary>
			Num,
		}

		// リソース名のリスト
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailGearProfile.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailHunterModel.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailGearTitle.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimBgDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailModelSubSwitch.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillMatch2.prefab",
		};

		// リソースリクエスト
		private DRAROTEC.SysResourceRequest[] requests_;
		private GameObject goSimDetailGearProfile_;
		private GameObject goHunterModel_;
		private GameObject goGearTitle_;
		private GameObject goSimBG_;
		private GameObject goMonsterModel_;
		private SimUIDetailGearProfile gearProfile_;
		/// <summary>
		/// オブジェクトプロパティ
		/// </summary>
		/// <value>The gear profile.</value>
		public SimUIDetailGearProfile gearProfile {
			get{ return gearProfile_; }
		}

		private SimUIDetailGearTitle gearTitle_;
		/// <summary>
		/// オブジェクトプロパティ
		/// </summary>
		/// <value>The gear title.</value>
		public SimUIDetailGearTitle gearTitle {
			get{ return gearTitle_; }
		}

		private SimUIDetailHunterModel hunterModel_;
		/// <summary>
		/// オブジェクトプロパティ
		/// </summary>
		/// <value>The gear model.</value>
		public SimUIDetailHunterModel gearModel {
			get{ return hunterModel_; }
		}

		private SimUIDetailModelSubSwitch modelSubSwitch_;
		/// <summary>
		/// モデルスイッチオブジェクトプロパティ
		/// </summary>
		public SimUIDetailModelSubSwitch modelSubSwitch {
			get { return modelSubSwitch_; }
		}

		private SimUIMonsterModel monsterModel_;
		/// <summary>
		/// モンスターモデルオブジェクトプロパティ
		/// </summary>
		public SimUIMonsterModel monsterModel {
			get { return monsterModel_; }
		}

		public SimUIButton buttonSkillMatch {
			get {
				// Reads through gearProfile, so it returns a value only after cmdCreate has
				// instantiated the profile.
				return gearProfile.buttonSkillMatch;
			}
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="gearData">Gear data.</param>
		/// <param name="weaponId">Weapon identifier.</param>
		/// <param name="gender">Gender.</param>
		/// <param name="face">Face.</param>
		public void Setup( SimJsonGearData gearData, int weaponId, int gender,int face = -1 ) {
			gearProfile_.Setup( gearData );

			gearTitle_.Setup( gearData );

			SimUIHunterModel hunterModel;
			// A weapon always uses the Weapon slot. Other gear takes its slot from its kind; for
			// example, kind 102 selects Armor.
			if( SimHunterUtil.IsWeapon( gearData.id ) ) {
				hunterModel = hunterModel_.GetHunterModel( SimDetailHunterPosition.Weapon );
			}else {
				int kind = SimHunterUtil.GetGearKind( gearData.id );

				switch( kind ) {
				case 101:
					hunterModel = hunterModel_.GetHunterModel( SimDetailHunterPosition.Helmet );
					break;
				case 102:
					hunterModel = hunterModel_.GetHunterModel( SimDetailHunterPosition.Armor );
					break;
				case 103:
					hunterModel = hunterModel_.GetHunterModel( SimDetailHunterPosition.Gauntlet );
					break;
				default:
					// Any other kind returns here after the profile and title are set, leaving the
					// monster model and hunter model untouched.
					return;
				}
			}

			// The monster id comes from the gear's base data. A dummy monster gets no monster
			// model, and the model switch is hidden instead.
			int monsterId = SimBaseDataUtil.GetBaseData( gearData ).monsterId;

			//ダミーモンスター以下のベースデータでは探すとエラーが出て落ちる
			if (!SimMonsterUtil.GetMonsterBaseData(monsterId).isDummy){
				
				// The monster model is taken from the hunter model panel, set up for this gear and
				// left hidden. This field is not assigned when the monster is a dummy.
				monsterModel_ = hunterModel_.monsterModel;

				// Item kind 169 moves the monster model to the "2D" layer; other kinds keep
				// whatever layer it already has.
				if( SimItemUtil.GetItemKind( monsterId ) == 169 ) {
					monsterModel_.layerName = "2D";
				}

				monsterModel_.SetupBook( gearData.id );
				monsterModel_.gameObject.SetActive(false);
			} else {
				modelSubSwitch_.gameObject.SetActive(false);
			}

			// The layer is set from culling layer index 0 before SetupGearDetail dresses the
			// model.
			hunterModel.layerName = SimHunterUtil.GetCullingLayerName( 0 );
			hunterModel.SetupGearDetail( gearData.id, weaponId, gender, face );
		}

		/// <summary>
		/// 生成処理を行います
		/// </summary>
		public override void cmdCreate () {
			switch ( phase ) {
			// 0:リソースのロードをリクエスト
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i],DRAROTEC.SysResourceLoadType.Async,false );
				}
				phase++;
				break;
			//1:リソースのロードが完了するのを待つ
			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				// インスタンスを生成
				goSimDetailGearProfile_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId,DRAROTEC.SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailGearProfile].prefab );
				gearProfile_ = goSimDetailGearProfile_.GetComponent<SimUIDetailGearProfile>();

				goHunterModel_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId,DRAROTEC.SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailHunterModel].prefab );
				goHunterModel_.GetComponent<BoxCollider>().enabled = false;
				hunterModel_ = goHunterModel_.GetComponent<SimUIDetailHunterModel>();

				goGearTitle_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId,DRAROTEC.SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailGearTitle].prefab );
				goGearTitle_.SetActive( false );
				gearTitle_ = goGearTitle_.GetComponent<SimUIDetailGearTitle>();

				goSimBG_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId,DRAROTEC.SysUIAnchorType.Center,requests_[(int)ResourceType.SimBgDetail].prefab );
				// The switch is kept only as its component, with TopRight anchoring, unlike the
				// centered panels above.
				modelSubSwitch_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId,DRAROTEC.SysUIAnchorType.TopRight,requests_[(int)ResourceType.SimDetailModelSubSwitch].prefab ).GetComponent<SimUIDetailModelSubSwitch>();
				modelSubSwitch_.SetButtonObject( false );

				Done( null );
				break;
			}
		}

		/// <summary>
		/// 表示処理を行います
		/// </summary>
		public override void cmdShow() {
			// The rotation is reset before the base show runs, so each showing starts from the
			// model's initial rotation.
			hunterModel_.InitRotation();

			SelfCommand( base.cmdShow, this.args );
			Done( null );
		}

		/// <summary>
		/// 解放処理を行います
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done( null );
		}

		/// <summary>
		/// 保持しているオブジェクトを開放する
		/// </summary>
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}
		/// <summary>
		/// 保持しているオブジェクトを解放する
		/// </summary>
		protected void release_() {
			// Each object is destroyed only if present and then nulled, so the calls from both
			// cmdRelease and OnDestroy do not destroy anything twice.
			if( goSimDetailGearProfile_ != null ) {
				UnityEngine.Object.Destroy( goSimDetailGearProfile_ );
				goSimDetailGearProfile_ = null;
			}
			if( goHunterModel_ != null ) {
				UnityEngine.Object.Destroy( goHunterModel_ );
				goHunterModel_ = null;
			}
			if( goGearTitle_ != null ) {
				UnityEngine.Object.Destroy( goGearTitle_ );
				goGearTitle_ = null;
			}
			if( goSimBG_ != null ) {
				UnityEngine.Object.Destroy( goSimBG_ );
				goSimBG_ = null;
			}
			if( modelSubSwitch_ != null ) {
				// The switch is held only as a component, so its gameObject is destroyed here; the
				// reference itself is cleared with the others below.
				UnityEngine.Object.Destroy( modelSubSwitch_.gameObject );
			}

			// These component references belonged to the objects destroyed above, so all of them
			// are cleared together.
			gearProfile_ = null;
			hunterModel_ = null;
			gearTitle_ = null;
			monsterModel_ = null;
			modelSubSwitch_ = null;
		}
	}
}

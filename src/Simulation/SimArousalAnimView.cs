/*
 * Builds the awakening result screen for one gear item. The constructor keeps the gear data.
 * cmdCreate loads every prefab asynchronously and, once all have loaded, creates under panelId the
 * orb slot window, the ability window, the weapon-kind gauge, the 3D still, one of three success
 * animations, a background and a skip button. The gear's awakeCount, compared with its base awake
 * table, decides which success prefab is used and whether viewType becomes 1. Setup needs
 * cmdCreate to have finished because it reads compositionBase_, and cmdRelease and OnDestroy both
 * tear down through release_.
 */
using UnityEngine;

namespace Simulation{
	/// <summary>
	/// 覚醒合成画面のシーン.
	/// </summary>
	public class SimArousalAnimView : SimPanelView {
		/// <summary>
		/// The stored gear data is the only input read by getNeedMsgChangeCount and by the UI setup
		/// in cmdCreate, so it must be present before the create phase runs.
		/// </summary>
		public SimArousalAnimView(SimJsonGearData gearData){
			originGearData_ = gearData;
		}

		/// <summary>
		/// 覚醒ウィンドウ(一枚の場合は通常の覚醒、二枚の場合は覚醒後の表示をするようにしている).
		/// </summary>
		// 現状通常のウィンドウ見せて後に発言するウィンドウを出すので二枚ある形
		public SimUIArousalAfterAbility arousalAbility {
			get{return arousalAbility_;}
		}
		private SimUIArousalAfterAbility arousalAbility_;

		public SimUIArousalAfterSlot arousalSlot {
			get{return arousalSlot_;}
		}
		private SimUIArousalAfterSlot arousalSlot_;

		/// <summary>
		/// 0:通常の覚醒/1:覚醒後の表示
		/// </summary>
		public int viewType { 
			get{return viewType_;}
		}
		/// <summary>
		/// Starts at 0 and is set to 1 in cmdCreate only when getNeedMsgChangeCount reports at
		/// least one slot newly opened by this awakening; nothing sets it back to 0.
		/// </summary>
		private int viewType_ = 0;

		/// <summary>
		/// 覚醒するのに必要な武器種をどのくらい集めているかを表示する.
		/// </summary>
		public SimUIArousalAdd compositionAdd {
			get{ return compositionAdd_;}
		}
		private SimUIArousalAdd compositionAdd_;	
		/// <summary>
		///  元素内容を表示するためのUI、武器データ。
		/// </summary>
		public SimUICompositionBase compositionBase {
			get { 
				return compositionBase_;
			}
		}
		private SimUICompositionBase compositionBase_;
	
		/// <summary>
		/// 覚醒成功時のアニメーション.
		/// </summary>
		public SimUICompositionSuccess compositionArousal{
			get{ 
				return compositionArousal_;
			}
		}
		private SimUICompositionSuccess compositionArousal_;

		/// <summary>
		/// 詳細ウィンドウのbgの表示
		/// </summary>
		public GameObject compositionBg {
			get{
				return compositionBg_;
			}
		}
		private GameObject compositionBg_;

		/// <summary>
		/// スキップボタン
		/// </summary>
		public SimUIButton skipButton {
			get{
				return skipButton_;
			}
		}
		private SimUIButton skipButton_;
		
		/// <summary>
		/// リソースの種類.
		/// </summary>
		private enum ResourceType {
			/// <summary>
			/// Each value is an index into both ResourceNames and requests_, so the path list must
			/// stay in this order; Num must stay last because it gives the array length and the
			/// load loop count.
			/// </summary>
			ArousalAbility = 0,		
			AddAnim,				
			BaseAnim,				
			ArousalAnim,			
			UltraAnim,
			GokuAnim,
			BG,
			SkipButton,
			ArousalOrbSlot,
			Num,
		}

		/// <summary>
		/// ロードするリソースのパス.
		/// </summary>
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_result_ability.prefab"
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_awake_add.prefab"// 集めた武器種ゲージ
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_base_3d.prefab"// 一枚絵
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_awake_message.prefab"// 特殊覚醒時
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_awake_message_02.prefab"//ウルトラ覚醒時
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_awake_message_03.prefab"//悟空覚醒時
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimBgComposition.prefab"//ディティールページのBG
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimAnimSkipButton.prefab"
			, "Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/composition_result_slot.prefab"
		};
		
		/// <summary>
		/// ロード中に使用するローカル変数.
		/// </summary>
		private DRAROTEC.SysResourceRequest[] requests_;
		
		/// <summary>
		/// 装備IDをもとにハンターを描画する(カリングレイヤーを設定したものにする)
		/// </summary>
		public void Setup(SimJsonGearData gearData,int weaponId,int gender) {
			// Picks the hunter model slot from the gear: weapons use the Weapon position,
			// otherwise gear kind 101, 102 or 103 selects Helmet, Armor or Gauntlet, and any other
			// kind returns without drawing. compositionBase_ is created in cmdCreate, so calling
			// this earlier dereferences null.
			SimUIHunterModel hunterModel;

			if(SimHunterUtil.IsWeapon(gearData.id)){
				hunterModel = compositionBase_.GetHunterModel (SimDetailHunterPosition.Weapon);
			}else{
				int gearKind = SimHunterUtil.GetGearKind (gearData.id);

				switch(gearKind){
				case(101):
					hunterModel = compositionBase_.GetHunterModel (SimDetailHunterPosition.Helmet);
					break;
				case(102):
					hunterModel = compositionBase_.GetHunterModel (SimDetailHunterPosition.Armor);
					break;
				case(103):
					hunterModel = compositionBase_.GetHunterModel (SimDetailHunterPosition.Gauntlet);
					break;
				default:
					return;
				}


			}

			hunterModel.layerName = SimHunterUtil.GetCullingLayerName(0);
			hunterModel.SetupGearDetail(gearData.id,weaponId,gender,-1,null,false);

		}

		// 覚醒分のデータ
		private SimJsonGearData originGearData_;

		// 今回の覚醒で新たに開いたオーブスロットの数を返す
		private int getNeedMsgChangeCount(){
	
			// Compares two rows of the base awake table: pass one marks the slots open at row
			// awakeCount, pass two counts those still closed at row awakeCount - 1, over slots 0
			// to orb.Length - 5. Example: orbSlotOpen {1,1,0,0} at the current row and {1,0,0,0}
			// at the previous row give 1. With awakeCount 0 no row matches index -1, so the result
			// is 0.
			bool[] isGet = new bool[]{false,false,false,false};

			// 現在の覚醒段階で開いているスロットを調べる
			int awakeIndex = 0;
			foreach(SimJsonGearAwakeBaseData awakeBaseData in SimBaseDataUtil.GetBaseData(originGearData_).awake){
				for(int i = 0; i < originGearData_.orb.Length - 4;i++){
					if(awakeBaseData.orbSlotOpen[i] > 0 && originGearData_.awakeCount == awakeIndex){
						isGet[i] = true;
					}
				}
				awakeIndex++;
			}

			// 一つ前の覚醒段階では閉じていたスロットを数える
			awakeIndex = 0;
			int count = 0;
			foreach(SimJsonGearAwakeBaseData awakeBaseData in SimBaseDataUtil.GetBaseData(originGearData_).awake){
				for(int i = 0; i < originGearData_.orb.Length - 4;i++){
					if(isGet[i] && originGearData_.awakeCount - 1 == awakeIndex && awakeBaseData.orbSlotOpen[i] == 0){
						count++;
					}
				}
				awakeIndex++;
			}
			
			return count;
		}

		#region SimPanelView Override
		/// <summary>
		/// コンストラクト用.
		/// ロード開始.
		/// </summary>
		public override void cmdCreate() {
			// Works as a two-step state machine on phase: step 0 starts the loads and advances,
			// step 1 returns early until every request is done, then builds the whole UI and calls
			// Done. Each call runs at most one step.
			switch ( phase ) {
			case 0:
				// リソースの読み込みを開始.
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				// Requests are stored at their ResourceType index, which later lookups such as
				// requests_[(int)ResourceType.BG] rely on.
				for ( var i = 0; i < (int)ResourceType.Num; i++ ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load(
						ResourceNames[i],
						DRAROTEC.SysResourceLoadType.Async,
						false
						);
				}

				phase++;
				
				break;
				
			case 1:
				// コンポーネントが揃っていなければ進まない.
				for(int i = 0;i < (int)ResourceType.Num ;i++){
					// Returning here leaves phase at 1, so a later call checks all requests again;
					// nothing is instantiated until every prefab has loaded.
					if(!requests_[i].isDone){
						return;
					}
				}
				
				int count = getNeedMsgChangeCount();

				// 追加する武器種があった場合にアニメーション表示の変更をする
				if(count > 0){
					viewType_ = 1;
				}
				
				// orb
				arousalSlot_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.ArousalOrbSlot].prefab
				).GetComponent<SimUIArousalAfterSlot>();
				// The slot and ability windows are created hidden and filled with originGearData_
				// now; they are not shown here.
				arousalSlot_.gameObject.SetActive(false);
				arousalSlot_.Setup( originGearData_ );

				// 覚醒ウィンドウ
				arousalAbility_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.ArousalAbility].prefab
					).GetComponent<SimUIArousalAfterAbility>();
				arousalAbility_.Setup( originGearData_ );
				arousalAbility_.gameObject.SetActive(false);




				// 追加する武器種のUIの生成と設定
				compositionAdd_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.AddAnim].prefab
					).GetComponent<SimUIArousalAdd>();
				
				// Fills gauge entries 0 to 5 from the same gear data before the gauge is hidden.
				for(int i = 0;i < 6;i++){
					compositionAdd_.Setup(i, originGearData_);
				}

				compositionAdd_.gameObject.SetActive(false);

				// 3d出しす装備一枚絵のUIの生成と設定
				compositionBase_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.BaseAnim].prefab
					).GetComponent<SimUICompositionBase>();
				compositionBase_.gameObject.SetActive(true);

				// 比較して一番すごい奴のアニメーションを見せる
				int animationIndex = (int)ResourceType.ArousalAnim;

				//  ウルトラに覚醒できるようになったかつ今回ウルトラに変身した条件を入れる
				if(SimBaseDataUtil.GetBaseData(originGearData_).awake.Length > originGearData_.awakeCount
				   && SimBaseDataUtil.GetBaseData(originGearData_).awake[originGearData_.awakeCount].isUltra){
					// The Length check guards the index, so the Ultra prefab is chosen only when a
					// row exists at awakeCount and that row is flagged isUltra.
					animationIndex = (int)ResourceType.UltraAnim;
				}

				// Checked after the Ultra test, so an awakeCount above 1 selects the Goku prefab
				// even when the Ultra condition held. Example: awakeCount 1 with awake[1].isUltra
				// picks UltraAnim, awakeCount 2 picks GokuAnim, and awakeCount 0 without the flag
				// keeps ArousalAnim.
				if(originGearData_.awakeCount > 1 ){
					animationIndex = (int)ResourceType.GokuAnim;
				}

				// 覚醒成功時のアニメーション.
				compositionArousal_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[animationIndex].prefab
					).GetComponent<SimUICompositionSuccess>();

				// シーケンス画面を開いたときに予め止めた状態にはしておく
				compositionArousal_.successAnimation.Stop();

				// 背景も
				compositionBg_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.Center,
					requests_[(int)ResourceType.BG].prefab
				);
				
				//スキップボタン		
				skipButton_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
					panelId,
					DRAROTEC.SysUIAnchorType.TopRight,
					requests_[(int)ResourceType.SkipButton].prefab
				).GetComponent<SimUIButton>();

				// Done is reached only after every object above exists, which finishes the create
				// command.
				Done();
				break;
			}
		}
		
		/// <summary>
		/// ロードしていたリソースを解放.
		/// </summary>
		public override void cmdRelease(){
			// Resources are released and the command finished in the same call, with no waiting
			// phase.
			release_();
			
			// 即時終了する.
			this.Done();
		}

		protected override void OnDestroy(){	
			release_();
			
			base.OnDestroy();
		}

		
		/// <summary>
		/// 実際の解放処理.
		/// </summary>
		protected void release_(){

			// compositionBg_ is destroyed but not set to
			// null. Because this runs both from cmdRelease and from OnDestroy, only the fields set
			// to null are guarded against a second Destroy.
			if(arousalSlot_ != null){
				Destroy(arousalSlot_.gameObject);
				arousalSlot_ = null;
			}

			if(arousalAbility_ != null)
			{
				Destroy(arousalAbility_.gameObject);
				arousalAbility_ = null;
			}

			if(compositionAdd_ != null){
				Destroy(compositionAdd_.gameObject);
				compositionAdd_ = null;
			}

			if(compositionBase_ != null){
				Destroy(compositionBase_.gameObject);
				compositionBase_ = null;
			}

			if(compositionArousal_ != null){
				Destroy(compositionArousal_.gameObject);
				compositionArousal_ = null;
			}

			if(compositionBg_ != null){
				Destroy(compositionBg_);
			}
			if(skipButton_ != null){
				Destroy(skipButton_.gameObject);
				skipButton_ = null;
			}
		}
		#endregion
	}
}

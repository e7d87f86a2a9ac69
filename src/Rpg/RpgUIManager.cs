/*
 * Singleton that owns the battle screen UI widgets and exposes them through static properties.
 * Start registers the Main panel and creates an Above panel at depth 100 placed forward in z;
 * Setup then instantiates each missing widget into those panels, and Release destroys them.
 * ShowTopIn slides the stage info down from above, ShowBottomIn slides the control buttons up from
 * below, and HideOut moves both back off screen. showTop_ and showBottom_ keep a show from running
 * twice. When the singleton is destroyed it releases the widgets and the Above panel.
 */
using UnityEngine;
using DRAROTEC;

using Rpg;
using Rpg.Battle;
using Rpg.Battle.Widget;

namespace Rpg
{
	/// <summary>
	/// RPG 全体のインターフェースの初期化、保持、管理の機能を提供するクラス
	/// </summary>
	public class RpgUIManager : SysSingletonBase<RpgUIManager>
	{
		/// <summary>
		/// Start fills panelIds_, so GetPanelId and therefore Setup depend on Start having run
		/// first.
		/// </summary>
		public static SysUIPanelId GetPanelId(RpgUIPanelId panelId)
		{
			return instance.panelIds_[(int)panelId];
		}

		// プロパティ.
		public static RpgIfCtrlButtons ctrlButton { get { return instance.ctrlButton_; } }
		public static BattleButtons btlButton { get { return instance.btlButton_; } }
		public static RpgComboCtrl comboCtrl { get { return instance.comboCtrl_; } }
		public static RpgIfResourceBar resourceBar { get { return instance.resourceBar_; } }
		public static RpgIfGearBurstInfo gearBurstInfo { get { return instance.gearBurstInfo_; } }
		public static TutorialArrowCtrl tutorialArrowCtrl { get { return instance.tutorialArrowCtrl_; } }
		public static BattleInfoView battleInfo { get { return instance.battleInfoView_; } }
		public static BattleStageInfoView stageInfo { get { return instance.stageInfoView_; } }
		public static TapIndicator tapIndicator { get { return instance.tapIndicator_; } }
		/// <summary>
		/// Setting false also fires the resource bar's onCloseMenu.
		/// </summary>
		public static bool IsEnableOptions { set { resourceBar.IsEnableMenu = value; } }

		// 定数.
		private const float topAreaHeight    = 200f;		// 画面上部エリアの高さ.
		private const float bottomAreaHeight = 370f;		// 画面下部エリアの高さ.

		private const int DepthAbove = 100;
		private const int DepthMenu  = 200;

		// メンバ変数.
		private DRAROTEC.SysUIPanelId[] panelIds_ = new DRAROTEC.SysUIPanelId[2];
		private DRAROTEC.SysUIPanel[] panels_ = new DRAROTEC.SysUIPanel[2];
		/// <summary>
		/// Tracks whether the top and bottom UI are currently shown; HideOut clears both.
		/// </summary>
		private bool showTop_ = false;
		private bool showBottom_ = false;

		[SerializeField] private RpgIfCtrlButtons ctrlButton_;				// コントロールボタン.
		[SerializeField] private BattleButtons btlButton_;						// バトルボタン.
		[SerializeField] private RpgComboCtrl comboCtrl_;					// コンボ情報.
		[SerializeField] private RpgIfResourceBar resourceBar_;				// 状況ボード.
		[SerializeField] private RpgIfGearBurstInfo gearBurstInfo_;			// ギアバースト情報.
		[SerializeField] private TutorialArrowCtrl tutorialArrowCtrl_;		// チュートリアル矢印.
		[SerializeField] private Vector3 menuButtonPosition_;                // メニューボタンの表示座標.
		[SerializeField] private BattleInfoView battleInfoView_;				// バトル情報.
		[SerializeField] private BattleStageInfoView stageInfoView_;				// ステージ情報.
		[SerializeField] private TapIndicator tapIndicator_;					// タップインジケータ
		/// <summary>
		/// 利用するUIのSetup処理
		/// </summary>
		public static void Setup()
		{
			instance.setup_();
		}

		/// <summary>
		/// 利用したUIの削除処理
		/// </summary>
		public static void Release()
		{
			instance.release_();
		}

		/// <summary>
		/// 上部UIを表示状態にする
		/// </summary>
		public static void ShowTopIn(bool withAnim = false)
		{
			if (instance.showTop_)
			{
				return;
			}
			instance.showTop_ = true;

			Transform trans = stageInfo.transform;

			if (withAnim)
			{
				// The stage info starts 200 units above and eases to its in-place position over
				// 0.5 seconds.
				trans.localPosition = new Vector3(0f, topAreaHeight, 0f);
				TweenPosition tween = TweenPosition.Begin(trans.gameObject, 0.5f, Vector3.zero);
				tween.method = UITweener.Method.EaseOut;
			}
			else
			{
				trans.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// 下部UIを表示状態にする
		/// </summary>
		public static void ShowBottomIn(bool withAnim = false)
		{
			if (instance.showBottom_)
			{
				return;
			}
			instance.showBottom_ = true;

			Transform trans = ctrlButton.transform;

			if (withAnim)
			{
				trans.localPosition = new Vector3(0f, -bottomAreaHeight, 0f);
				TweenPosition tween = TweenPosition.Begin(trans.gameObject, 0.5f, Vector3.zero);
				tween.method = UITweener.Method.BounceIn;
				// When the slide ends, ShowEquipIcons is sent to the control buttons;
				// DontRequireReceiver avoids an error if nothing handles it.
				tween.SetOnFinished( () => 
				{
					ctrlButton.SendMessage("ShowEquipIcons",SendMessageOptions.DontRequireReceiver);		
				});
				// [UI]コントローラーを戦闘時に戻す
				ctrlButton.OnUseButton ();
			}
			else
			{
				trans.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// UIを退出させる
		/// </summary>
		public static void HideOut(bool withAnim = false)
		{
			// The controls are put into the unused state before they move, on both paths.
			ctrlButton.OnNotUseButtons();	// [UI]コントローラーを非使用状態にする

			Transform topTrans = stageInfo.transform;
			Transform bottomTranc = ctrlButton.transform;

			Vector3 topPos = new Vector3(0f, topAreaHeight, 0f);
			Vector3 buttomPos = new Vector3(0f, -bottomAreaHeight, 0f);

			if (withAnim)
			{
				TweenPosition tween;
				if (instance.showTop_)
				{
					instance.showTop_ = false;
					// Clearing the flag and calling ShowTopIn without animation snaps the panel to
					// zero first, so the 1-second slide out always starts from its in-place
					// position, even if a slide-in was still running.
					ShowTopIn();
					tween = TweenPosition.Begin(topTrans.gameObject, 1.0f, topPos);
					tween.method = UITweener.Method.EaseOut;
				}

				if (instance.showBottom_)
				{
					instance.showBottom_ = false;
					ShowBottomIn();
					tween = TweenPosition.Begin(bottomTranc.gameObject, 1.0f, buttomPos);
					tween.method = UITweener.Method.EaseOut;
				}

				// The animated path only hides the gear burst info, while the instant path resets
				// it.
				gearBurstInfo.Hide();
			}
			else
			{
				// The instant path places both parts off screen whatever the flags say.
				topTrans.localPosition = topPos;
				bottomTranc.localPosition = buttomPos;
				gearBurstInfo.Reset();
			}

			// Both flags end up false on either path, so the next ShowTopIn or ShowBottomIn runs
			// again.
			instance.showTop_ = false;
			instance.showBottom_ = false;
		}

		void Start()
		{
			panelIds_[(int)RpgUIPanelId.Main] = SysUIPanelId.Main;
			panels_[(int)RpgUIPanelId.Main] = SysUIPanelManager.GetPanel (SysUIPanelId.Main);

			panelIds_[(int)RpgUIPanelId.Above] = SysUIPanelManager.CreatePanel (true, "Above");
			panels_[(int)RpgUIPanelId.Above] = SysUIPanelManager.GetPanel (panelIds_[(int)RpgUIPanelId.Above]);
			panels_[(int)RpgUIPanelId.Above].panel.depth = DepthAbove;
			// The negative z places the Above panel in front of the Main panel.
			panels_[(int)RpgUIPanelId.Above].transform.localPosition = new Vector3 (0f, 0f, -2000);
		}

		// Setup処理
		void setup_()
		{
			// コントロールボタン.
			if (ctrlButton_ == null)
			{
				// Widgets already assigned in the inspector are kept; only missing ones are
				// created.
				ctrlButton_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Main), SysUIAnchorType.Bottom, 
					RpgResourceManager.GetPrefab(RpgResourceType.UI, RpgResourceUI.CtrlButtons)).GetComponent<RpgIfCtrlButtons>();
			}
			if (btlButton_ == null)
			{
				// The battle buttons come from the same object as the control buttons.
				btlButton_ = ctrlButton_.GetComponent<BattleButtons>();
			}

			if (comboCtrl_ == null)
			{
				// The combo controller is added as a component on the manager's own object and set
				// up at once.
				comboCtrl_ = gameObject.AddComponent<RpgComboCtrl>();
				comboCtrl_.Setup();
			}

			if (resourceBar_ == null)
			{
				resourceBar_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Main), SysUIAnchorType.Top,
					RpgIfResourceBar.GetPrefab()).GetComponent<RpgIfResourceBar>();
			}
	    
			if (gearBurstInfo_ == null)
			{
				gearBurstInfo_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Bottom, 
					RpgResourceManager.GetPrefab(RpgResourceType.UI, RpgResourceUI.GearBurstInfo)).GetComponent<RpgIfGearBurstInfo>();
				gearBurstInfo_.Reset();
			}

			if (battleInfoView_ == null)
			{
				battleInfoView_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Main), SysUIAnchorType.TopRight,
					SysResourceLoader.Load ("Assets/Battle Assets/Interfaces/Prefabs/BattleInfo.prefab", 
						SysResourceLoadType.Async).prefab).GetComponent<BattleInfoView>();
			}

			if (stageInfoView_ == null)
			{
				stageInfoView_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Main), SysUIAnchorType.Top,
					SysResourceLoader.Load ("Assets/Battle Assets/Interfaces/Prefabs/BattleStageInfo.prefab", 
						SysResourceLoadType.Async).prefab).GetComponent<BattleStageInfoView>();
			}


			if (tapIndicator_ == null) {
				tapIndicator_ = SysUIPanelManager.Instantiate2d(GetPanelId(RpgUIPanelId.Main), SysUIAnchorType.Center,
					SysResourceLoader.Load("Assets/Battle Assets/Interfaces/Prefabs/TapIndicator.prefab",
						SysResourceLoadType.Async).prefab).GetComponent<TapIndicator>();
				// The tap indicator starts hidden.
				tapIndicator_.IsShow = false;
			}

			// チュートリアル矢印.
			if (tutorialArrowCtrl_ == null)
			{
				tutorialArrowCtrl_ = gameObject.AddComponent<TutorialArrowCtrl>();
			}
		}

		// Release処理
		void release_()
		{
			if (ctrlButton_ != null)
			{
				Destroy(ctrlButton_.gameObject);
				ctrlButton_ = null;
			}
			if (btlButton_ != null)
			{
				// btlButton_ is only cleared, not destroyed; when Setup filled it, it lived on the
				// control-button object destroyed above.
				btlButton_ = null;
			}

			if (comboCtrl_ != null)
			{
				Destroy(comboCtrl_);
				comboCtrl_ = null;
			}

			if (resourceBar_ != null)
			{
				Destroy(resourceBar_.gameObject);
				resourceBar_ = null;
			}

			if (gearBurstInfo_ != null)
			{
				Destroy(gearBurstInfo_.gameObject);
				gearBurstInfo_ = null;
			}

			if (tutorialArrowCtrl_ != null)
			{
				// The arrow controller was added to this manager's own object, so only the
				// component is destroyed.
				Destroy(tutorialArrowCtrl_);
				tutorialArrowCtrl_ = null;
			}

			if (battleInfoView_ != null)
			{
				Destroy(battleInfoView_.gameObject);
				battleInfoView_ = null;
			}

			if (stageInfoView_ != null)
			{
				Destroy(stageInfoView_.gameObject);
				stageInfoView_ = null;
			}

			if (tapIndicator_ != null)
			{
				Destroy(tapIndicator_.gameObject);
				tapIndicator_ = null;
			}
		}

		/// <summary>
		/// シングルトン化されたオブジェクト毎の削除処理
		/// </summary>
		protected override void OnSingletonDestroy()
		{
			// Only the Above panel is destroyed here, because Start created it; the Main panel is
			// only looked up.
			release_();
			SysUIPanelManager.DestroyPanel (panelIds_ [(int)RpgUIPanelId.Above]);
		}
	}
}

/*
 * Builds and owns the scroll list of buttons for every option scenario screen. cmdCreate reads the
 * screen type from its arguments, plus a chapter index for World. It then loads three prefabs
 * asynchronously, waits for all of them, instantiates the scroll view and the option scenario
 * prefab, and runs cmdCreateCell. The cell count and labels depend on the screen type; Chapter and
 * World take theirs from SimParamManager.jsonScenarioList, which must already be filled. Windows
 * read cells to attach click handlers, and release_ destroys the instantiated objects and unloads
 * the prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// オプションシナリオボタンの View.
    /// </summary>
    public class SimOptionScenarioView : SimPanelView
    {
		/// <summary>
		/// リソースのタイプ.
		/// </summary>
		private enum ResourceType : int {
			/// <summary>
			/// Values index both ResourceNames and requests_, so this order must match the path
			/// order; Num is the count, three.
			/// </summary>
			Cell = 0,
			ScrollView,
			Option,

			Num,
		};

		/// <summary>
		/// リソースのパス.
		/// </summary>
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Scenario/SimOptionScenario.prefab",
		};

		// リソースのリクエスト.
		private SysResourceRequest[]	requests_;

		/// <summary>
		/// The standalone scroll view instance. In talk mode it is hidden and the scroll view
		/// embedded in the option prefab is used instead.
		/// </summary>
		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;

		private List<SimUICellText> cells_ = new List<SimUICellText>();

		// 表示するシナリオ画面.
		private SimOptionScenarioViewType viewType_;

		/// <summary>
		/// Number of cells to build, set per screen type in cmdCreateCell.
		/// </summary>
		private int cellNum_;

		// スクロールのアンカータイプ.
		private SimUIScrollView.AnchorType anchorType_;

		// チャプター番号.
		private int chapter_;

		public List<SimUICellText> cells {
			get { return cells_; }
		}

		/// <summary>
		/// シナリオボタンの取得.
		/// </summary>
		public SimUICellText GetCell (SimOptionScenarioTopCellType type) {
			// Indexes cells by the top cell enum, so it fits only the Top screen, whose cells are
			// built in that enum's order.
			return cells [(int)type];
		}

		/// <summary>
		/// 引数有りのコンストラクタ.
		/// </summary>
		/// <param name='talk'>
		/// 会話中かどうか.
		/// </param>
		public SimOptionScenarioView (bool talk = false)
		{
			// Decides in cmdCreate which scroll view hosts the cells.
			talk_ = talk;
		}

		/// <summary>
		/// UI のオプションシナリオ.
		/// </summary>
		private SimUIOptionScenario optionScenario_;

		public SimUIOptionScenario optionScenario {
			get { return optionScenario_; }
		}

		// 会話中かどうか.
		private bool talk_;

		/// <summary>
		/// 生成.
		/// </summary>
		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:
				{
					// args[1] is read only for World; other types pass a single argument.
					viewType_ = (SimOptionScenarioViewType)args[0];
					if (viewType_ == SimOptionScenarioViewType.World) {
						chapter_ = (int)args[1];
					}
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; i ++) {
						requests_[i] = SysResourceLoader.Load (ResourceNames[i], SysResourceLoadType.Async);
					}
				}
				phase ++;

				break;
			case 1:
				{
					for (int i = 0; i < (int)ResourceType.Num; ++ i) {
						// Returns while any of the three loads is pending, keeping phase 1 so the
						// check repeats on the next poll.
						if (!requests_ [i].isDone) {
							return;
						}
					}

					goScrollView_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
					// Both prefabs are instantiated in either mode: the option prefab goes to the
					// main panel and the scroll view to this view's panel.
					optionScenario_ = SysUIPanelManager.Instantiate2d (SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_ [(int)ResourceType.Option].prefab).GetComponent<SimUIOptionScenario> ();
					// In talk mode the cells go into the option prefab's scroll view, which the
					// windows activate in cmdInput. Otherwise the option prefab is hidden and the
					// standalone view is used.
					if (talk_) {
						goScrollView_.SetActive (false);
						scrollView_ = optionScenario_.scrollView;
						scrollView_.gameObject.SetActive (false);
					} else {
						optionScenario_.gameObject.SetActive (false);
						scrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();
					}
					scrollView_.autoCentering = true;
					// Started only after scrollView_ is chosen, because cmdCreateCell adds every
					// cell to it.
					SelfCommand (cmdCreateCell);
				}
				Done ();

				break;
			}
		}

		/// <summary>
		/// セルの生成.
		/// </summary>
		public void cmdCreateCell () {
			switch (phase) {
			case 0:
				// リスト初期化
				cells_.Clear ();
				// Clearing both the list and the scroll view first means a rebuild leaves no old
				// cells behind.
				scrollView_.ClearCells (true);

				switch (viewType_) {
				case SimOptionScenarioViewType.Top:
					cellNum_ = 2;
					anchorType_ = SimUIScrollView.AnchorType.Normal;
					break;
				case SimOptionScenarioViewType.Event:
					cellNum_ = 2;
					anchorType_ = SimUIScrollView.AnchorType.Scenario;
					break;
				case SimOptionScenarioViewType.Chapter:
					// One cell per chapter. For World, there is one cell per sub scenario of
					// chapter_, so chapter_ must be a valid index into the stored list.
					cellNum_ = SimParamManager.jsonScenarioList.scenario.Length;
					anchorType_ = SimUIScrollView.AnchorType.Scenario;
					break;
				case SimOptionScenarioViewType.World:
					cellNum_ = SimParamManager.jsonScenarioList.scenario[chapter_].scenarioSub.Length;
					anchorType_ = SimUIScrollView.AnchorType.Normal;
					break;
				case SimOptionScenarioViewType.Prologue:
					cellNum_ = 1;
					anchorType_ = SimUIScrollView.AnchorType.Normal;
					break;
				case SimOptionScenarioViewType.Mission:
					cellNum_ = 1;
					anchorType_ = SimUIScrollView.AnchorType.Normal;
					break;
				}

				// リストにシナリオボタン追加

				for(int i = 0; i < cellNum_; i ++) {
					SimUICellText cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();

					switch (viewType_) {
					case SimOptionScenarioViewType.Top:
						// The label key is built from the enum member name in lower case; for
						// example, an Event member named Prologue gives scenario_event_prologue.
						cell.labelText.text = SysTextData.GetText ("scenario_top_" + ((SimOptionScenarioTopCellType)i).ToString().ToLower ());
						break;
					case SimOptionScenarioViewType.Event:
						cell.labelText.text = SysTextData.GetText ("scenario_event_" + ((SimOptionScenarioEventCellType)i).ToString().ToLower ());
						break;
					case SimOptionScenarioViewType.Chapter:
						// Locked entries get a disabled button and a generic not-cleared label
						// instead of their name.
						if (SimParamManager.jsonScenarioList.scenario [i].isLock == true) {
							cell.button.isEnable = false;
							cell.labelText.text = SysTextData.GetText ("scenario_not_clear");
						} else {
							cell.labelText.text = SimParamManager.jsonScenarioList.scenario[i].name;
						}
						break;
					case SimOptionScenarioViewType.World:
						if (SimParamManager.jsonScenarioList.scenario [chapter_].scenarioSub [i].isLock == true) {
							cell.button.isEnable = false;
							cell.labelText.text = SysTextData.GetText ("scenario_not_clear");
						} else {
							cell.labelText.text = SimParamManager.jsonScenarioList.scenario[chapter_].scenarioSub[i].name;
						}
						break;
					case SimOptionScenarioViewType.Prologue:
						cell.labelText.text = "Prologue";
					break;
					case SimOptionScenarioViewType.Mission:
						cell.labelText.text = "Mission";
						break;
					}

					// The button number is the cell index. Windows receive it in OnClickCell and
					// use it as an enum value, a chapter index or a sub scenario index.
					cell.button.buttonNo = i;
					scrollView_.AddCell (cell);
					cells_.Add (cell);
				}
				phase ++;
				break;
			case 1:
				{
					// Anchoring runs one phase after the cells are added, and the position reset
					// one phase after that.
					scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, anchorType_);
					phase ++;
					break;
				}
			case 2:
				{
					scrollView_.ResetPosition (true);
					Done ();
				}
				break;
			}
		}

		/// <summary>
		/// 解放.
		/// </summary>
		public override void cmdRelease ()
		{
			release_ ();
			Done ();
		}

		/// <summary>
		/// 破棄.
		/// </summary>
		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}
		
		/// <summary>
		/// 解放.
		/// </summary>
		protected void release_ () {
			// Each part is checked and then nulled, so release_ can run from both cmdRelease and
			// OnDestroy without acting twice.
			if (goScrollView_ != null) {
				GameObject.Destroy (goScrollView_);
				goScrollView_ = null;
			}

			if(requests_ != null) {
				for(int i = 0; i < (int)ResourceType.Num; i ++) {
					requests_[i].UnloadAsset ();
				}
				requests_ = null;
			}

			if(optionScenario_ != null) {
				GameObject.Destroy (optionScenario_.gameObject);
				optionScenario_ = null;
			}
		}
    }
}

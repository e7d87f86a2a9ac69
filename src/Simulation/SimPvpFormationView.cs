/*
 * Builds the PvP formation screen: the role and position panel at the top, a scroll list of
 * monster cells and a bonus button. cmdCreate receives the formation data, the slot info and a
 * user id as args, and loads six prefabs asynchronously. It then instantiates the panels and fills
 * the list by running cmdUpdateCell with the same three args; the owning window can call
 * cmdUpdateCell again later to rebuild. ShowDialog1 and ShowDialog2 instantiate the role-change
 * dialogs from the loaded prefabs. release_ destroys what cmdCreate made and unloads the prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// メニューのビュー。
	/// </summary>
	public class SimPvpFormationView : SimPanelView
	{
		/// <summary>
		/// Each entry indexes ResourceNames and requests_, so the order must match ResourceNames;
		/// Num gives the array length.
		/// </summary>
		private enum ResourceType {
			ScrollView,
			Cell,
			Role,
			MenuSub,
			Dialog1,
			Dialog2,
			Num,
		}
		
		private SysResourceRequest[] requests_;


		/// <summary>
		/// Rebuilt by each cmdUpdateCell call, in the same order as the formation data.
		/// </summary>
		List<SimUIPvPMonsterCell> cells_ = new List<SimUIPvPMonsterCell>();

		GameObject goScrollView_;
		SimUIScrollView scrollView_;
		SimUIGuildMonsterRoles roles_;

		private SimUIButton buttonBonus_;

		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",			// スクロールビュー
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Formation/SimPvPMonsterCell.prefab",	// 各スクロール項目

			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Formation/SimPvPMonsterRole.prefab",	// フォーメーションの立ち位置
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Formation/SimMenuSubFormation.prefab", // 各サブメニューボタン
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimMonsterRoleChangeWindow01.prefab",		// 立ち位置
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Formation/SimMonsterRoleChangeWindow02.prefab",		// 攻撃タイプ
		};
		
		/// ロール。
		public SimUIGuildMonsterRole[] roles { get { return roles_.roles; } }
		
		/// セル。
		public List<SimUIPvPMonsterCell> cells { get { return cells_; } }

		// ボーナスボタン
		public SimUIButton buttonBonus { get { return buttonBonus_; } }

		/// <summary>
		/// MonsterRoleChange01を表示する。
		/// </summary>
		public SimUIGuildMonsterRoleChangeDialog01 ShowDialog1() {
			// Each call creates a new dialog on the Dialog panel; release_ keeps no reference to
			// it.
			SimUIGuildMonsterRoleChangeDialog01 d = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center,
			requests_[(int)ResourceType.Dialog1].prefab).GetComponent<SimUIGuildMonsterRoleChangeDialog01>();
			
			return d;
		}
		
		/// <summary>
		/// MonsterRoleChange02を表示する。
		/// </summary>
		public SimUIGuildMonsterRoleChangeDialog02 ShowDialog2() {
			SimUIGuildMonsterRoleChangeDialog02 d = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center,
			requests_[(int)ResourceType.Dialog2].prefab).GetComponent<SimUIGuildMonsterRoleChangeDialog02>();
			
			return d;
		}

		/// <summary>
		/// 生成時に呼ばれます。
		/// </summary>
		public override void cmdCreate() {
			// These casts run in every phase, so args must hold the formation array, the slot
			// array and a boxed int throughout.
			var jsonDatas = (SimJsonPvPFormationData[])args[0];
			var formation = (SimGuildFormationInfo[])args[1];
			var uniId = (int)args[2];

			switch( phase ) {
			case 0:
				//--> 非同期読み込み開始
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async );
				}
				++phase;
				break;
				
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					// Waits without advancing until all six loads have finished.
					if( !requests_[i].isDone ) {
						return;
					}
				}
				
				// フォーメーション表示
				roles_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top,
				requests_[(int)ResourceType.Role].prefab).GetComponent<SimUIGuildMonsterRoles>();
				
				// スクロール
				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
				requests_[(int)ResourceType.ScrollView].prefab);
				
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				// Anchors the scroll view to this view's panel using the GuildFormation layout.
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.GuildFormation);
				// スクロールバーのせいで、枠外に行ってしまうので、セル誤差を作る
				scrollView_.cellPadding = 5;

				// Builds the list as a sub-command with the same args that cmdCreate received.
				SelfCommand(cmdUpdateCell, jsonDatas, formation, uniId);
				
				buttonBonus_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight,
				requests_[(int)ResourceType.MenuSub].prefab).GetComponent<SimUIButton>();
		
				++phase; 
				break;
				
			case 2: 
				Done();
				break;
			}
		}
		
		/// <summary>
		/// 自分が作ったオブジェクト等の削除を行います。
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done();
		}
		
		protected override void OnDestroy(){
			release_();
			
			base.OnDestroy();
		}
		
		/// <summary>
		/// Each object is destroyed and its field set to null, so release_ can run from both
		/// cmdRelease and OnDestroy.
		/// </summary>
		protected void release_() {
			if( goScrollView_ != null ) {
				Destroy( goScrollView_ );
				goScrollView_ = null;
				scrollView_ = null;
			}
			cells_ = null;
			if( roles_ != null ) {
				Destroy( roles_.gameObject );
				roles_ = null;
			}

			if( buttonBonus_ != null ) {
				Destroy( buttonBonus_.gameObject );
				buttonBonus_ = null;
			}
			
			if( requests_ != null ) {
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}

		/// <summary>
		/// セルを並べる
		/// </summary>
		public void cmdUpdateCell() {
			var jsonDatas = (SimJsonPvPFormationData[])args[0];
			var formation = (SimGuildFormationInfo[])args[1];
			var uniId = (int)args[2];

			//  F確定
			roles_.SetupPvP(formation);
			
			//  セル確定
			cells_.Clear();
			
			// 一度消してから、再度追加
			scrollView_.ClearCells();
			
			// Creates one cell per formation entry, added to the scroll view in array order.
			foreach (SimJsonPvPFormationData jsonData in jsonDatas) {
				SimUIPvPMonsterCell cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
					requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUIPvPMonsterCell>();
				
				scrollView_.AddCell(cell);
				
				cells_.Add(cell);
				
				// The last argument is true only when uniId equals the current player's userId.
				cell.Setup(jsonData, formation, uniId == SimParamManager.jsonPlayerData.userId);
			}
			
			scrollView_.ResetPosition();
	
			// Has no phases, so it completes in the same call that builds the list.
			Done();
		}
		
	}
}

/*
 * Loads the affect info window prefab asynchronously, shows it as a centered dialog filled with
 * the data given to the constructor, and destroys it on release or destruction. cmdCreate runs in
 * two phases: phase 0 starts one load request per ResourceNames entry, and phase 1 waits until
 * every request is done before it instantiates the dialog, calls Setup and signals Done. The
 * owning window reaches the dialog through affectDialog to bind its OK button and play its
 * animation.
 */
using System;
using UnityEngine;

namespace Simulation {
	public class SimAffectExInfoDialogView:SimPanelView {
		// リソースタイプ一覧
		enum ResourceType {
			SimAffectExInfoWindow = 0,
			Num,
		}

		// リソース名のリスト
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimAffectExInfoWindow.prefab",
		};

		// リソースリクエスト
		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUIDetailAffectExDialog affectDialog_;
		/// <summary>
		/// ダイアログオブジェクト
		/// </summary>
		public SimUIDetailAffectExDialog affectDialog {
			get {
				return affectDialog_;
			}
		}

		private SimJsonGearAffectExInfoData affectInfoData_;
		private int dataNum_;

		public SimAffectExInfoDialogView ( SimJsonGearAffectExInfoData affectInfoData ) {
			affectInfoData_ = affectInfoData;
		}

		/// <summary>
		/// 生成処理を行います
		/// </summary>
		public override void cmdCreate () {
			switch ( phase ) {
			// 0:リソースのロードをリクエスト
			case 0:
				// The array is sized by ResourceType.Num, so ResourceNames needs a path at the
				// matching index for each enum entry.
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i],DRAROTEC.SysResourceLoadType.Async,false );
				}
				phase++;
				break;
			//1:リソースのロードが完了するのを待つ
			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					// Any pending request returns without Done, which leaves phase at 1 so the
					// next call checks again.
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				//インスタンスを生成
				affectDialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Dialog,DRAROTEC.SysUIAnchorType.Center,requests_[(int)ResourceType.SimAffectExInfoWindow].prefab ).GetComponent<SimUIDetailAffectExDialog>();
				affectDialog_.Setup( affectInfoData_ );
				Done( null );
				break;
			}
		}

		/// <summary>
		/// 解放処理を行います
		/// </summary>
		public override void cmdRelease () {
			release_();
			Done( null );
		}

		/// <summary>
		/// 保持しているオブジェクトを開放する
		/// </summary>
		protected override void OnDestroy () {
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// 保持しているオブジェクトを解放する
		/// </summary>
		protected void release_ () {
			// The null check lets both cmdRelease and OnDestroy call this; whichever runs second
			// finds the field cleared and does nothing.
			if( affectDialog_ != null ) {
				UnityEngine.Object.Destroy( affectDialog_.gameObject );
				affectDialog_ = null;
			}
		}
	}
}

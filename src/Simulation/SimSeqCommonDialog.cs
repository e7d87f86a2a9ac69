/*
 * Shows a modal dialog with up to three buttons and optional extra cells, plays its open
 * animation, waits for a button, plays the close animation and ends the sequence with the pressed
 * button's number. Construction pushes a raycast priority for the panel's layer, and OnDestroy
 * pops it, so the two stay paired over the object's life. cmdEntry is polled with phase moving
 * from 0 to 4: load the prefabs, build the dialog, wait for the opening, wait for a result, then
 * wait for the closing. AddCell must be called before phase 1, because that is the only place
 * cells_ is read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Result codes reported by the dialog. No and Yes are aliases, so a two-button dialog reports
	/// No for its first button and Yes for its second.
	/// </summary>
	public class SimDialogResult {
		public const int None	= 0;
		public const int Button1	= 1;
		public const int Button2	= 2;
		public const int Button3	= 3;
		public const int No	= Button1;
		public const int Yes	= Button2;
	}

	public class SimSeqCommonDialog : SysSequenceBase
	{
		private SysUIPanelId panelId_	= SysUIPanelId.Dialog;

		private enum ResourceType
		{
			Dialog = 0,
			Button,
			Num
		}

		/// <summary>
		/// Indexed by ResourceType, so the order here must stay Dialog then Button.
		/// </summary>
		private string[] ResourceNames = {
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimCommonDialog.prefab",
			"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimDialogButton.prefab",
		};

		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUICommonDialog		dialog_			= null;
		private List<SimUICell>			cells_			= new List<SimUICell>();

		/// <summary>
		/// Copied from the dialog once its result leaves None, and passed to Done after the closing
		/// animation.
		/// </summary>
		private int						result_			= SimDialogResult.None;

		private SimDialogButtonInfo[]	buttons_		= null;

		private ActiveAnimation			activeAnimation_	= null;

		// コンストラクタ
		public SimSeqCommonDialog(SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null, SimDialogButtonInfo button3 = null)
		{
			initialize_(button1, button2, button3);
		}

		public SimSeqCommonDialog(SysUIPanelId panelId, SimDialogButtonInfo button1 = null, SimDialogButtonInfo button2 = null, SimDialogButtonInfo button3 = null)
		{
			panelId_ = panelId;

			initialize_(button1, button2, button3);
		}

		public void AddCell(SimUICell cell)
		{
			// Kept hidden until phase 1 activates it and hands it to the dialog.
			cell.gameObject.SetActive(false);	//　foreach で削除させたくないので

			cells_.Add(cell);
		}

		/// <summary>
		/// Null arguments are dropped and the rest are packed in order, so (null, b, null) gives a
		/// one-element array holding b.
		/// </summary>
		private void initialize_(SimDialogButtonInfo button1, SimDialogButtonInfo button2, SimDialogButtonInfo button3)
		{
			List<SimDialogButtonInfo>	list = new List<SimDialogButtonInfo>();

			if ( button1 != null )	{	list.Add(button1);	}
			if ( button2 != null )	{	list.Add(button2);	}
			if ( button3 != null )	{	list.Add(button3);	}

			buttons_ = list.ToArray();

			SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}

		// デストラクタ相当
		protected override void OnDestroy()
		{
			release_();

			// Must use the same panel id as the push in initialize_. panelId_ is only assigned in
			// the constructor, before that push.
			SysUIPanelManager.PopRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}

		// シーケンスコマンド
		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				// 共通ダイアログ　プレハブロード
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[ i ]	= SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
				}
				phase++;
				break;

			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( !requests_[ i ].isDone )	return;	//	まだ終了していない
				}

				SysUIPanel	panel	= SysUIPanelManager.GetPanel(panelId_);
				goDialog_	= SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, requests_[ (int)ResourceType.Dialog ].prefab );
				dialog_		= goDialog_.GetComponent<SimUICommonDialog>();
				dialog_.Setup( buttons_, requests_[ (int)ResourceType.Button ].prefab, panel.panel.depth + 1 );

				foreach ( SimUICell cell in cells_ )
				{
					cell.gameObject.SetActive(true);
					dialog_.AddCell(cell);
				}

				dialog_.ResetPosition();

				// アニメ再生
				activeAnimation_	= ActiveAnimation.Play( dialog_.animation, "common_window_01", AnimationOrTween.Direction.Forward );

				phase++;
				break;

			case 2:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中

				dialog_.BeginAcceptButtonPress();

				phase++;
				break;

			case 3:
				// Stays in this phase, polling each tick, until the dialog reports a button.
				if ( dialog_.result == SimDialogResult.None )	break;

				// Kept in result_ because release_ clears dialog_ before Done is called.
				result_	= dialog_.result;

				dialog_.EndAcceptButtonPress();

				// アニメ再生
			activeAnimation_	= ActiveAnimation.Play( dialog_.animation, "common_window_01", AnimationOrTween.Direction.Reverse );

				phase++;
				break;

			case 4:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中

				// ダイアログ消去
				release_();

				Done( result_ );
				break;

			}
		}

		// リソースを解放する
		private void release_()
		{
			if ( goDialog_ != null )
			{
				GameObject.Destroy( goDialog_ );
				goDialog_	= null;
			}
			dialog_	= null;

			if ( requests_ != null )
			{
				foreach( SysResourceRequest request in requests_ ) 
				{
					request.UnloadAsset();
				}
				requests_	= null;
			}
		}
	}
}

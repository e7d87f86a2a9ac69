/*
 * Shows a window for a degree record after making sure a degree-get request for that record's id
 * succeeds, then waits for OK or Change. Phases jump between numbered groups. Phases 0 and 1 load
 * the prefab, and 301 retries the request until it succeeds. Phases 100 to 103 open the window,
 * wait for a press and close it. After that, 200 ends with null, while 400 and 401 fetch the
 * profile and end by asking for the next window. The button handlers only set gotoChange_ and
 * isPress_; phase 102 polls isPress_ and phase 103 reads gotoChange_.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDegreeDialog : SysSequenceBase
	{

		private enum ResourceType
		{
			Dialog = 0,
			Num
		}

		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Home/SimTitleNameGetWindow.prefab",		//	かくごのいろウインドウ
		};
		
		private SysUIPanelId panelId_	= SysUIPanelId.Dialog;
		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUIDegreeDialog		dialog_			= null;
		private ActiveAnimation			activeAnimation_	= null;

		private bool					isPress_	= false;
		SimJsonDegreeData 	degreeData_	= null ;
		SimSeqHttpRequestDegreeGet	degreeGet_	= null;
		private bool	gotoChange_	= false;
		SimSeqHttpRequestProfile profile_ = null;

		// コンストラクタ
		public SimSeqDegreeDialog(SimJsonDegreeData degreeData)
		{
			degreeData_	= degreeData;
		}

		// デストラクタ相当
		protected override void OnDestroy()
		{
			release_();
		}

		// シーケンスコマンド
		protected override void cmdEntry()
		{
			switch( phase )
			{

			case 0:
				phase = 0;
				// A null record ends the sequence with null before anything is loaded.
				if( degreeData_ == null )
				{
					Done(null);
					return;
				}
				// かくごのいろ入りスクリーンのロード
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
					if ( !requests_[ i ].isDone )	return;	//　全部まだ終了していない
				}
				
				// かくじつにかくごのいろを更新しちゃう
				phase = 300;
				// phase was just set to 300, so the increment below moves to 301, the
				// request-polling step.
				degreeGet_ = new SimSeqHttpRequestDegreeGet(){ degreeId = degreeData_.id};
				phase++;
				break;
			case 301:
				if( ! degreeGet_.request.isDone )
				{
					break;
				}
				// A failed request is replaced with a new one for the same id and polled again,
				// with no retry limit. Only success is checked; the returned data is not read
				// here.
				if( degreeGet_.isFail != false )
				{
					degreeGet_ = new SimSeqHttpRequestDegreeGet(){ degreeId = degreeData_.id};
					break;
				}
				goto case 100;
			case 100:
				// Reached by goto from 301, so phase is set explicitly and the increment below
				// gives 101.
				phase = 100;
				
				goDialog_	= SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, requests_[ (int)ResourceType.Dialog ].prefab );
				dialog_		= goDialog_.GetComponent<SimUIDegreeDialog>();
				dialog_.buttonChange.onPressOn += this.onPressButtonChange_;
				dialog_.buttonOK.onPressOn += this.onPressButtonOK_;
				dialog_.Setup( degreeData_ );
				
				// アニメ再生
				activeAnimation_	= ActiveAnimation.Play( dialog_.anime, "common_window_01", AnimationOrTween.Direction.Forward );
				
				phase++;
				break;
				
			case 101:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中
				
				isPress_	= false;
				
				// トリガー待ち
				phase++;
				break;
			case 102:
				if( isPress_ == false )
				{
					break;
				}
				// アニメーション
				activeAnimation_	= ActiveAnimation.Play( dialog_.anime, "common_window_01", AnimationOrTween.Direction.Reverse );
				phase++;
				break;
			case 103:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中
				// Change leads to the profile fetch in 400, and OK leads to the plain exit in 200.
				if( gotoChange_ == true )
				{
					goto case 400;
				}
				goto case 200;
			case 400:
				// プロフィール設定シーケンスで終了
				phase = 400;
				profile_ = null;
				profile_ = new SimSeqHttpRequestProfile();
				phase ++;
				break;
			case 401:
				if( profile_.request.isDone == false )
				{
					break;
				}
				// A failed profile request is recreated and polled again until it succeeds.
				if( profile_.isFail != false )
				{
					// だめだったので
					profile_ = new SimSeqHttpRequestProfile();
					break;
				}
				// OK
				release_();
				// The next window is built from the fetched profile JSON and the player's hunter
				// data.
				Done( new SimWindowInputResult(){ changeType=SimWindowChangeType.Next
					, nextWindow	= new SimOptionProfileDegreeWindow(profile_.jsonResult,SimParamManager.jsonPlayerData.hunter)
				});
				break;
				
			case 200:
				// 何もしないで終了
				phase = 200;
				release_();
				
				Done(null);
				break;
			}
		}
		private void onPressButton_(int buttonNo)
		{
			// どのボタンを押しても終了
			isPress_	= true;
		}


		private void onPressButtonOK_(int buttonNo)
		{
			gotoChange_ = false;
			isPress_	= true;
		}
		private void onPressButtonChange_(int buttonNo)
		{
			gotoChange_ = true;
			isPress_	= true;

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

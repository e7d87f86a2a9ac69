/*
 * Shows a login form for creating an account or logging in with an existing account id, and on
 * success stores that id in SysAccount. cmdEntry clears the fade, loads and opens the form, and
 * while waiting keeps each button enabled only when its fields are filled. A press captures the
 * field values, then cmdCreate or cmdLogin runs as a command and ends with true or false. False
 * puts the form back to waiting, and true closes it. Each server step in those commands checks res
 * and ends with false on any nonzero value.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqLoginDialog : SysSequenceBase
	{
		private enum ResourceType
		{
			Dialog = 0,
			Num
		}
		
		private string[] ResourceNames = {
			"Assets/Test Assets/Interfaces/Prefabs/DummyLoginDialog.prefab",
		};

		private bool					isCreate_		= false;
		private bool					isLogin_		= false;
		private string					accountId_		= null;
		private string					name_	= null;
		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUILoginDialog		dialog_			= null;

		// コンストラクタ
		public SimSeqLoginDialog()
		{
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
				WaitSequence( new SysSeqFadeClearImmediate() );
				// ダイアログ　プレハブロード
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[ i ]	= SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
				}
				phase++;
				break;
				
			case 1:
				// The load is polled for isDone here, so the prefab is instantiated only once it
				// has finished loading.
				if ( !requests_[ (int)ResourceType.Dialog ].isDone )	return;	//	まだロード中
				goDialog_	= SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.Dialog ].prefab );
				dialog_		= goDialog_.GetComponent<SimUILoginDialog>();
				
				// アニメ再生
				SysUIUtil.PlayForward( dialog_.animation );
				
				phase++;
				break;
				
			case 2:
				// Set explicitly because case 4 reaches here by goto after a failed attempt.
				phase	= 2;

				if ( dialog_.animation.isPlaying )	return;	//	まだ演出中
				
				addCallback_();
				phase++;
				break;
			
			case 3:
				// Re-evaluated every tick: create needs both an account id and a name, while login
				// needs only an account id.
				dialog_.buttonCreate.isEnable	= 
					!SysStringExtension.IsNullOrEmpty(dialog_.createAccountId) 
					&& 
					!SysStringExtension.IsNullOrEmpty(dialog_.createName)
					;
				dialog_.buttonLogin.isEnable	= 
					!SysStringExtension.IsNullOrEmpty(dialog_.loginAccountId) 
					;
				
				if ( !isCreate_ && !isLogin_ )	break;	//	ボタン押してない
				
				removeCallback_();

				// Create takes precedence if both flags were set before this tick.
				if ( isCreate_ )
				{
					SelfCommand( cmdCreate );
				}else{
					SelfCommand( cmdLogin );
				}
				
				phase++;
				break;
				
			case 4:
				// The command's Done value arrives here. False re-attaches the handlers and goes
				// back to waiting on the form.
				if ( ! (bool)lastRequest.result )
				{
					addCallback_();
					goto case 2;
				}

				SysAccount.accountId	= accountId_;
				SysAccount.uuid			= String.Empty;

				SysUIUtil.PlayReverse( dialog_.animation );
				
				phase++;
				break;
				
			case 5:
				if ( dialog_.animation.isPlaying )	return;	//	まだ演出中
				
				release_();
				
				Done( null );
				break;
			}
		}

		
		// さくしー
		private void cmdCreate()
		{
			switch ( phase )
			{
			case 0:
				// Steps run in order: register the account id, log in with it, then register the
				// name. Each step waits for its request before the next phase reads
				// lastRequest.result.
				WaitSequence( new SimSeqHttpRequestDebugRegistAccount()	
				             { 
					dbg_account		=	accountId_,
				});
				phase++;
				break;

			case 1:
				if ( ((SimJsonDebugRegistAccount)this.lastRequest.result).res != 0 )
				{
					Done( false );
					break;
				}

				WaitSequence( new SimSeqHttpRequestLogin()	
				             { 
					account			=	accountId_,
				});
				phase++;
				break;
				
			case 2:
				if ( ((SimJsonLogin)this.lastRequest.result).res != 0 )
				{
					Done( false );
					break;
				}

				// Saved before the name registration, so the login data stays set even if that
				// step fails.
				SimParamManager.jsonLoginData	= ((SimJsonLogin)this.lastRequest.result);

				
				WaitSequence( new SimSeqHttpRequestDebugUserNameRegist()	
				             { 
					user_name		=	name_,
				});
				phase++;
				break;

			case 3:
				if ( ((SimJsonDebugUserNameRegist)this.lastRequest.result).res != 0 )
				{
					Done( false );
					break;
				}

				// Recorded under the current build's server name with an empty uuid.
				SysAccount.AddAccountList( SysBuildSetting.serverName, new SysAccountData(){ accountId=accountId_,uuid=String.Empty});
				
				Done( true );
				break;
			}
		}
		
		// ろぐいん
		private void cmdLogin()
		{
			switch ( phase )
			{
			case 0:
				WaitSequence( new SimSeqHttpRequestLogin()	
				             { 
					account			=	accountId_,
				});
				phase++;
				break;
				
			case 1:
				if ( ((SimJsonLogin)this.lastRequest.result).res != 0 )
				{
					Done( false );
					break;
				}

				SimParamManager.jsonLoginData	= ((SimJsonLogin)this.lastRequest.result);

				Done( true );
				break;
			}
		}

		private void addCallback_()
		{
			dialog_.buttonCreate.onClick	+= OnPressCreate;
			dialog_.buttonLogin.onClick		+= OnPressLogin;
			// The flags are reset on each attach, so a press from an earlier attempt does not
			// carry over.
			isCreate_ = false;
			isLogin_  = false;
		}
		private void removeCallback_()
		{
			dialog_.buttonCreate.onClick	-= OnPressCreate;
			dialog_.buttonLogin.onClick		-= OnPressLogin;
		}
		
		private void OnPressCreate(int buttonNo)
		{
			isCreate_ = true;
			// The values are copied at press time, so later edits in the form do not change what
			// is sent.
			accountId_	= dialog_.createAccountId;
			name_	= dialog_.createName;
		}
		
		private void OnPressLogin(int buttonNo)
		{
			isLogin_	= true;
			accountId_	= dialog_.loginAccountId;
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

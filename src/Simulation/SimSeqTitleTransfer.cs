/*
 * Runs the account transfer dialogs as a phase state machine that finishes through Done with a
 * bool. It preloads the dialog prefabs, shows an intro message, then an ID and password form, and
 * sends a restore request. On success it stores the restored account and shows a success dialog
 * before finishing with true; Cancel on any dialog finishes with false. Each dialog follows the
 * same cycle of play-forward, attach callbacks, wait for a button, detach, play-reverse and
 * destroy, with buttonType_ carrying the choice between phases.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqTitleTransfer : SysSequenceBase
	{
		// リソース種別
		enum ResourceType
		{
			/// <summary>
			/// Names are prefab file names under the Title interface folder, ordinals index
			/// requests_, and Num sizes the array.
			/// </summary>
			TitleTransfer,
			TitleTransferMessage,
			TitleTransferSucess,
			TitleTransferFailure,
			Num,
		}
		
		// ボタン種別
		enum ButtonType
		{
			None,
			OK,
			Cancel,
		}

		// リソース配列
		SysResourceRequest[] requests_;

		// ボタン.
		ButtonType buttonType_;

		// ダイアログ.
		SimUITitleTransferDialog dialog_;

		/// <summary>
		/// The last entered ID and password survive the form's destruction, so a retry after a
		/// failed request pre-fills the form.
		/// </summary>
		private string accountId_;
		private string password_;

		private string uuid_;
		
		public SimSeqTitleTransfer()
		{
		}
		
		protected override void OnDestroy()
		{
			// ダイアログ.
			if (dialog_ != null) {
				Object.Destroy(dialog_.gameObject);
				dialog_ = null;
			}
			
			// リソース.
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			
			base.OnDestroy();
		}
		
		protected override void cmdEntry()
		{
			switch(phase)
			{
				case 0:
				{
					phase = 0;
					
					// リソースロード開始.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					{
						for( int i = 0; i < (int)ResourceType.Num; ++i )
						{
							requests_[i] = SysResourceLoader.Load("Assets/Common Assets/Interfaces/Prefabs/Title/"+((ResourceType)i).ToString()+".prefab", SysResourceLoadType.Async);
						}
					}
					
					phase++;
				}
				break;
				case 1:
				{
					for( int i = 0; i < (int)ResourceType.Num; ++i )
					{
						if( requests_[i].isDone == false )
						{
							return;
						}
					}

					goto case 100;
				}
				
				case 100:
				{
					// ダイアログ表示.
					phase = 100;
					{
						dialog_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.TitleTransferMessage].prefab ).GetComponent<SimUITitleTransferDialog>();
						dialog_.anime.PlayForward();
					}
				
					phase++;
				}
				break;
				case 101:
				{
                    // 終了チェック.
                    if (dialog_.anime.isPlaying)
                    {
                        return;
                    }

                    // Buttons are wired only after the opening animation finishes, so presses
                    // during it are ignored.
                    addCallback_();
					phase++;
				}
				break;

				case 102:
				{
					// Escape acts as Cancel on this dialog, even if the prefab has no cancel
					// button.
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						OnPressCancel(1);
					}

	
					// 入力確認.
					if( buttonType_ == ButtonType.None )
					{
						return;
					}
					// Callbacks come off before the close animation so a second press cannot
					// change buttonType_.
					removeCallback_();

					// ダイアログ閉じる.
					dialog_.anime.PlayReverse();
					phase++;
				}
				break;

				case 103:
				{
					// 終了チェック
					if( dialog_.anime.isPlaying )
					{
						return;
					}

					// ダイアログ.
					Object.Destroy(dialog_.gameObject);
					dialog_ = null;

					// The choice made in 102 decides what follows; OK leads to the credential form
					// in 200.
					if( buttonType_ == ButtonType.OK )
					{
						goto case 200;
					}
					else if( buttonType_ == ButtonType.Cancel )
					{
						goto case 1000;
					}
				}
				break;


				case 200:
				{
					phase = 200;

					// ダイアログ表示.
					{
                        dialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.TitleTransfer].prefab).GetComponent<SimUITitleTransferDialog>();
                        // Pre-filled with the last values: unset on first show, and kept after a
                        // failed restore.
                        dialog_.accountId = accountId_;
                        dialog_.password = password_;

                        dialog_.anime.PlayForward();
					}
					
					phase++;
				}
				break;

				case 201:
				{
					// 終了チェック.
					if( dialog_.anime.isPlaying )
					{
						return;
					}

					addCallback_();

					phase++;
				}
				break;
				
				case 202:
				{
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						OnPressCancel(1);
					}

	
					// 入力確認.
					if( buttonType_ == ButtonType.None )
					{
						return;
					}
					removeCallback_();

					// ダイアログ閉じる.
					dialog_.anime.PlayReverse();

					phase++;
				}
				break;
				
				case 203:
				{
					// 終了チェック.
					if( dialog_.anime.isPlaying )
					{
						return;
					}

					// The fields are read before Destroy; they are needed for the request in 300
					// and for re-filling the form after a failure.
					accountId_ = dialog_.accountId;
					password_ = dialog_.password;

					// ダイアログ.
					Object.Destroy(dialog_.gameObject);
					dialog_ = null;

					if( buttonType_ == ButtonType.OK )
					{
						goto case 300;
					}
					else if( buttonType_ == ButtonType.Cancel )
					{
						goto case 1000;
					}
				}
				break;
				
				case 300:
				{	
					phase = 300;
					WaitSequence( new SimSeqHttpRequestRestore(){account=accountId_,password=password_});
					phase++;
				}
				break;
				case 301:
				{	
					if( SimHttpUtil.IsFail(lastRequest) )
					{
						// Failure reopens the form with the same entries rather than ending the
						// sequence.
						goto case 200;
					}

                   SimJsonRestore result = ((SimJsonRestore)(lastRequest.result));

                    // The server's account and uuid replace the entered ID, become the current
                    // account, and are appended to this server's account list and saved before the
                    // success dialog.
                    accountId_ = result.account;
                    uuid_ = result.uuid;

                    SysAccount.accountId = accountId_;
                    SysAccount.uuid = uuid_;
                    SysAccount.AddAccountList(
                        SysBuildSetting.serverName,
                        new SysAccountData()
                        {
                            accountId = accountId_,
                            uuid = uuid_
                        });
                        SysGlobalSaveData.Save();
                        SmartBeat.SmartBeat.setUserId(SysAccount.debugUserId);
                        // デバッグ用
                        SysDebug.Log("UserId " + SysAccount.debugUserId);

					goto case 400;
				}
				
				case 400:
				{
					phase = 400;

					// ダイアログ表示.
					{
						dialog_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.TitleTransferSucess].prefab ).GetComponent<SimUITitleTransferDialog>();
						dialog_.anime.PlayForward();
					}
					
					phase++;
				}
				break;
				
				case 401:
				{
					// 終了チェック.
					if( dialog_.anime.isPlaying )
					{
						return;
					}

					addCallback_();

					phase++;
				}
				break;
				
				case 402:
				{
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						// On the success dialog Escape counts as OK, so the sequence still ends
						// with true.
						OnPressOK(1);
					}

	
					// 入力確認.
					if( buttonType_ == ButtonType.None )
					{
						return;
					}
					removeCallback_();

					// ダイアログ閉じる.
					dialog_.anime.PlayReverse();
					phase++;
				}
				break;
				
				case 403:
				{
					// 終了チェック
					if( dialog_.anime.isPlaying )
					{
						return;
					}
					

					// Done(true) reports a restored account; the title sequence then continues as
					// a game start.
					Done(true);
				}
				break;	
				
				case 1000:
				{
					phase = 1000;

					// Done(false) reports cancellation; no account data was changed on this path.
					Done(false);
				}
				break;
			}
		}

		/// <summary>
		/// Resets buttonType_ so a choice from the previous dialog is not taken as input; each
		/// button is null-checked because a dialog may lack one of them.
		/// </summary>
		private void addCallback_()
		{
			buttonType_ = ButtonType.None;

			if(dialog_.buttonOK != null)
			{
				dialog_.buttonOK.onPressOn += OnPressOK;
			}

			if(dialog_.buttonCancel != null)
			{
				dialog_.buttonCancel.onPressOn += OnPressCancel;
			}
			dialog_.EnableInput(true);
		}

		private void removeCallback_()
		{
			if(dialog_.buttonOK != null)
			{
				dialog_.buttonOK.onPressOn -= OnPressOK;
			}

			if(dialog_.buttonCancel != null)
			{
				dialog_.buttonCancel.onPressOn -= OnPressCancel;
			}
			dialog_.EnableInput(false);
		}

		private void OnPressOK(int buttonNo)
		{
			buttonType_ = ButtonType.OK;
		}

		private void OnPressCancel(int buttonNo)
		{
			buttonType_ = ButtonType.Cancel;
		}
	}
}

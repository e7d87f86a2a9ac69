/*
 * Shows the time-shortening dialog for one recipe and turns the player's choice into a follow-up
 * action. The constructor stores the recipe and the category. cmdCreate builds the view, picks a
 * message key from the category and sets up the dialog in one of three layouts: item 10000002 only
 * (cost rainbowNum), the recipe item only, or both. It records the layout in shortType_. cmdInput
 * enables the dialog's buttons, polls view_.dialog.result each frame and plays the closing
 * animation, then leads to a yes/no confirmation, a shortage dialog that offers the shop, or a
 * plain close. Each path ends with Done, and a confirmed choice is handed on through
 * SimParamManager.shortTimeType.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimTimeShortDialogWindow : SimWindowBase
	{
	
		private SimTimeShortDialogView			view_;
		private SimWindowInputResult			inputResult_;
		private SimJsonShortRecipeData			recipeData_;
		private SimShortTimeCategory			category_;
		/// <summary>
		/// Text key chosen from category_ in cmdCreate; cmdInput looks up the same key with "_q"
		/// appended for the confirmation question.
		/// </summary>
		private string							messageText_;
		private string							confirmText_;
		/// <summary>
		/// Layout chosen by cmdCreate, None until its phase 2 runs; cmdInput reads it to decide
		/// what result 2 means and whether the held count of item 10000002 must cover rainbowNum.
		/// </summary>
		private SimShortTimeType 				shortType_;

		//==========================================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <description>
		/// コンストラクタ
		/// </description>
		//==========================================================================
		public SimTimeShortDialogWindow( SimJsonShortRecipeData recipeData, SimShortTimeCategory category )
		{
			recipeData_ = recipeData;
			category_ = category;
		}
		
		//==========================================================================
		/// <summary>
		/// 初期化
		/// </summary>
		/// <description>
		/// 初期化
		/// </description>
		//==========================================================================
		public override SimViewBase OnInitialize()
		{
			view_ = new SimTimeShortDialogView();
			shortType_ = SimShortTimeType.None;
			return view_;
		}

		//==========================================================================
		/// <summary>
		/// 作成
		/// </summary>
		/// <description>
		/// 作成
		/// </description>
		//==========================================================================
		public override void cmdCreate()
		{
			// One step runs per call and phase advances so the next case runs on a later call;
			// phase 1 waits for the view's own create command before phase 2 touches view_.dialog.
			switch( phase )
			{
			case 0:
				++phase;
				break;

			case 1:
				WaitCommand( view_, view_.cmdCreate );
				++phase;
				break;
				
			case 2:
				// Maps the category to a text key, which is looked up below and again with "_q"
				// appended in cmdInput.
				switch ( category_ )
				{
				case SimShortTimeCategory.Arousal:
					messageText_ = "equip_short_time_arousal";
					break;
					
				case SimShortTimeCategory.Evolution:
					messageText_ = "equip_short_time_evolution";
					break;
					
				case SimShortTimeCategory.OrbCreate:
					messageText_ = "equip_short_time_orb_create";
					break;
					
				case SimShortTimeCategory.OrbStrength:
					messageText_ = "equip_short_time_orb_strength";
					break;
					
				case SimShortTimeCategory.Strength:
					messageText_ = "equip_short_time_lv_max";
					break;
					
				case SimShortTimeCategory.OrbEvolution:
					messageText_ = "equip_short_time_orb_evolution";
					break;
				}
				
				// Layout choice: itemId 0 shows only the cost in item 10000002; a non-zero itemId
				// with rainbowNum 0 shows only the recipe item; a non-zero itemId with a positive
				// rainbowNum offers both. SimUITimeShortDialog.Setup uses the same three tests, so
				// the buttons it shows match shortType_.
				if ( recipeData_.itemId == 0 )
				{
					// Format arguments are rainbowNum, the held count of item 10000002, then the
					// category message.
					view_.dialog.Setup( SysTextData.GetText( "equip_short_time_dialog_1",
															recipeData_.rainbowNum,
															SimItemUtil.GetItemNumber( 10000002 ),
															SysTextData.GetText( messageText_ ) ),									
															recipeData_ );
					shortType_ = SimShortTimeType.Rainbow;
				}
				else if ( recipeData_.itemId != 0 && recipeData_.rainbowNum == 0 )
				{
					view_.dialog.Setup( SysTextData.GetText( "equip_short_time_dialog_2",
															SimItemUtil.GetItemName( recipeData_.itemId ),
															recipeData_.num,
															SimItemUtil.GetItemNumber( recipeData_.itemId ),
															SysTextData.GetText( messageText_ ) ),
															recipeData_ );
					shortType_ = SimShortTimeType.Item;
				}
				else if ( recipeData_.itemId != 0 && recipeData_.rainbowNum > 0 )
				{
					// Both costs and both held counts are passed, so the text can show each option
					// next to what the player holds.
					view_.dialog.Setup( SysTextData.GetText( "equip_short_time_dialog_3",
															recipeData_.rainbowNum,
															SimItemUtil.GetItemName( recipeData_.itemId ),
															recipeData_.num,
															SimItemUtil.GetItemNumber( recipeData_.itemId ),
															SimItemUtil.GetItemNumber( 10000002 ),
															SysTextData.GetText( messageText_ ) ),
															recipeData_ );
					shortType_ = SimShortTimeType.RainbowItem;
				}
				// Done with null lets the window go on; input is handled only in cmdInput.
				Done( null );
				break;
			}
		}

		//==========================================================================
		/// <summary>
		/// 実行
		/// </summary>
		/// <description>
		/// 実行
		/// </description>
		//==========================================================================
		public override void cmdInput()
		{
			// The dialog's buttons report 1-based numbers, so result 0 means nothing pressed yet.
			// Result 1 (also sent by Escape) closes, 2 is the second button, and 3 exists only in
			// the three-button layout.
			switch( phase )
			{
			// 入力
			case 0:
				phase = 0;

				// 入力情報クリア
				inputResult_ = null;
				
				// コールバック追加
				addCallback_();
				
				// 入力受付開始
				SimUIManager.BeginAcceptButtonPress();
				
				++phase;
				break;
				
			// 入力結果待ち...
			case 1:
				// Result 1 closes. phase is set to 100 and then incremented, so the reverse
				// animation starts here and case 101 only waits for it; case 100 is skipped so the
				// animation is not started twice.
				if ( view_.dialog.result == 1 )
				{
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					inputResult_ = new SimWindowInputResult()
						{
							changeType	= SimWindowChangeType.Close
						};

					phase = 100;
					SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
					++phase;
				}
				else if ( view_.dialog.result == 2 )
				{
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// Result 2 pays with item 10000002 unless the layout is item-only. Example:
					// rainbowNum 5 with 3 held goes to the shortage branch at 301, and with 5 held
					// it goes to the confirmation at 201. In the item-only layout, result 2 means
					// the recipe item, and the dialog disables that button when too few are held.
					if ( recipeData_.rainbowNum > SimItemUtil.GetItemNumber( 10000002 ) && shortType_ != SimShortTimeType.Item )
					{
						phase = 300;
						SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
						++phase;
					}
					else
					{
						if ( shortType_ == SimShortTimeType.Item )
						{
							// The confirmation key is the category key with "_q" appended.
							confirmText_ = SysTextData.GetText( "equip_short_time_confirm_2",
															SimItemUtil.GetItemName( recipeData_.itemId ),
															recipeData_.num,
															SysTextData.GetText( messageText_ + "_q" ) );
						}
						else
						{
							confirmText_ = SysTextData.GetText( "equip_short_time_confirm_1",
															recipeData_.rainbowNum,
															SysTextData.GetText( messageText_ + "_q" ) );
						}

						phase = 200;
						SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
						++phase;
					}
				}
				else if ( view_.dialog.result == 3 )
				{
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// Result 3 is only the item button of the three-button layout, so it always
					// uses the item confirmation.
					confirmText_ = SysTextData.GetText( "equip_short_time_confirm_2",
														SimItemUtil.GetItemName( recipeData_.itemId ),
														recipeData_.num,
														SysTextData.GetText( messageText_ + "_q") );

					phase = 200;
					SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
					++phase;
				}
				else
				{
					// No dialog button yet, so input from SimUIManager is used instead, returning
					// each frame until some arrives; whatever it supplies is passed unchanged to
					// Done in case 101.
					if( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if( inputResult_ == null )
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// 次のフェーズに遷移
					phase = 100;
				}
				break;

			// 終了
			case 100:
				SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
				++phase;
				break;

			// Done waits until the closing animation has finished, so the window does not end
			// while the dialog is still animating.
			case 101:
				// アニメーション再生中は処理を抜ける
				if( view_.dialog.animation.isPlaying )
				{
					return;
				}
				
				// 終了
				Done( inputResult_ );
				break;

			case 200:
				SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
				++phase;
				break;

			case 201:
				// アニメーション再生中は処理を抜ける
				if( view_.dialog.animation.isPlaying )
				{
					return;
				}
				
				// The dialog is hidden before the yes/no confirmation opens. Its result stays
				// readable because EndAcceptButtonPress does not clear it, and case 202 relies on
				// that.
				view_.dialog.gameObject.SetActive( false );

				/* 確認ダイアログ */
				WaitSequence( SimSeqMessageDialog.CreateYesNo( confirmText_,
																SysUIPanelId.Dialog ) );
				
				++phase;
				break;


			case 202:
				// On YES, shortTimeType records the payment: 1 for the recipe item (result 2 in
				// the item-only layout, or result 3) and 2 for item 10000002. On NO it is left
				// unchanged, and both answers close the window the same way.
				if( (SysMessageDialog.RESULT)lastRequest.result == SysMessageDialog.RESULT.YES )
				{
					if ( view_.dialog.result == 2 )
					{
						if ( shortType_ == SimShortTimeType.Item )
						{
							SimParamManager.shortTimeType = 1;
						}
						else
						{
							SimParamManager.shortTimeType = 2;
						}
					}
					else
					{
						SimParamManager.shortTimeType = 1;
					}
				}
			
				/* 強化ウィンドウまで戻る */
				Done( new SimWindowInputResult()
						{
							changeType	= SimWindowChangeType.Close
						} );
				break;

			case 300:
				SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
				++phase;
				break;

			case 301:
				// アニメーション再生中は処理を抜ける
				if( view_.dialog.animation.isPlaying )
				{
					return;
				}
				
				/* CP が足りない */
				view_.dialog.gameObject.SetActive( false );

				// Red cancel button first, shop button second; case 302 treats a YES result as the
				// shop choice.
				SimDialogButtonInfo buttonInfo0 =
					new SimDialogButtonInfo()
					{
						text	= SysTextData.GetText( "common_cancel" ),
						color	= SimDialogButtonColor.Red
					};

				SimDialogButtonInfo buttonInfo1 =
					new SimDialogButtonInfo()
					{
						text	= SysTextData.GetText( "common_shop" )
					};
				
				WaitSequence( 
					new SimSeqMessageDialog( SysTextData.GetText( "gacha_dialog_lack_cp" ), buttonInfo0, buttonInfo1, null ) );
				
				++phase;
				break;

			case 302:
				switch ( (SysMessageDialog.RESULT)lastRequest.result )
				{
				case SysMessageDialog.RESULT.NO:
				default:
					Done( new SimWindowInputResult()
						{
							changeType	= SimWindowChangeType.Close
						} );
					break;
					
				case SysMessageDialog.RESULT.YES:
					// Top with a new shop window hands control to the shop instead of returning to
					// the caller.
					Done( new SimWindowInputResult()
						{
							changeType	= SimWindowChangeType.Top,
							nextWindow	= new SimShopWindow( false, false )
						} );
					break;
				}
				break;
			}
		}

		//==========================================================================
		/// <summary>
		/// 破棄
		/// </summary>
		/// <description>
		/// 破棄
		/// </description>
		//==========================================================================
		public override void cmdRelease()
		{
			SysUIPanelManager.PopRaycastPriority( SysUILayerId.Dialog );
			
			Done( null );
		}

		//==========================================================================
		/// <summary>
		/// 入力コールバック追加
		/// </summary>
		/// <description>
		/// 入力コールバック追加
		/// </description>
		//==========================================================================
		private void addCallback_()
		{
			// Registers the dialog's button handlers and resets its result to 0, so a press from
			// an earlier round is not read again.
			view_.dialog.BeginAcceptButtonPress();
		}

		//==========================================================================
		/// <summary>
		/// 入力コールバック削除
		/// </summary>
		/// <description>
		/// 入力コールバック削除
		/// </description>
		//==========================================================================
		private void removeCallback_()
		{
			view_.dialog.EndAcceptButtonPress();
		}
	}
}

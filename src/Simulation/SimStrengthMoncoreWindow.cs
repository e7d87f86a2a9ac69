/*
 * Runs the screen that strengthens a gear item's moncore by feeding it up to ten gems. It shows
 * the projected experience, level, limit and gold cost, and sends the merge request. Control runs
 * through the phase-numbered cmdCreate, cmdShow and cmdInput steps inherited from SimWindowBase.
 * Button callbacks only store a request or a result in a field. cmdInput phase 1 polls those
 * fields and jumps to the phase groups 100 (warning dialog), 200 (merge request), 300 (limit
 * confirmation) and 202/203 (reloading equipment and deck data after a merge). Gem slots, pending
 * experience and gold live in the shared SimParamManager.strengthParameter, so ExpCaluculation has
 * to run before ExpSetup, GoldSetup and strengthButtonUpdate, which read what it stores.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	// Equip/StrengthMoncoreWindow
	public class SimStrengthMoncoreWindow : SimWindowBase
	{
		/// <summary>
		/// Length of both slot arrays in the strength parameter; SetMaterialGear also stops filling
		/// at this count.
		/// </summary>
		private const int MATERIAL_MAX = 10; // 素材の最大数

		private SimStrengthMoncoreView						view_;
		private SimWindowInputResult						inputResult_;
		/// <summary>
		/// Yes/no warning request set by MageCheck; phase 1 routes it through phases 100 and 101.
		/// </summary>
		private SysCommandRequest							cmdRequest_;
		/// <summary>
		/// Yes/no request set when the strength button finds the limit count would be exceeded;
		/// handled in phases 300 and 301.
		/// </summary>
		private SysCommandRequest							cmdDialogRequest_;
		/// <summary>
		/// Merge HTTP request produced by requestChangeEquip; phases 200 and 201 wait for it and
		/// read its response.
		/// </summary>
		private SysCommandRequest							cmdMageRequest_;
		/// <summary>
		/// Replaced by the merged gear in GearUpdate, so every later experience, level and limit
		/// calculation starts from the result of the last merge.
		/// </summary>
		private SimJsonGearData								originGearData_;					// 強化される装備
		private SimJsonGearData								randomGearData_;					// リミットまでの装備
		/// <summary>
		/// Built anew on each requestChangeEquip call; only its request object is waited on,
		/// through cmdMageRequest_.
		/// </summary>
		private SimSeqHttpRequestGearAndGemMerge			meargeRequest_;
		/// <summary>
		/// Created when input resumes after the merge animation; case 202 polls it until the
		/// request is done.
		/// </summary>
		private SimSeqHttpRequestGetEquipData				equipData_;
		/// <summary>
		/// Created in case 202 only when isBaseChange_ is false; case 203 polls it.
		/// </summary>
		private SimSeqHttpRequestChangeEquip				changeEquip_;
		/// <summary>
		/// Set in case 201 on a successful merge. It makes cmdShow apply the merged gear on return
		/// and makes phase 0 start the equipment reload instead of accepting input.
		/// </summary>
		private bool										isAnim = false;						// アニメーションがあったか
		/// <summary>
		/// When true, case 202 goes back to phase 0 after the reload without sending the
		/// change-equip request.
		/// </summary>
		private bool										isBaseChange_ = false;
		/// <summary>
		/// Kept from case 201 until cmdShow passes it to GearUpdate after the animation window
		/// closes.
		/// </summary>
		private SimJsonGearAndGemMerge						powerUpGeaMerge_;					// 強化した時のアニメーションで使う

		/// <summary>
		/// Rarity flags tested in IsRandomMaterialSelect2; loaded in phase 0 together with the two
		/// flags below.
		/// </summary>
		private SimMoncoreStrengthDialogCondition strengthCondition_;
		/// <summary>
		/// When true, SetMaterialGear orders candidates from rarity 6 down to 3 instead of 3 up to
		/// 6.
		/// </summary>
		private bool isOrder_;
		/// <summary>
		/// One-shot request to auto-fill the slots; phase 1 consumes it, clears it and saves the
		/// cleared state.
		/// </summary>
		private bool isRandom_;

		/// <summary>
		/// Rebuilt on each SetMaterialGear call from the owned gems that pass the rarity filter.
		/// </summary>
		private List<SimJsonGemData>						_materialGems = new List<SimJsonGemData>();	// 素材にセットされる候補

		private SimJsonGemData[] randomMaterialGear_ = new SimJsonGemData[MATERIAL_MAX];


		public SimStrengthMoncoreWindow( SimJsonGearData gearData, bool isChange = true )
		{
			// The gear and the flag are kept for OnInitialize, which runs later and hands both to
			// the view.
			originGearData_ = gearData;
			isBaseChange_ = isChange;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "equip_moncore_show_strength" );
			// Replaces the global strength parameter with empty ten-slot arrays, zero gold and
			// zero experience, so selections left by any earlier window are discarded before the
			// view reads them.
			SimStrengthParameter parameter = new SimStrengthParameter();
			parameter.materialGem = new SimJsonGemData[MATERIAL_MAX];
			parameter.materialGear = new SimJsonGearData[MATERIAL_MAX];
			parameter.strengthGear = new SimJsonGearData();
			parameter.needGold = 0;
			parameter.getExp = 0;
			parameter.scrollPosition = Vector3.zero;
			parameter.scrollOffset = Vector2.zero;
			SimParamManager.strengthParameter = parameter; 
			// The placeholder gear created just above is overwritten at once; strengthGear must
			// point at the gear being strengthened for the limit checks and the merge target.
			SimParamManager.strengthParameter.strengthGear = originGearData_;

			view_ = new SimStrengthMoncoreView( originGearData_, isBaseChange_ );
			return view_;
		}

		// 表示直前処理
		public override void cmdCreate()
		{
			// Phase 0 only advances, phase 1 waits for the view's own cmdCreate, and phase 2 fills
			// icons and numbers once the view's objects exist.
			switch (phase) {
				case 0:
					phase++;
					break;

				case 1:
					//-------------------------------------------------
					// 描画
					//-------------------------------------------------
					WaitCommand( view_, view_.cmdCreate );
					phase++;
					break;

				case 2:
					//-------------------------------------------------
					// 終了
					//-------------------------------------------------
					view_.MaterialGearIconSetup();
					// Must precede the three calls after it, which read the needGold and getExp
					// values it writes into the shared parameter.
					ExpCaluculation();
					ExpSetup();
					GoldSetup();
					// The second argument is true whenever the level SimGearLevelUtil.getLevelExp_
					// returns for the limit-capped gear with the pending experience differs from
					// the gear's current level.
					view_.equipMoncoreStrength.SetupStrength( LimitSetGearData(), originGearData_.level == SimGearLevelUtil.getLevelExp_( LimitSetGearData(), SimParamManager.strengthParameter.getExp ) ? false : true, ExceedLimitCount(), originGearData_.level );
					view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
					Done();
					break;
			}
		}

		// 表示
		public override void cmdShow()
		{
			// args[0] carries the change type as an int and is cast back to SimWindowChangeType.
			SimWindowChangeType type = ( SimWindowChangeType )( int )args[ 0 ];
			// Coming back from a child window (gem selection, random selection or the merge
			// animation) means the shared slots may have changed, so the display is rebuilt in the
			// same order as in cmdCreate.
			if( type == SimWindowChangeType.Back )
			{
				//アニメーションがあった場合はアニメーションで選ばれた装備に変更
				if( isAnim )
				{
					// Swaps in the merged gear and resets the shared parameter before the
					// recalculation below, so the new numbers start from the merged gear with
					// empty slots.
					GearUpdate( powerUpGeaMerge_ );
				}

				view_.MaterialGearIconSetup();
				view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
				ExpCaluculation();
				ExpSetup();
				GoldSetup();
			}

			SimUIManager.ticker.Setup( 10142 );
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		// 操作受付処理
		public override void cmdInput()
		{
			// Each of the 100, 200 and 300 groups first registers a request wait and advances, and
			// the next phase reads the result. Cases 202 and 203 instead return early every frame
			// until their HTTP request is done.
			switch( phase ) {

				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					cmdMageRequest_ = null;
					cmdDialogRequest_ = null;

					// After the merge animation, phase 0 skips arming the buttons and goes
					// straight to reloading equipment data; the reload path later returns here
					// with isAnim already false.
					if (isAnim)
					{
					    isAnim = false;
					    equipData_ = new SimSeqHttpRequestGetEquipData();
					    goto case 202;
					}
					isAnim = false;

					view_.MaterialGearIconSetup();
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();

					view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
					ExpCaluculation();
					ExpSetup();
					GoldSetup();
					view_.equipMoncoreStrength.SetupStrength( LimitSetGearData(), originGearData_.level == SimGearLevelUtil.getLevelExp_( LimitSetGearData(), SimParamManager.strengthParameter.getExp ) ? false : true, ExceedLimitCount(), originGearData_.level );
                    // Loading can set isRandom_, in which case phase 1 on the next pass fills the
                    // slots automatically.
                    SimStrengthGemMemorize.Load(ref strengthCondition_, ref isOrder_, ref isRandom_);

                    phase++;
					break;

				case 1:
                    // Saving with isRandom_ already cleared means the next Load will not trigger
                    // another auto-fill.
                    if (isRandom_)
                    {
                        isRandom_ = false;
                        SimStrengthGemMemorize.Save(strengthCondition_, isOrder_, isRandom_);
                        SetMaterialGear();
                    }

                    // Checked in this order: limit confirmation, warning dialog, merge request,
                    // then a plain window result. Only the first one that is set is handled on
                    // this pass.
                    if( cmdDialogRequest_ != null )
					{
						// Does the same as case 300, then leaves phase at 301 so the next pass
						// reads the dialog result.
						phase = 300;
						removeCallback_();
						// 押し放しをできなくする
						SimUIManager.EndAcceptButtonPress();

						// リクエスト待ちをセット
						WaitRequest( cmdDialogRequest_ );
						phase++;
						return;
					}

					if( cmdRequest_ != null )
					{
						phase = 100;
						removeCallback_();
						// 押し放しをできなくする
						SimUIManager.EndAcceptButtonPress();

						// リクエスト待ちをセット
						WaitRequest( cmdRequest_ );
						phase++;
						return;
					}

					if( cmdMageRequest_ != null )
					{
						phase = 200;
						removeCallback_();
						// 押し放しをできなくする
						SimUIManager.EndAcceptButtonPress();

						// リクエスト待ちをセット
						WaitRequest( cmdMageRequest_ );
						phase++;
						return;
					}

					// A callback may already have stored a result (random select, back, gem
					// selection); otherwise the UI manager's current result is taken, and the
					// method returns without one to poll again next frame.
					if( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if( inputResult_ == null )
						{
							return;
						}
					}

					removeCallback_();
					// 押し放しをできなくする
					SimUIManager.EndAcceptButtonPress();

					// Hands the result to the window framework, which opens, advances to or
					// returns from the window it names.
					Done( inputResult_ );
					break;

				case 100:
					phase = 100;
					removeCallback_();
					// 押し放しをできなくする
					SimUIManager.EndAcceptButtonPress();

					// リクエスト待ちをセット
					WaitRequest( cmdRequest_ );
					phase++;
					break;

				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;

					// A result of 2 builds the merge request and waits on it; 1 re-arms input
					// through phase 0; any other value finishes with inputResult_ when it is set.
					int Result1 = (int)cmdRequest_.result;

					if( Result1 == 2 )
                    {
                        // Fills cmdMageRequest_ so that case 200 has a request to wait on.
                        requestChangeEquip();
                        goto case 200;
                    }
                    else if( Result1 == 1 )
					{
						goto case 0;
					}
					else
					{
						if( inputResult_ != null )
						{
							Done( inputResult_ );
							return;
						}
					}
					
					break;

				case 200:
					phase = 200;
					removeCallback_();
					// 押し放しをできなくする
					SimUIManager.EndAcceptButtonPress();

					// リクエスト待ちをセット
					WaitRequest( cmdMageRequest_ );
					phase++;
					break;

				case 201:
					inputResult_ = cmdMageRequest_.result as SimWindowInputResult;
					// On response code 0, the merge animation window is queued, the response is
					// kept for cmdShow, and gold is deducted locally.
					SimJsonGearAndGemMerge jsonMerge = ( SimJsonGearAndGemMerge )cmdMageRequest_.result;
					if( SimHttpUtil.GetResCode( cmdMageRequest_ ) == 0 )
					{
						inputResult_ = new SimWindowInputResult
						{
							changeType = SimWindowChangeType.Next,
							nextWindow = new SimStrengthAnimWindow( jsonMerge.gear, false, false, true )
						};
						isAnim = true;
						powerUpGeaMerge_ = jsonMerge;
						// Deducted here because needGold still holds the pre-merge cost;
						// GearUpdate, called after the animation, resets it to zero.
						SimParamManager.jsonHome.userParam.gold -= SimParamManager.strengthParameter.needGold;
						SimUserParamUtil.ApplyToUI();
					}

					if( inputResult_ != null )
					{
						Done( inputResult_ );
						return;
					}
					// Without a window result, input is re-armed from phase 0.
					goto case 0;

					
				case 202:
					phase = 202;
					if (equipData_ != null)
					{
					    if (!equipData_.request.isDone)
					    {
					        return;
					    }

					    SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					    // The user's gear count is taken from the length of the refreshed gear
					    // array.
					    SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;

					    // Writes the merged gear into every deck slot that holds it and refreshes
					    // the player's hunter from the active deck.
					    upDatePlayerHunter();

					    equipData_ = null;

					    if (isBaseChange_)
					    {
					        goto case 0;
					    } // ベースの装備交換ボタンからは交換させない

					    // Sent with an empty equip string and the current deck number; its
					    // response replaces the stored deck data in case 203.
					    changeEquip_ = new SimSeqHttpRequestChangeEquip
					    {
					        equip = string.Empty,
					        deckNo = SimParamManager.jsonHome.userParam.deckNo
					    };

					    phase++;
					}
					break;

				case 203:
					if( changeEquip_ != null )
					{
						if( !changeEquip_.request.isDone )
						{
							return;
						}

						SimParamManager.jsonDeckDatas = changeEquip_.jsonResult.deckData;
						changeEquip_ = null;

						// 加工画面に戻る
						goto case 0;
					}
					break;

				case 300:
					phase = 300;
					removeCallback_();
					// 押し放しをできなくする
					SimUIManager.EndAcceptButtonPress();

					// リクエスト待ちをセット
					WaitRequest( cmdDialogRequest_ );
					phase++;
					break;

				case 301:
					// A result of 2 re-arms the buttons and runs MageCheck. If no warning dialog
					// was created, MageCheck already built the merge request, so control goes to
					// 200; otherwise it goes to 100 to wait for the warning. A result of 1 returns
					// to phase 0.
					int Result2 = (int)cmdDialogRequest_.result;
					if( Result2 == 2 )
					{
						addCallback_();
						SimUIManager.BeginAcceptButtonPress();

						MageCheck();
						if( cmdRequest_ == null )
						{
							goto case 200;
						}
						goto case 100;
					}
					else if( Result2 == 1 )
					{
						goto case 0;
					}
					break;

                case 400:
                    // Fills the slots automatically and saves the memorized conditions. Setting
                    // phase back to 0 makes the next pass re-add the callbacks that were removed
                    // here.
                    phase = 400;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    SetMaterialGear();

                    SimStrengthGemMemorize.Save(strengthCondition_, isOrder_, isRandom_);
                    phase = 0;
                    break;
                
            }
		}

		//ボタンにコールバック設定（コールバックはcmdInputで解除する）
		private void addCallback_()
		{
			// Every handler added here is removed in removeCallback_. Phase 0 runs this on every
			// pass, so a missing removal would attach the same handler again each time.
			view_.randomButton.onPressOn += OnPressRandom;
			view_.equipStrengthButton.startButton.onPressOn += OnPressStartStrength;
			view_.equipStrengthButton.changeButton.onPressOn += OnPressChangeOrigin;
			view_.equipStrengthButton.gemResetButton.onPressOn += OnPressGemReset;
			foreach( var button in view_.equipMaterialGear.materialGearButton )
			{
				button.onPressOn += OnPressMaterialChange;
			}
			addCallbackMaterialIcon();
		}

		//素材GearIconボタンのコールバック追加
		private void addCallbackMaterialIcon()
		{
			// Empty icon entries are skipped, since a slot without a gem has no icon to attach to.
			foreach( var icon in view_.goMaterialIcon )
			{
				if( icon != null )
				{
					icon.GetComponent<SimUIButton>().onPressOn += OnPressMaterialChange;
				}
			}
		}

		//ボタンのコールバック解除
		private void removeCallback_()
		{
			// Mirrors addCallback_ handler for handler, including the null check on material
			// icons.
			view_.randomButton.onPressOn -= OnPressRandom;
			view_.equipStrengthButton.startButton.onPressOn -= OnPressStartStrength;
			view_.equipStrengthButton.changeButton.onPressOn -= OnPressChangeOrigin;
			view_.equipStrengthButton.gemResetButton.onPressOn -= OnPressGemReset;
			foreach( var button in view_.equipMaterialGear.materialGearButton )
			{
				button.onPressOn -= OnPressMaterialChange;
			}
			foreach( var icon in view_.goMaterialIcon )
			{
				if( icon != null )
				{
					icon.GetComponent<SimUIButton>().onPressOn -= OnPressMaterialChange;
				}
			}
		}

		//ランダムセレクト
		private void OnPressRandom( int buttonNo )
		{
            // Raises the raycast priority to the dialog layer before the random-selection window
            // opens; phase 1 picks up the stored result.
            SysUIPanelManager.PushRaycastPriority( SysUILayerId.Dialog );
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimRandomGemStrengthWindow( false )
            };
        }


		//強化合成ボタンのコールバック
		private void OnPressStartStrength( int buttonNo )
		{
			// The limit check comes first. If the materials would push the limit count past its
			// maximum, a confirmation is asked; otherwise the warnings are checked directly.
			if( IsMageLimit() )
			{
				cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "equip_streng_text01" ), SysUIPanelId.Dialog ).request;
			}
			else
			{
				MageCheck();
			}
		}

		//合成前の警告の確認
		private void MageCheck()
		{
			// With a rarity 4 or higher material gear, the base warning is shown, with the orb
			// warning appended when an orbed material is also present. With only orbed materials,
			// the orb warning alone is shown. With neither, the merge request is built at once.
			// The outcome is stored in cmdRequest_ or cmdMageRequest_.
			string t = SysTextData.GetText( "equip_mage_error_text01" );

			if( IsMageSR() )
			{
				if( IsMageOrb() )
				{
					t = t + "\n\n" + SysTextData.GetText( "equip_orb_error_text01" );
				}
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo( t, SysUIPanelId.Dialog ).request;
			}
			else
			{
				if( IsMageOrb() )
				{
					cmdRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "equip_orb_error_text02" ), SysUIPanelId.Dialog ).request;
				}
				else
				{
					requestChangeEquip();
				}
			}
		}


		//強化前の装備に戻すボタンのコールバック
		private void OnPressChangeOrigin( int buttonNo )
		{
			// Only stores the result; phase 1 passes it to Done on its next pass.
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Back
			};
		}

		//素材のチェンジボタンのコールバック
		private void OnPressMaterialChange( int buttonNo )
		{
			// Example: a moncore level cap of 5 gives maxExp (5 - 1) * 250000 = 1000000. With
			// moncoreExp 900000 and 50000 pending, needExp is 50000, so the selection window
			// opens, but only while the last of the ten slots is still empty.
			int maxExp = ( SimGearLevelUtil.getLimitMoncoreLevelMax( originGearData_ ) - 1 ) * 250000;
			int needExp = maxExp - (originGearData_.moncoreExp + SimParamManager.strengthParameter.getExp);
			if( SimParamManager.strengthParameter.materialGem[ SimParamManager.strengthParameter.materialGem.Length - 1 ] == null && needExp > 0 )
			{
				inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimMoncoreGemSelectWindow( 0, originGearData_, 1 )
				};
			}
		}

		//リセットボタンのコールバック
		private void OnPressGemReset( int buttonNo )
		{
			// Empties every slot, then recomputes cost, experience and button state in the usual
			// order.
			for( int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++ )
			{
				SimParamManager.strengthParameter.materialGem[ i ] = null;
			}
			view_.MaterialGearIconSetup();
			ExpCaluculation();
			ExpSetup();
			GoldSetup();
			view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
		}

		//経験値周りのセットアップ
		private void ExpSetup()
		{
			// Each moncore level spans 250000 experience. Example: moncoreExp 600000 leaves 100000
			// into the level, so 150000 remains and the base gauge shows 0.4.
			int NextLevelExpAmount = 250000 - Mathf.FloorToInt( originGearData_.moncoreExp % 250000f );		// 次のレベルまでの残モン経験値
			int level = originGearData_.level - 1;
			if( level <= 0 )
			{
				level = 0;
			}

			float maxValue = 250000f;
			float origin = originGearData_.moncoreExp % 250000f;										// 超えた部分の値
			view_.equipGearExpGauge.expSlider.value = origin / maxValue;
			// Example continued: 200000 pending gives (100000 + 200000) / 250000 = 1.2, which is
			// clamped to 1 below.
			float current = ( origin + SimParamManager.strengthParameter.getExp) / maxValue;		// 現在の経験値
			if( SimParamManager.strengthParameter.getExp <= 0 )
			{
				current = 0f;
			}
			if( current > 1f )
			{
				current = 1f;
			}
			view_.equipGearExpGauge.expNextLevelSlider.value = current;
			view_.equipGearExpGauge.getExpLabel.text = "+" + SimParamManager.strengthParameter.getExp;
			view_.equipGearExpGauge.nextLevelExpLabel.text = NextLevelExpAmount.ToString();

			int beforeLevel = originGearData_.moncoreLevel;
			// Example continued: floor((600000 + 200000) / 250000) + 1 = 4, then capped at the
			// moncore level limit.
			int afterLevel = Mathf.FloorToInt( ( originGearData_.moncoreExp + SimParamManager.strengthParameter.getExp ) / 250000f ) + 1;
			if( afterLevel > SimGearLevelUtil.getLimitMoncoreLevelMax( originGearData_ ) )
			{
				afterLevel = SimGearLevelUtil.getLimitMoncoreLevelMax( originGearData_ );
			}
			view_.equipMoncoreStrength.beforeLevelLabel.text = SysTextData.GetText( "common_level", beforeLevel.ToString() );
			view_.equipMoncoreStrength.afterLevelLabel.text = SysTextData.GetText( "common_level", afterLevel.ToString() );

			// At the moncore level limit there is no next level, so the remaining-experience label
			// shows a dash.
			if( !StrengthLimitCheck() )
			{
				view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
			}
		}
		//GOLD周りのセットアップ
		private void GoldSetup()
		{
			Color textColor = new Color(); 
			// The cost label takes one of two colours depending on whether the user's gold covers
			// needGold.
			if( SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold )
			{
				textColor = new Color( 243f / 255f, 43f / 255f, 43f / 255f, 1f );
			}
			else
			{
				textColor = new Color( 255f / 255f, 195f / 255f, 0f / 255f, 1f );
			}
			view_.equipMaterialGear.needGoldLabel.color = textColor;
			view_.equipMaterialGear.needGoldLabel.text = SimParamManager.strengthParameter.needGold.ToString();
		}

		//合成通信
		private void requestChangeEquip()
		{
			// Builds the sacrifice string as "id,count," pairs in dictionary enumeration order.
			// Example: two of gem 12 and one of gem 30 give "12,2,30,1,".
			meargeRequest_ = null;
			string gemIdList = string.Empty;
			Dictionary<string , int> materialCountList = new Dictionary<string, int>();
			// With an empty or zero-id first slot, no request is built and cmdMageRequest_ keeps
			// whatever it held before.
			if( SimParamManager.strengthParameter.materialGem[0] == null )
			{
				return;
			}
			if( SimParamManager.strengthParameter.materialGem[0].id == 0 )
			{
				return;
			}

			foreach( var materialGem in SimParamManager.strengthParameter.materialGem )
			{
				if( materialGem == null )
				{
					continue;
				}
				if( materialCountList.ContainsKey( materialGem.id.ToString() ) )
				{
					materialCountList[ materialGem.id.ToString() ]++;
				}
				else
				{
					materialCountList.Add( materialGem.id.ToString() , 1 );
				}
			}
			meargeRequest_ = new SimSeqHttpRequestGearAndGemMerge();

			foreach( var material in materialCountList )
			{
				gemIdList = gemIdList + material.Key + "," + material.Value.ToString() + ",";
			}

			if( meargeRequest_ != null )
			{
				// The server is told the merge target by the unique id of the gear in the shared
				// parameter.
				meargeRequest_.target = SimParamManager.strengthParameter.strengthGear.uniqueId;
				meargeRequest_.sacrifice = gemIdList;
				cmdMageRequest_ = meargeRequest_.request;
			}

		}

		private void GearUpdate( SimJsonGearAndGemMerge jsonMerge )
		{
			// Resets the shared parameter as OnInitialize does (without the scroll fields), so the
			// consumed gems and the pending cost and experience vanish, and the merged gear
			// becomes the new base.
			SimStrengthParameter parameter = new SimStrengthParameter();
			parameter.materialGem = new SimJsonGemData[ MATERIAL_MAX ];
			parameter.materialGear = new SimJsonGearData[ MATERIAL_MAX ];
			parameter.strengthGear = new SimJsonGearData();
			parameter.needGold = 0;
			parameter.getExp = 0;
			SimParamManager.strengthParameter = parameter;
			originGearData_ = jsonMerge.gear;
			SimParamManager.strengthParameter.strengthGear = originGearData_;
			view_.equipMoncoreStrength.Setup( originGearData_ ); 
		}

		//何回目のリミットか（中身の処理を少し変えただけのコピー）
		private int ExceedLimitCount()
		{
			// Counts material gears that share the gear id, share monster id and type, or appear
			// in sameMonsterIds. Each adds one and the total is capped at exceedLimitMax. Example:
			// limit 2, max 4, three matches go 3, 4, then 5, which is capped to 4 and ends the
			// loop.
			SimJsonGearData strGearData = SimParamManager.strengthParameter.strengthGear; 
			SimJsonGearBaseData strBaseData = SimBaseDataUtil.GetBaseData( strGearData );
			if( strGearData == null )
			{
				return 0;
			}
			//強化する装備のリミットを取得する
			int strExceedLimit = strGearData.exceedLimit;
            foreach ( SimJsonGearData materialGearData in SimParamManager.strengthParameter.materialGear )
			{
				//素材がセットされていなかったらループを抜ける
				//素材はindex順でセットされているのでnullが出てきたところでその先は絶対にセットされていない
				if( materialGearData == null )
				{
					break;
				}
				if( ( strGearData.id == materialGearData.id && strGearData.id != 0 )
                    ||
					//合成先と素材のモンスターID、タイプが同じかつスケープゴートではない
					//もしくはリストで登録しているスケープゴートではないモンスターか
					(( strBaseData.monsterId == SimBaseDataUtil.GetBaseData(materialGearData).monsterId &&
					  strBaseData.type == SimBaseDataUtil.GetBaseData(materialGearData).type && strGearData.id != 0 ) ||
					 IsSameMonsterId( strBaseData , SimBaseDataUtil.GetBaseData( materialGearData ) , strGearData.id ) ) )
				{
					//セットされている素材の数だけリミット回数が上昇する
					strExceedLimit++;
                    //リミット回数が最大値を超えないように調整
                    if ( strExceedLimit > SimBaseDataUtil.GetBaseData( strGearData ).exceedLimitMax )
					{
						strExceedLimit = SimBaseDataUtil.GetBaseData( strGearData ).exceedLimitMax;
                        break;
					}
				}
			}
            return strExceedLimit;
		}

		//モンスターのidが同じか
		private bool IsSameMonsterId( SimJsonGearBaseData strBase , SimJsonGearBaseData materialBase , int gearId )
		{
			// Matches when the material's monster id is in the base's sameMonsterIds, the types
			// are equal, and the gear id is nonzero.
			foreach( var addId in strBase.sameMonsterIds )
			{
				if( materialBase.monsterId == addId && strBase.type == materialBase.type && gearId != 0 )
				{
					return true;
				}
			}
			return false;
		}

		//「注意」（レア度４以上使用で出る。「オーブが失われてしまうかもしれません」のあれ）
		private bool IsMageSR()
		{
			// Stops at the first empty slot because material gears are filled in index order.
			foreach( var materialGearData in SimParamManager.strengthParameter.materialGear )
			{
				if( materialGearData == null )
				{
					break;
				}
				if( SimBaseDataUtil.GetBaseData( materialGearData ).rarity >= 4 )
				{
					return true;
				}
			}
			return false;
		}

		//「注意」（オーブが付いた装備を使ってら出る「オーブが失われてしまうかもしれません」）
		private bool IsMageOrb()
		{
			// True when any material gear carries an orb with a nonzero unique id; empty orb
			// entries are skipped.
			foreach( var materialGearData in SimParamManager.strengthParameter.materialGear )
			{
				if( materialGearData == null )
				{
					break;
				}
				foreach( var orb in materialGearData.orb )
				{
					if( orb == null )
					{
						continue;
					}
					if( orb.uniqueId != 0 )
					{
						return true;
					}
				}
			}
			return false;
		}

		//「確認」（リミットを超える場合に「それでも進めますか？」）
		private bool IsMageLimit()
		{
			// Counts matching materials like ExceedLimitCount, except that the first test compares
			// the material's base data id. True only when the sum strictly exceeds the maximum.
			// Example: limit 3, max 4 and two matches give 5 > 4, so it returns true.
			SimJsonGearData strGearData = SimParamManager.strengthParameter.strengthGear;
			int limitCount = 0; 
			foreach( var materialGearData in SimParamManager.strengthParameter.materialGear )
			{
				if( materialGearData == null )
				{
					break;
				}
				if( SimBaseDataUtil.GetBaseData( materialGearData ).id == strGearData.id || 
					( SimBaseDataUtil.GetBaseData( strGearData ).monsterId == SimBaseDataUtil.GetBaseData( materialGearData ).monsterId && 
					  SimBaseDataUtil.GetBaseData( strGearData ).type == SimBaseDataUtil.GetBaseData( materialGearData ).type && strGearData.id != 0 ) || 
					  IsSameMonsterId( SimBaseDataUtil.GetBaseData( strGearData ) , SimBaseDataUtil.GetBaseData( materialGearData ) , strGearData.id ) ) 
				{
					limitCount++;
				}
			}
			if( strGearData.exceedLimit + limitCount > SimBaseDataUtil.GetBaseData( strGearData ).exceedLimitMax )
			{
				return true;
			}
			return false;
		}

		//経験値と合成費用の計算
		private void ExpCaluculation()
		{
			// Every gem costs moncoreLevel * 10000 gold whatever the gem is. Example: moncore
			// level 3 with four gems costs 120000. Experience adds each gem's base exp, and
			// counting stops at the first empty slot.
			int needGold = 0;
			int getExp = 0;
			foreach( var materialGem in SimParamManager.strengthParameter.materialGem )
			{
				if( materialGem == null )
				{
					break;
				}
				SimJsonGemBaseData gemBase = SimBaseDataUtil.GetGemBaseData( materialGem.id );
				needGold = needGold + ( originGearData_.moncoreLevel * 10000 );
				getExp = getExp + gemBase.exp;
			}
			SimParamManager.strengthParameter.needGold = needGold;
			SimParamManager.strengthParameter.getExp = getExp;
		}

		// 所持している装備を変更した場合の装備交換されているデッキを算出します
		private int[] upDateEquipHunter( SimJsonGearData gearData )
		{
			// Entry i becomes the 1-based deck number i + 1 when any hunter in deck i uses the
			// gear in one of the four equipment slots, and stays 0 otherwise. Matching slots get
			// the new gear object written in place.
			int[] equipDecks = new int[ SimParamManager.jsonDeckDatas.Length ];

			for( int i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i )
			{
				for( int c = 0; c < SimParamManager.jsonDeckDatas[ i ].hunterData.Length; c++ )
				{
					if( SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].weapon.uniqueId == gearData.uniqueId )
					{
						SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].weapon = gearData;
						equipDecks[ i ] = i + 1;
					}
					else if( SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].helmet.uniqueId == gearData.uniqueId )
					{
						SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].helmet = gearData;
						equipDecks[ i ] = i +1;
					}
					else if( SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].armor.uniqueId == gearData.uniqueId )
					{
						SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].armor = gearData;
						equipDecks[ i ] = i +1;
					}
					else if( SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].gauntlet.uniqueId == gearData.uniqueId )
					{
						SimParamManager.jsonDeckDatas[ i ].hunterData[ c ].gauntlet = gearData;
						equipDecks[ i ] = i +1;
					}
				}
			}

			return	equipDecks;
		}

		// シングルデッキで装備交換したときに使われているハンター更新
		private void upDatePlayerHunter()
		{
			// deckNo is 1-based, matching the numbers upDateEquipHunter stores. When the active
			// deck holds the gear, the player's hunter is copied from that deck's first hunter.
			int useDeckNo = SimParamManager.jsonHome.userParam.deckNo;
			int[] equips = upDateEquipHunter( originGearData_ );
			for( int i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i )
			{
				if( useDeckNo == equips[ i ] )
				{
					SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[ useDeckNo - 1 ].hunterData[ 0 ];
					break;
				}
			}
		}


		//「強化合成」ボタンの有効化処理
		private bool strengthButtonUpdate()
		{
            // Enabled only when the first slot holds a gem, the gold covers the cost, and the
            // moncore is below its level limit.
            if( SimParamManager.strengthParameter.materialGem[0] == null )
            {
                return false;
            }
            if ( SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold )
            {
                return false;
            }
            if ( !StrengthLimitCheck() )
            {
                return false;
            }
            return true;
        }

        //モンコアのリミットか
        private bool StrengthLimitCheck()
        {
            SimJsonGearData strGearData = SimParamManager.strengthParameter.strengthGear;
            // A strict comparison, so a moncore exactly at its limit cannot be strengthened.
            if( strGearData.moncoreLevel < SimGearLevelUtil.getLimitMoncoreLevelMax( strGearData ) )
            {
                return true;
            }
            return false;
        }

        //リミット上限に達した時のデータ
        private SimJsonGearData LimitSetGearData()
		{
			// Builds a gear at the projected limit level with the original's orbs added. It copies
			// the current exceedLimit, not the projected one from GetLimitLevel.
			SimJsonGearData gearData = SimGearLevelUtil.CreateGearData( originGearData_.id , GetLimitLevel() );
			gearData = SimGearLevelUtil.OrbPlusGear( gearData , originGearData_ );
			gearData.exceedLimit = originGearData_.exceedLimit;
			return gearData;
		}

		// リミット上限のレベルを返します
		private int GetLimitLevel()
		{
			// Projects the limit count from the material gears, capped at the maximum, and returns
			// the smaller of the level reached with the pending experience and the level cap for
			// that limit. Example: 40 against a cap of 50 gives 40; 60 against 50 gives 50.
			SimJsonGearData gearData = SimGearLevelUtil.CreateGearData( originGearData_.id , originGearData_.level );
			gearData.exp = originGearData_.exp;

			//素材から増えるリミットを取得、設定したら装備の上限から
			int addLimitNum = 0;
			foreach( var materialGearData in SimParamManager.strengthParameter.materialGear )
			{
				if( materialGearData == null )
				{
					break;
				}
				if( originGearData_.id == materialGearData.id || 
					( SimBaseDataUtil.GetBaseData( gearData ).monsterId == SimBaseDataUtil.GetBaseData( materialGearData ).monsterId && 
					  SimBaseDataUtil.GetBaseData( gearData ).type == SimBaseDataUtil.GetBaseData( materialGearData ).type && gearData.id != 0 ) || 
					  IsSameMonsterId( SimBaseDataUtil.GetBaseData( gearData ) , SimBaseDataUtil.GetBaseData( materialGearData ) , gearData.id ) ) 
				{
					addLimitNum++;
				}
			}
			int exceedLimit = originGearData_.exceedLimit + addLimitNum;
			//リミット回数が規定数を超えないように補正
			if( exceedLimit >= SimBaseDataUtil.GetBaseData( originGearData_ ).exceedLimitMax )
			{
				exceedLimit = SimBaseDataUtil.GetBaseData( originGearData_ ).exceedLimitMax;
			}
			gearData.exceedLimit = exceedLimit;

			//レベルが上限まで到達する経験値を基準に見る（最大の経験値の方でなく）
			int levelMaxExp = SimGearLevelUtil.getLevelExp_( gearData , SimParamManager.strengthParameter.getExp );
			//現在のリミット上限でレベルが到達する経験値よりレベル最大値が低い場合は最大値を返す
			if( SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData( originGearData_ ) , exceedLimit ) > levelMaxExp )
			{
				return levelMaxExp;
			}
			return SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData( originGearData_ ) , exceedLimit );
		}
        
		//使用候補を綺麗に一覧にセット
		private void SetMaterialGear()
		{
			// Clearing the slots and running ExpCaluculation sets getExp to zero, so the needExp
			// computed below measures only from the gear's current moncore experience.
			for( int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++ )
			{
				SimParamManager.strengthParameter.materialGem[ i ] = null;
			}
			_materialGems.Clear();

			ExpCaluculation();
			// ジェムを探す
			foreach( var data in SimParamManager.jsonEquipDatas.gem )
			{
				if (!IsRandomMaterialSelect2(data))
				    continue;

			    _materialGems.Add( data );
			}

			var candidates = new List<SimJsonGemData>();

            // Ascending rarity 3 to 6 by default, descending when isOrder_ is set. Within each
            // rarity, type 7 comes first, then types below 6, then type 6; gems of other rarities
            // or types are never picked.
            if (!isOrder_)
            {
                for (int rarity = 3; rarity < 7; ++rarity)
                {
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type == 7 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type < 6 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type == 6 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                }
            }
            else
            {
                for (int rarity = 6; rarity > 2; --rarity)
                {
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type == 7 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type < 6 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                    candidates.AddRange(_materialGems.FindAll(x => SimBaseDataUtil.GetBaseData(x).type == 6 && SimBaseDataUtil.GetBaseData(x).rarity == rarity));
                }
            }

		    // Example: a level cap of 3 gives 500000. With moncoreExp 420000, needExp is 80000, so
		    // a gem worth 30000 with five copies fills three slots (30000, 60000, 90000) before
		    // the check stops it.
		    int limitExp = ( SimGearLevelUtil.getLimitMoncoreLevelMax( originGearData_ ) - 1 ) * 250000;
			int needExp = limitExp - (originGearData_.moncoreExp + SimParamManager.strengthParameter.getExp);
			int index = 0;
			int exp = 0;

			for( int ci = 0; ci < candidates.Count; ++ci )
			{
				if( index >= MATERIAL_MAX )
				{
					break;
				}
			    if (exp >= needExp)
			    {
			        break;
			    }
				// Each owned copy takes a slot of its own, so a single gem entry can fill several
				// slots in a row.
				for( int ni = 0; ni < candidates[ ci ].num; ++ni )
				{
					if( index >= MATERIAL_MAX )
					{
						break;
					}
					if( exp >= needExp )
					{
						break;
					}
					SimParamManager.strengthParameter.materialGem[ index ] = candidates[ ci ] ;
					index++;
					exp += SimBaseDataUtil.GetBaseData( candidates[ ci ] ).exp;
				}
			}
			// Refreshes icons and numbers, since the slots were rewritten directly.
			view_.MaterialGearIconSetup();
			ExpCaluculation();
			ExpSetup();
			GoldSetup();
			view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
		}

		//強化状況.マテリア素材毎に、選択されているか否か(レアリティ３以降は確認を取る)
		private bool IsRandomMaterialSelect2( SimJsonGemData gemData )
		{
			// For each rarity whose flag is set, a type 7 gem is accepted when its monster id
			// equals the gear's base monster id. Any other type is accepted when it equals the
			// property of the monster data looked up by the gear id, or when it is type 6. Gems
			// without base data are rejected.
			SimJsonGearBaseData originBaseData = SimBaseDataUtil.GetBaseData( originGearData_ );
			if( SimBaseDataUtil.GetBaseData( gemData ) != null )
			{
				if( ( strengthCondition_ & SimMoncoreStrengthDialogCondition.Rare3 ) != 0
					&& SimBaseDataUtil.GetBaseData( gemData ).rarity == 3 )
				{
					if( SimBaseDataUtil.GetBaseData( gemData ).type == 7 && originBaseData.monsterId == SimBaseDataUtil.GetBaseData( gemData ).monsterId )
					{
						return true;
					}
					if( SimBaseDataUtil.GetBaseData( gemData ).type != 7 )
					{
						SimJsonMonsterBaseData monsterBaseData = SimMonsterUtil.GetMonsterBaseData( originGearData_.id );
						if( monsterBaseData != null )
						{
							if( monsterBaseData.property == SimBaseDataUtil.GetBaseData( gemData ).type )
							{
								return true;
							}
							if( SimBaseDataUtil.GetBaseData( gemData ).type == 6 )
							{
								return true;
							}
						}
					}
				}
				// Same acceptance rule as rarity 3, applied to rarity 4 gems when the Rare4 flag
				// is set.
				if( ( strengthCondition_ & SimMoncoreStrengthDialogCondition.Rare4 ) != 0
					&& SimBaseDataUtil.GetBaseData( gemData ).rarity == 4 )
				{
					if( SimBaseDataUtil.GetBaseData( gemData ).type == 7 && originBaseData.monsterId == SimBaseDataUtil.GetBaseData( gemData ).monsterId )
					{
						return true;
					}
					if( SimBaseDataUtil.GetBaseData( gemData ).type != 7 )
					{
						SimJsonMonsterBaseData monsterBaseData = SimMonsterUtil.GetMonsterBaseData( originGearData_.id );
						if( monsterBaseData != null )
						{
							if( monsterBaseData.property == SimBaseDataUtil.GetBaseData( gemData ).type )
							{
								return true;
							}
							if( SimBaseDataUtil.GetBaseData( gemData ).type == 6 )
							{
								return true;
							}
						}
					}
				}
				// Same rule for rarity 5 gems under the Rare5 flag.
				if( ( strengthCondition_ & SimMoncoreStrengthDialogCondition.Rare5 ) != 0
					&& SimBaseDataUtil.GetBaseData( gemData ).rarity == 5 )
				{
					if( SimBaseDataUtil.GetBaseData( gemData ).type == 7 && originBaseData.monsterId == SimBaseDataUtil.GetBaseData( gemData ).monsterId )
					{
						return true;
					}
					if( SimBaseDataUtil.GetBaseData( gemData ).type != 7 )
					{
						SimJsonMonsterBaseData monsterBaseData = SimMonsterUtil.GetMonsterBaseData( originGearData_.id );
						if( monsterBaseData != null )
						{
							if( monsterBaseData.property == SimBaseDataUtil.GetBaseData( gemData ).type )
							{
								return true;
							}
							if( SimBaseDataUtil.GetBaseData( gemData ).type == 6 )
							{
								return true;
							}
						}
					}
				}
				// Same rule for rarity 6 gems under the Rare6 flag; a gem passing no enabled
				// rarity test falls through to false.
				if( ( strengthCondition_ & SimMoncoreStrengthDialogCondition.Rare6 ) != 0
					&& SimBaseDataUtil.GetBaseData( gemData ).rarity == 6 )
				{
					if( SimBaseDataUtil.GetBaseData( gemData ).type == 7 && originBaseData.monsterId == SimBaseDataUtil.GetBaseData( gemData ).monsterId )
					{
						return true;
					}
					if( SimBaseDataUtil.GetBaseData( gemData ).type != 7 )
					{
						SimJsonMonsterBaseData monsterBaseData = SimMonsterUtil.GetMonsterBaseData( originGearData_.id );
						if( monsterBaseData != null )
						{
							if( monsterBaseData.property == SimBaseDataUtil.GetBaseData( gemData ).type )
							{
								return true;
							}
							if( SimBaseDataUtil.GetBaseData( gemData ).type == 6 )
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		// 素材に強化する装備を使用後の強化状態の管理。UniqueID毎に配置して管理する
		private class SimMaterialGearInfo
		{
			/// <summary>
			/// Plain data holder with no behaviour; uniqueId is a long while id and exp are ints.
			/// </summary>
			public int id;
			public long uniqueId;
			public int exp;
		}
		
	}
}

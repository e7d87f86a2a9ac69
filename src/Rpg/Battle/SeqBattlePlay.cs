/*
 * Runs one battle as a sequence whose phase counter cmdEntry advances each frame. Phase 1 calls
 * SetupBattle, which builds the BattleMaster and a profile for each player and creates the monster
 * preload iterator. Phase 2 steps that iterator to its end, phase 3 drives the battle until it has
 * a result, and phase 4 finishes with that result. A stale multiplayer state sends the run to a
 * disconnect dialog instead. Update and the menu methods share the dialog fields, and OnDestroy
 * undoes the screen, resource-bar and negotiator state the battle set.
 */
using UnityEngine;
using System;
using System.Collections;
using Rpg.Battle;
using Rpg.Battle.Widget;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
	public class SeqBattlePlay : DRAROTEC.SysSequenceBase
	{
		/// <summary>
		/// Row 0 is for solo play and row 1 for multiplayer, and the column is the player index; in
		/// solo, player 0 gets position 1 and player 1 gets position 0. There are four columns, so
		/// the player index must be below 4.
		/// </summary>
		readonly int[,] placeIdTable = new int[,] {
			{ 1, 0, 2, 3 },
			{ 0, 1, 2, 3 },
		};

		BattleMaster					battleMaster;
		Transform						rootNode;
		ConfirmDialog					optionDialog;
		ConfirmDialog					retireDialog;
		TutorialScenarioSequence		scenario;
		SimSeqMessageDialog				exitDialog;
		/// <summary>
		/// Set in SetupBattle, only when playing multiplayer and the server system info allows it.
		/// </summary>
		bool							enableHostDelegation = false;

		/// <summary>
		/// Created in SetupBattle and advanced once per frame in phase 2.
		/// </summary>
		System.Collections.IEnumerator	preloadSeq;

		bool							isWaitExit;

		public SeqBattlePlay( Transform rootNode ) {
			this.rootNode = rootNode;
		}

		/// <summary>
		/// True while an option or retire dialog is held; both fields are cleared as soon as Close
		/// is requested.
		/// </summary>
		public bool IsOpenedDialog {
			get {
				return ( optionDialog != null ) || ( retireDialog != null );
			}
		}

		/// <summary>
		/// Android only. With no exit dialog, Home or Escape cancels any open menu dialog, or else
		/// opens a yes/no exit prompt. Once a prompt exists, its request is polled each frame; Yes
		/// quits the app, and the field is then cleared so the key can open a new prompt.
		/// </summary>
		public override void Update() {
			if ( isDestroyed ) {
				return;
			}

			if ( UnityEngine.Application.platform == RuntimePlatform.Android ) {
				if ( exitDialog == null ) {
					if ( Input.GetKeyDown( KeyCode.Home ) || Input.GetKeyDown( KeyCode.Escape ) ) {
						if ( this.IsOpenedDialog ) {
							this.CloseMenuDialog();
						} else {
							exitDialog = SimSeqMessageDialog.CreateYesNo( DRAROTEC.SysTextData.GetText( "battle_confirm_exit_game" ), DRAROTEC.SysUIPanelId.System );
							exitDialog.onReadyDialog += ( dialog ) => {
									dialog.onUpdate = null;
							};
						}
					}
				}
				else {
					if ( exitDialog.request.isDone ) {
						if ( exitDialog.request.result == DRAROTEC.SysUIDialog.DialogButtons.Yes ) {
							UnityEngine.Application.Quit();
						}
						exitDialog = null;
					}
				}
			}
		}

		/// <summary>
		/// Pauses the battle and opens the option dialog for the current mode. Modes are tested in
		/// the order PvP, Simulation, GvG, Feat; Feat reuses the GvG dialogs with the GvG
		/// regulations.
		/// </summary>
		public void OpenMenuDialog()
		{
			if ( isDestroyed ) {
				return;
			}

			battleMaster.Pause();

			// Read before the dialogs open so the retire dialog shown later gets this value.
			bool isGetItemWithoutClear = battleMaster.Judgment.BattleData.isGetItemWithoutClear;

			if ( battleMaster.Judgment.IsPvP ) {
				optionDialog = PvPOptionDialog.Open( battleMaster.Judgment.PvPRivalQuestData );
			}
			else if ( battleMaster.Judgment.IsSimulation ) {
				optionDialog = TryOptionDialog.Open();
			}
			else if ( battleMaster.Judgment.IsGvG ) {
				optionDialog = GvGOptionDialog.Open( battleMaster.Judgment.GvGRegulations );
			}
			else if (battleMaster.Judgment.IsFeat)
			{
				optionDialog = GvGOptionDialog.Open(battleMaster.Judgment.GvGRegulations);
			}
			else {
				optionDialog = OptionDialog.Open();
			}

			// On Ok the option dialog closes without resuming, and the battle stays paused until
			// the retire dialog closes. On Cancel the battle resumes once the option dialog has
			// closed.
			optionDialog.onResponse += () => {
				if ( optionDialog.NowResponse == ConfirmDialog.Response.Ok ) {
					if ( battleMaster.Judgment.IsPvP ) {
						retireDialog = PvPRetireDialog.Open();
					}
					else if ( battleMaster.Judgment.IsSimulation ) {
						retireDialog = TryRetireDialog.Open();
					}
					else if ( battleMaster.Judgment.IsGvG ) {
						retireDialog = GvGRetireDialog.Open();
					}
					else if (battleMaster.Judgment.IsFeat)
					{
						retireDialog = GvGRetireDialog.Open();
					}
					else {
						retireDialog = RetireDialog.Open( isGetItemWithoutClear );
					}
					// Resume is hooked to the retire dialog's close whatever the answer, also
					// after Retire has been called.
					retireDialog.onResponse += () => {
						if ( retireDialog.NowResponse == ConfirmDialog.Response.Ok ) {
							if ( battleMaster != null ) {
								battleMaster.Retire();
								// バトル結果待機中のメニュー開閉は、BattleResultSequence側で終了時に行われる
								RpgUIManager.resourceBar.onOpenMenu -= OpenMenuDialog;
							}
						}
						
						retireDialog.onClosed += () => {
							if ( battleMaster != null ) {
								battleMaster.Resume();
							}
						};
						
						retireDialog.Close( retireDialog.Dispose );
						retireDialog = null;
					};
				}
				else if ( optionDialog.NowResponse == ConfirmDialog.Response.Cancel ) {
					optionDialog.onClosed += () => {
						if ( battleMaster != null ) {
							battleMaster.Resume();
						}
					};
				}

				optionDialog.Close( optionDialog.Dispose );
				optionDialog = null;
			};
		}

		/// <summary>
		/// Called by the back key, by the resource bar and when phase 3 sees a result.
		/// </summary>
		public void CloseMenuDialog()
		{
			if ( optionDialog != null ) {
				optionDialog.Cancel();
			}
			
			if ( retireDialog != null ) {
				retireDialog.Cancel();
			}
		}

		/// <summary>
		/// Restores the sleep timeout that phase 3 may change and drops the resource-bar callbacks
		/// that SetupBattle installed.
		/// </summary>
		protected override void OnDestroy()
		{
			UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;

			RpgUIManager.resourceBar.onOpenMenu = null;
			RpgUIManager.resourceBar.onCloseMenu = null;

			SimLoading.Hide();
			SimLoading.HideTips();

			RpgNegotiator negotiator = RpgNegotiator.instance;
			// A continue that was started but never used is cleared here and reported with client
			// log kind 1.
			if ( negotiator.IsInvokeContinue ) {
				negotiator.IsInvokeContinue = false;
				DalreNor.Utils.SendClientLog( 1, "A battle was finished without being made continue." );
			}

			if ( battleMaster != null ) {
				battleMaster.Dispose();
				battleMaster = null;
			}

			if ( scenario != null ) {
				scenario.Destroy();
				scenario = null;
			}

			if ( optionDialog != null ) {
				optionDialog.Dispose();
				optionDialog = null;
			}
			if ( retireDialog != null ) {
				retireDialog.Dispose();
				retireDialog = null;
			}

			if ( exitDialog != null ) {
				exitDialog.Destroy();
				exitDialog = null;
			}
		}

		/// <summary>
		/// Phase values: 0 checks the connection state, 1 sets up, 2 preloads, 3 runs the battle, 4
		/// finishes, and 10 shows the disconnect dialog.
		/// </summary>
		protected override void cmdEntry()
		{
			BattleContext ctx = BattleContext.Instance;

			switch ( phase ) {
			case 0:
			{
				// The battle parameters ask for multiplayer while the negotiator is no longer in
				// multiplayer, so the battle is not built.
				if (SimParamManager.battleParameter != null && SimParamManager.battleParameter.isMulti == true
					&& RpgNegotiator.instance.IsMultiPlay == false)
				{
					phase = 10;
					goto case 10;
				}
				
				HunterData hunterData = HunterData.Instance;

				++phase;
			}	break;
			case 1:
			{
				// UI 系の Determine
				RpgUIManager.Setup();

				// Progress 判定のために battleMaster を宣言しなきゃだめ
				this.SetupBattle();

				// リソースバーのオートのイベント設定
				EventDelegate.Set(
					RpgUIManager.resourceBar.onChangeAuto,
					() => {
						ctx.IsAutoMode = UIToggle.current.value;
					}
				);

				if ( SimParamManager.battleParameter != null ) {
					scenario = new TutorialScenarioSequence(battleMaster, SimParamManager.battleParameter.battleData.questId);
				}

				// Resultにバトル結果がされていない（バグで戻ったとき等）ならば初期化する
				SimSoloBattleResult result = SimParamManager.soloBattleResult;
				if ( result != null ) {
					result.isWin = false;
					result.isAbort = true;
				}

				++phase;
			}	break;
			case 2:
			{
				// The iterator does not start its work until its first MoveNext here; each yield
				// keeps the sequence in phase 2 for another frame.
				if ( preloadSeq != null && preloadSeq.MoveNext() ) {
					break;
				}

				this.WaitSequence( new DRAROTEC.SysSeqFadeClearImmediate() );
				++phase;
			}	break;
			case 3:
			{

				RpgNegotiator negotiator = RpgNegotiator.instance;

				// The request is cleared on every frame it is seen. The menu opens only in solo
				// play, during play and outside pause, tips, abort, tutorial, rebirth and
				// continue.
				if ( negotiator.NeedAppPause ) {
						if ( negotiator.IsMultiPlay == false
						 && battleMaster.IsPlaying
						 && battleMaster.ShowTips == false
						 && battleMaster.IsPaused == false
						 && battleMaster.IsAbort == false
						 && !TutorialUtil.IsTutorial()
						 && !battleMaster.IsRebirthSequence
						 && !battleMaster.IsContinueSequence
						) {
							DRAROTEC.SysDebug.Log( "Need App Pause!!" );
							this.OpenMenuDialog();
					}
					negotiator.NeedAppPause = false;
				}

				if ( ctx.IsEnableAuto ) {
					// The screen stays awake only while a battle is playing in auto mode; the
					// value is written only when it changes.
					int sleepTimeout = ( battleMaster.IsPlaying && ctx.IsAutoMode ) ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
					if ( Screen.sleepTimeout != sleepTimeout ) {
						Screen.sleepTimeout = sleepTimeout;
					}
				}
				
				// When host delegation is on and the connection metrics fail, the host is handed
				// over with TransferHost(false).
				if ( enableHostDelegation && !negotiator.EvalMetrics() ) {
					DRAROTEC.SysDebug.Log( "Connection quality is bad!" );
					negotiator.TransferHost( false );
				}
				
				battleMaster.Progress();

				// Invalid means the battle has not been decided; once a result exists, any open
				// menu is cancelled and the phase moves to 4.
				if ( battleMaster.Result != BattleMaster.BattleResult.Invalid ) {
					this.CloseMenuDialog();

					++phase;
				}
			}	break;
			case 4:
			{
				if ( false == isWaitExit ) {
					// Done is called with the result only while isWaitExit is false.
					this.Done( battleMaster.Result );
				}
			}	break;
			case 10:
			{
				phase =10;
				{
					//ロード中表示を消す 
					SimLoading.Hide();
					SimLoading.HideTips();

					//影を表示する
					GameObject shadeScreen =  WidgetUtils.CreateShadeScreen();

					//通信断ボタンを表示する
					DisconnectDialog disconnectDialog = DisconnectDialog.Open();

					disconnectDialog.onResponse += ()=> {
						// Any answer other than None closes the dialog, removes the shade, marks
						// the solo result as an aborted loss and ends with Lose.
						if ( disconnectDialog.NowResponse != ConfirmDialog.Response.None ) {
							disconnectDialog.Close(()=>{
								//処理破棄
								disconnectDialog.Dispose();
									
								//影を消す 
								UnityEngine.Object.Destroy(shadeScreen);

								// リザルトデータ
								SimSoloBattleResult result = SimParamManager.soloBattleResult;
								if ( result != null ) {
									result.isWin = false;
									result.isAbort = true;
								}
								
								// 狩猟クエストセレクトへ
								this.Done( BattleMaster.BattleResult.Lose );
							});
							
						}
					};
				}
				// This makes the phase 11, which no case handles, so cmdEntry does nothing more
				// and the dialog callback alone ends the sequence.
				phase++;
			}	break;
			}
		}

		/// <summary>
		/// Turns the server battle parameters into a BattleMaster, one HunterProfile per player and
		/// the preload iterator, and hooks the resource bar to this sequence.
		/// </summary>
		void SetupBattle() {
			RpgNegotiator negotiator = RpgNegotiator.instance;

				if ( SimParamManager.jsonHome != null ) {
				SimJsonSystemInfo systemInfo = SimParamManager.jsonHome.systemInfo;
				enableHostDelegation = negotiator.IsMultiPlay && systemInfo.sp_delegation;
				// The server values are in milliseconds; an sp_frequency of 500 gives an Interval
				// of 0.5 seconds.
				negotiator.Interval = systemInfo.sp_frequency * 0.001f;
				negotiator.OverTime = systemInfo.sp_threshold * 0.001f;
				negotiator.AllowOverCount = systemInfo.sp_range;
			}

			int placeIndex = negotiator.IsMultiPlay ? 1 : 0;

			BattleContext ctx = BattleContext.Instance;
			SimBattleParameter battleParameter = SimParamManager.battleParameter;
			SimJsonBattleParameterData battleData = battleParameter.battleData;

			DRAROTEC.SysDebug.Assert( battleParameter != null );

			ctx.QuestId = battleData.questId;

			SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData( ctx.QuestId );
			// The property is 0 when the quest has no base data.
			ctx.Property = ( questBaseData != null ) ? questBaseData.property : 0;

			preloadSeq = this.LoadMonsterAssetBundle( battleData.battleMonsterSet );

			BattleJudgment judgment = new BattleJudgment(
				battleParameter.difficulty,
				battleData
			);
			battleMaster = new BattleMaster(
				judgment,
				rootNode,
				battleParameter.questName,
				battleParameter.strDifficulty,
				battleParameter.cp
			);

			for ( int cnt = 0; cnt < battleData.battlePlayer.Length; ++cnt ) {
				SimJsonBattlePlayerData jsonBPD = battleData.battlePlayer[ cnt ];
				HunterProfile hp = new HunterProfile();

				hp.hunterData			= jsonBPD.hunter;
				hp.userName			= jsonBPD.name;
				hp.comment				= jsonBPD.battleComment;
				hp.commentPinch			= jsonBPD.battleCommentPinch;
				hp.commentGearBurst		= jsonBPD.battleCommentGearBurst;
				hp.commentDeath			= jsonBPD.battleCommentDeath;
				// For a player whose own user_spid is 0, the spid is taken from another entry with
				// the same userId.
				hp.userSpid				= this.GetUserSpid( jsonBPD, battleData.battlePlayer ); // user_spid がない時は、user_id で補完するようにする
				hp.userId				= jsonBPD.userId;
				hp.posId				= placeIdTable[ placeIndex, cnt ];
				hp.isNpcGearBurst		= jsonBPD.isNpcGearBurst;

				// 武器種取得
				int weaponId = ctx.weaponId;
				if(SimParamManager.jsonGameBaseData != null)
				{
					SimJsonGearBaseData baseData = SimBaseDataUtil.GetGearBaseData(jsonBPD.hunter.weapon.id);
					// The weapon type comes from the gear base data, and 111 is used when there is
					// none.
					weaponId = (baseData != null) ? baseData.type : 111;

					// デバッグコマンドからの時は、武器が規定に合っているかチェックしない
					if(cnt == 0 && !SysSingletonBase<RpgNegotiator>.instance.IsMultiPlay 
					   && RpgDebugFlag.GetFlag( RpgDebugFlagType.DebugBattleSequence)
					   && weaponId != ctx.weaponId)
					{
						// デバッグ用のパラメータチューンが入るのでここも注意が必要
						weaponId = ctx.weaponId;
						jsonBPD.hunter.weapon.id = 0;
					}

					hp.weaponBaseData		= SimBaseDataUtil.GetGearBaseData( hp.hunterData.weapon.id );
					// モンスター特效ボーナス量取得修正
					if(hp.weaponBaseData != null) {
						hp.weaponGBBaseData = GetGearBurstBaseData( hp.weaponBaseData, weaponId );
						// モンスター武器効果修正
						hp.weaponAffectBaseData	= SimBaseDataUtil.GetGearAffectBaseData( hp.weaponBaseData.affectId );
						// モンスター武器
						SimJsonMonsterBaseData monBase =SimBaseDataUtil.GetMonsterBaseData(hp.weaponBaseData.monsterId);
						hp.weaponAttribute = monBase != null ? monBase.property : 0;
						// Type 111 gets magic potion data. Type 117 gets rod info trimmed to the
						// awakening levels unlocked; for example, with awakeCount 2 the entries
						// with awakeNum 0, 1 and 2 are kept and 3 is dropped.
						switch(weaponId)
						{
							// 魔法種
						case 111:
							hp.customData = GearAffectUtils.GetMagicPotionBaseData(hp.weaponBaseData);
							break;
							// ロッド型
						case 117:
							SimJsonRodInfo jsonRodInfo = GearAffectUtils.GetRodInfo(hp.weaponBaseData);
							// 解禁から情報を絞る
							var list = new System.Collections.Generic.List<SimJsonRodInfoData>();

							if(jsonRodInfo == null)
							{
								UnityEngine.Debug.LogError("gear_id:" + hp.weaponBaseData.id + " SimJsonRodInfo　取得失敗");
							}
							foreach(SimJsonRodInfoData info in jsonRodInfo.info)
							{
								// 解禁0が含まれているので、そのまま追加
								if(info.awakeNum == 0)
								{
									list.Add(info);
								}
								// 解禁後とマッチしていた場合追加
								else if(info.awakeNum <= jsonBPD.hunter.weapon.awakeCount)
								{
									list.Add(info);
								}
							}
							// A new SimJsonRodInfo holds the trimmed list, so the one returned by
							// GetRodInfo is not changed.
							SimJsonRodInfo trimRodInfo = new SimJsonRodInfo();
							trimRodInfo.gearId = jsonRodInfo.gearId;
							trimRodInfo.info = list.ToArray();
							hp.customData = trimRodInfo;
							break;
						}

						// モンコア
						SimJsonGearData[] moncoreWeapon = hp.hunterData.moncoreWeapon;
						SimJsonGearData[] moncoreHelmet = hp.hunterData.moncoreHelmet;
						SimJsonGearData[] moncoreArmor = hp.hunterData.moncoreArmor;
						SimJsonGearData[] moncoreGauntlet = hp.hunterData.moncoreGauntlet;
						if(moncoreWeapon != null) {
							// Index i groups the i-th weapon, helmet, armor and gauntlet core, and
							// the set is skipped unless all four exist. Their levels are summed,
							// for example 2+3+1+4 = 10, and then adjusted by GetDegradeRelicsLv.
							for(int i = 0 ; i < moncoreWeapon.Length; i++) {
								int moncoreLevel = 0;
								
								SimJsonGearData weaponData = moncoreWeapon[i];
								SimJsonGearData helmetData = null;
								SimJsonGearData armorData = null;
								SimJsonGearData gauntletData = null;
								
								//サイレントバグ防止
								if(moncoreHelmet.Length > i) helmetData = moncoreHelmet[i];
								if(moncoreArmor.Length > i) armorData = moncoreArmor[i];
								if(moncoreGauntlet.Length > i) gauntletData = moncoreGauntlet[i];
								
								SimJsonGearBaseData weaponBaseData = null;
								SimJsonGearBaseData helmetBaseData = null;
								SimJsonGearBaseData armorBaseData = null;
								SimJsonGearBaseData gauntletBaseData = null;
								
								if(weaponData != null) {
									moncoreLevel += weaponData.moncoreLevel;
									weaponBaseData = SimBaseDataUtil.GetGearBaseData( weaponData.id );
								} else continue;	
								
								if(helmetData != null) {
									moncoreLevel += helmetData.moncoreLevel;
									helmetBaseData = SimBaseDataUtil.GetGearBaseData( helmetData.id );
								} else continue;	
								
								if(armorData != null) {
									moncoreLevel += armorData.moncoreLevel;
									armorBaseData = SimBaseDataUtil.GetGearBaseData( armorData.id );
								} else continue;	
								
								if(gauntletData != null) {
									moncoreLevel += gauntletData.moncoreLevel;
									gauntletBaseData = SimBaseDataUtil.GetGearBaseData( gauntletData.id );
								} else continue;	
								
								moncoreLevel = SimMoncoreUtil.GetDegradeRelicsLv( hp.hunterData.weapon, moncoreLevel );
								
								
								// A set counts only when all four pieces come from the same
								// monster.
								if(weaponBaseData.monsterId == helmetBaseData.monsterId && weaponBaseData.monsterId == armorBaseData.monsterId && weaponBaseData.monsterId == gauntletBaseData.monsterId) 
								{
									// モンコア情報取得
									MoncoreData moncore = new MoncoreData();
									moncore.monsterId = weaponBaseData.monsterId;
									moncore.level = moncoreLevel;
									hp.moncoreList.Add(moncore);
									

									DRAROTEC.SysDebug.Log( string.Format( "モンコア情報 userName:{0} type:{1} monsterId:{2} moncoreLevel:{3}", hp.userName, hp.type, moncore.monsterId, moncore.level ) );
									// その部位の検索
									SimJsonAbilityMoncoreBaseData[] moncoreBases = SimBaseDataUtil.GetMoncoreBaseData(moncore.monsterId, 3);
									foreach(SimJsonAbilityMoncoreBaseData moncoreBase in moncoreBases)
									{
										// 状態異常効果
										SimJsonGearBurstBaseData burstBase = SimBaseDataUtil.GetGearBurstBaseData(moncoreBase.effect_id);
										if(burstBase != null) {
											// Each burst entry is cloned before its params and
											// damageMax are overwritten with values scaled by the
											// set's level.
											SimJsonGearBurstBaseData gearBurstBaseData = burstBase.Clone();
											gearBurstBaseData.param1 =(int)SimMoncoreUtil.CalcEffectValue(moncoreLevel,  moncoreBase.effect1_min, moncoreBase.effect1_max, moncoreBase.level_max,  moncoreBase.level_curve);
											gearBurstBaseData.param2 =(int)SimMoncoreUtil.CalcEffectValue(moncoreLevel, moncoreBase.effect2_min,  moncoreBase.effect2_max, moncoreBase.level_max,  moncoreBase.level_curve);
											gearBurstBaseData.param3 =(int)SimMoncoreUtil.CalcEffectValue(moncoreLevel, moncoreBase.effect3_min,  moncoreBase.effect3_max, moncoreBase.level_max,  moncoreBase.level_curve);
											gearBurstBaseData.param4 =(int)SimMoncoreUtil.CalcEffectValue(moncoreLevel, moncoreBase.effect4_min,  moncoreBase.effect4_max, moncoreBase.level_max,  moncoreBase.level_curve);
										
											gearBurstBaseData.damageMax =(int)SimMoncoreUtil.CalcEffectValue(moncoreLevel,moncoreBase.damage_max_min, moncoreBase.damage_max_max,moncoreBase.level_max, moncoreBase.level_curve);
											hp.monsterBurstBaseData.Add(gearBurstBaseData);
										}
									}
								}
							}
						}
					}

					hp.helmetBaseData		= SimBaseDataUtil.GetGearBaseData( hp.hunterData.helmet.id );
					if(hp.helmetBaseData != null) {
						// Helmet, armor and gauntlet bursts use the same redirect by weapon type
						// as the weapon.
						hp.helmetGBBaseData	= GetGearBurstBaseData( hp.helmetBaseData ,weaponId);
					}

					hp.armorBaseData		= SimBaseDataUtil.GetGearBaseData( hp.hunterData.armor.id );
					if(hp.armorBaseData != null) {
						hp.armorGBBaseData		= GetGearBurstBaseData( hp.armorBaseData ,weaponId);
					}

					hp.gauntletBaseData		= SimBaseDataUtil.GetGearBaseData( hp.hunterData.gauntlet.id );
					if(hp.gauntletBaseData != null) {
						hp.gauntletGBBaseData	= GetGearBurstBaseData( hp.gauntletBaseData ,weaponId);
					}
				}

				// Attack data, options and effect trigger are chosen by weapon type, whether or
				// not gear data was loaded.
				HunterData.Profile profile = HunterData.Instance.GetProfile( weaponId );

				hp.biAttackData		= profile.biAttack;
				hp.option				= profile.option;
				hp.effectTrigger		= HunterBaseData.Instance.GetEffectTrigger( weaponId );
				if(hp.effectTrigger != null)
				{
					hp.effectTrigger.UseDictionary(true);
				}
				else
				{
					DRAROTEC.SysDebug.LogWarning( "Hunter Weapon ID " + weaponId + " : effect trigger is null" );
				}
				
				hp.type				= ( jsonBPD.isNpc ) ? ActivityType.AI : ActivityType.Player;
				// Every player is responsible in solo play; in multiplayer, only the player whose
				// spid matches the local user.
				hp.isResponsible		= !negotiator.IsMultiPlay || ( hp.userSpid == negotiator.UserSPID );

				battleMaster.EntryHunter( cnt, hp );
			}

			RpgUIManager.resourceBar.onOpenMenu = OpenMenuDialog;
			RpgUIManager.resourceBar.onCloseMenu = CloseMenuDialog;

			RpgUIManager.IsEnableOptions = false;

			// Auto is off when the quest forbids it or a tutorial is running.
			ctx.IsEnableAuto = !( battleData.isNoAuto || TutorialUtil.IsTutorial() );

			RpgUIManager.resourceBar.IsShowAuto = ctx.IsEnableAuto;
			RpgUIManager.resourceBar.IsAutoMode = ctx.IsAutoMode;

			// Clears any pause request raised before setup, so phase 3 acts only on later ones.
			negotiator.NeedAppPause = false;
		}

		/// <summary>
		/// Returns the player's own nonzero spid. Otherwise it returns the first nonzero spid from
		/// any entry with the same userId, or else 0. For example, an entry with spid 0 and userId
		/// 7 takes spid 55 from another entry with userId 7 and spid 55.
		/// </summary>
		uint GetUserSpid( SimJsonBattlePlayerData userData, SimJsonBattlePlayerData[] otherDatas ) {
			if ( userData.userSpid != 0 ) {
				return ( uint )userData.userSpid;
			}

			foreach ( SimJsonBattlePlayerData otherData in otherDatas ) {
				if ( ( otherData.userSpid != 0 ) && ( otherData.userId == userData.userId ) ) {
					return ( uint )otherData.userSpid;
				}
			}

			return 0;
		}

		/// <summary>
		/// With no redirect table, the gear's own burst id is used. Otherwise the weapon type picks
		/// the entry, counting from type 111: type 117 reads redirect[6], and a type outside the
		/// table gives burst id 0.
		/// </summary>
		SimJsonGearBurstBaseData GetGearBurstBaseData( SimJsonGearBaseData gearBaseData, int weaponId ) {
			if ( ( gearBaseData.redirect == null ) || ( gearBaseData.redirect.Length == 0 ) ) {
				return SimBaseDataUtil.GetGearBurstBaseData( gearBaseData.gearBurstId );
			}

			int redirectIndex = weaponId - 111;
			int redirectGearBurstId = ( redirectIndex >= 0 && redirectIndex < gearBaseData.redirect.Length ) ?
										gearBaseData.redirect[ redirectIndex ] : 0;

			return SimBaseDataUtil.GetGearBurstBaseData( redirectGearBurstId );
		}

		/// <summary>
		/// Validates each monster and preloads its base model and model.
		/// </summary>
		void PreloadMonsterModel( SimJsonBattleMonsterSet[] monsterSets ) {
			foreach ( SimJsonBattleMonsterSet set in monsterSets ) {
				for ( int cnt = 0; cnt < set.monster.Length; ++cnt ) {
					SimJsonBattleMonsterData jsonMD = set.monster[ cnt ];
					MonsterData.Instance.Validate( jsonMD );
					ModelUtils.PreloadMonsterModel( jsonMD.option.baseModel, jsonMD.option.model, true );
				}
			}
		}
		
		/// <summary>
		/// Walks the monsters in order, base model before model. For each one with a downloader, it
		/// requests the download if not loaded and yields every frame until the state reaches
		/// Loaded. Names with no downloader are skipped, and this relies on states below Loaded
		/// sorting lower.
		/// </summary>
		System.Collections.IEnumerator LoadMonsterAssetBundle( SimJsonBattleMonsterSet[] monsterSets ) {		
			foreach ( SimJsonBattleMonsterSet set in monsterSets ) {
				for ( int cnt = 0; cnt < set.monster.Length; ++cnt ) {
					SimJsonBattleMonsterData jsonMD = set.monster[ cnt ];
					MonsterData.Instance.Validate( jsonMD );

					if ( !string.IsNullOrEmpty( jsonMD.option.baseModel ) ) {
						string modelPath = BattleResources.MonsterModelPath( jsonMD.option.baseModel );

						DRAROTEC.SysContentsDownloader content = SysSingletonBase<DRAROTEC.SysContentsManager>.instance.FindDownloader( modelPath );

						if ( content != null ) {
							if ( content.state < DRAROTEC.SysContentsDownloader.State.Loaded ) {
								content.requestDownload = true;
							}

							while ( content.state < DRAROTEC.SysContentsDownloader.State.Loaded ) {
								yield return null;
							}
						}
					}

					if ( !string.IsNullOrEmpty( jsonMD.option.model ) ) {
						string modelPath = BattleResources.MonsterModelPath( jsonMD.option.model );

						DRAROTEC.SysContentsDownloader content = SysSingletonBase<DRAROTEC.SysContentsManager>.instance.FindDownloader( modelPath );

						if ( content != null ) {
							if ( content.state < DRAROTEC.SysContentsDownloader.State.Loaded ) {
								content.requestDownload = true;
							}

							while ( content.state < DRAROTEC.SysContentsDownloader.State.Loaded ) {
								yield return null;
							}
						}
					}
				}
			}
		}
	}
}

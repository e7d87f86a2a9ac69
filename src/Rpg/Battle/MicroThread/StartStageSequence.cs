/*
 * Builds the coroutine that runs before a battle stage begins, choosing one of four paths from the
 * stage type and, for normal and boss or contest stages, whether this is stage 1. Nested
 * enumerators are driven by hand with MoveNext loops that yield null, so the whole chain advances
 * one step each time the stored task is stepped. Stage 1 opens with a quest title and slide fade
 * intro; later stages stop the hunters at startPos and wait for any SlideFade to disappear. Boss
 * and contest stages add a cut-in view, filled from the leader monster's profile, that plays until
 * finished and is then destroyed. Every path ends with the common sequence: hunters move in rank
 * order, battlers are prepared, and the HUD appears with a life gauge that fills over half a
 * second.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Widget;
using Rpg.Battle.Data;
using Rpg.Battle.Transition;
using Rpg.Battle.CutScene;
using Simulation;

namespace Rpg.Battle.MicroThread
{

	/// <summary>
	/// Start stage sequence.
	/// </summary>
	public class StartStageSequence : MicroThread
	{
		/// <summary>
		/// Position every hunter is stopped at before its entry move, shared by all paths.
		/// </summary>
		readonly Vector3 startPos = new Vector3( 0f, 0f, -5f );

		/// <summary>
		/// Only picks and stores the enumerator; nothing runs until the task is stepped, and a
		/// stage type outside the three cases leaves task unassigned.
		/// </summary>
		public StartStageSequence( BattleMaster battleMaster, BattleJudgment.StageType stageType )
		{
			switch( stageType )
			{
			case BattleJudgment.StageType.StageBattle:
				// NowStage 1 gets the fade-in intro; later stages reuse the shorter common path.
				if( battleMaster.Judgment.NowStage == 1 )
					task = BuildFirstStageSequence( battleMaster );
				else
					task = BuildCommonStageSequence( battleMaster );
				break;
			case BattleJudgment.StageType.BossBattle:
				task = BuildBossStageSequence( battleMaster );
				break;
			case BattleJudgment.StageType.ContestBattle:
				task = BuildContestStageSequence( battleMaster );
				break;
			}
		}

		IEnumerator BuildFirstStageSequence( BattleMaster battleMaster )
		{
			// 通常戦闘BGMを再生
			if( SimParamManager.battleParameter != null ) {
				// Normal BGM is started only when battleParameter is non-null.
				DRAROTEC.SysAudioPlayer.PlayBGM( battleMaster.Judgment.BattleData.bgmNormal );
			}

			// 最初の1回だけ
			var firstSequence = BuildFirstStageStartSequence( battleMaster );
			// Values yielded by the inner enumerator are discarded; one outer step is taken per
			// inner step.
			while( firstSequence.MoveNext() )
				yield return null;
			// delayed is true only on this path, so hunters below the top rank start their move
			// one second late.
			var commonSequence = BuildCommonStageStartSequence( battleMaster, true );
			while( commonSequence.MoveNext() )
				yield return null;
		}

		IEnumerator BuildCommonStageSequence( BattleMaster battleMaster )
		{
			foreach( var hunter in battleMaster.HunterList )
				hunter.MoveStop( startPos );
			// Waits until no SlideFade transition remains from the previous stage.
			while( SceneTransition.Get<SlideFade>() != null )
				yield return null;

			var commonSequence = BuildCommonStageStartSequence( battleMaster );
			while( commonSequence.MoveNext() )
				yield return null;
		}

		IEnumerator BuildBossStageSequence( BattleMaster battleMaster )
		{
			// 通常戦闘BGMを停止
			DRAROTEC.SysAudioPlayer.StopBGM();
			// モンスターが見つかった警告の音を再生
			DRAROTEC.SysAudioPlayer.PlaySE( "se_boss_appearance01" );

			// The view is created and filled before the intro runs; with no leader its text fields
			// keep their defaults.
			var cutSceneView = CutinWarningView.Create();
			var leader = battleMaster.LeaderMonster;
			if( leader != null ) {
				var profile = leader.Status.Profile;
				var monsterData = profile.monsterData;
				var baseData = profile.baseData;
				cutSceneView.Name = baseData.name;
				cutSceneView.Class = baseData.classisText;
				cutSceneView.Family = baseData.familiaText;
				cutSceneView.Length = monsterData.lengthText;
				cutSceneView.Weight = monsterData.weightText;
			}

			// 最初の1回だけ
			if( battleMaster.Judgment.NowStage == 1 )
			{
				var firstSequence = BuildFirstStageStartSequence( battleMaster );
				while( firstSequence.MoveNext() )
					yield return null;
			}
			else
			{
				foreach( var hunter in battleMaster.HunterList )
					hunter.MoveStop( startPos );
				while( SceneTransition.Get<SlideFade>() != null )
					yield return null;
			}

			var isSkip = false;
			cutSceneView.Play();

			// Waits until the cut-in reports it has stopped playing.
			while( isSkip==false && cutSceneView.IsPlaying == true )
				yield return null;

			// ボスBGMを再生
			DRAROTEC.SysAudioPlayer.PlayBGM( battleMaster.Judgment.BattleData.bgmBoss );
			// The warning sound started at the top is stopped only after the boss BGM has begun.
			DRAROTEC.SysAudioPlayer.StopSE( "se_boss_appearance01" );
			Object.Destroy( cutSceneView.gameObject );

			var commonSequence = BuildCommonStageStartSequence( battleMaster );
			while( commonSequence.MoveNext() )
				yield return null;
		}

		IEnumerator BuildContestStageSequence( BattleMaster battleMaster )
		{
			// The new-font variant is used for GvG or PvP contests.
			var isNewFont = battleMaster.Judgment.IsGvG || battleMaster.Judgment.IsPvP;
			var cutSceneView = CutinGvGView.Create( isNewFont );
			var leader = battleMaster.LeaderMonster;
			if( leader != null ) {
				var profile = leader.Status.Profile;
				var monsterData = profile.monsterData;
				var baseData = profile.baseData;
				// Contest cut-ins show the monster's NickName where the boss cut-in uses
				// baseData.name.
				cutSceneView.Name = profile.NickName;
				cutSceneView.Class = baseData.classisText;
				cutSceneView.Family = baseData.familiaText;
				cutSceneView.Length = monsterData.lengthText;
				cutSceneView.Weight = monsterData.weightText;
				// Wave shows the current stage number.
				cutSceneView.Wave = battleMaster.Judgment.NowStage;
				// ギルドマッチ専用
				cutSceneView.Position = monsterData.gvgPosition;
				cutSceneView.GuildName = monsterData.gvgGuildName;
				cutSceneView.HunterName = monsterData.gvgHunterName;
			}

			// 最初の1回だけ
			if( battleMaster.Judgment.NowStage == 1 )
			{
				// 通常戦闘BGMを再生
				DRAROTEC.SysAudioPlayer.PlayBGM( battleMaster.Judgment.BattleData.bgmNormal );
				var firstSequence = BuildFirstStageStartSequence( battleMaster );
				while( firstSequence.MoveNext() )
					yield return null;
			}
			else
			{
				foreach( var hunter in battleMaster.HunterList )
					hunter.MoveStop( startPos );
				while( SceneTransition.Get<SlideFade>() != null )
					yield return null;
			}

			var isSkip = false;
			cutSceneView.Play();

			while( isSkip==false && cutSceneView.IsPlaying == true )
			 	yield return null;

			Object.Destroy( cutSceneView.gameObject );

			var commonSequence = BuildCommonStageStartSequence( battleMaster );
			while( commonSequence.MoveNext() )
				yield return null;
		}

		/// <summary>
		/// Hides the UI, stops hunters at startPos with indicators shown, opens the quest title,
		/// and ends only when a new slide fade reaches its In state.
		/// </summary>
		IEnumerator BuildFirstStageStartSequence( BattleMaster battleMaster )
		{
			// 非表示
			RpgUIManager.HideOut( false );

			// ハンターの移動開始
			foreach( var hunter in battleMaster.HunterList )
			{
				hunter.MoveStop( startPos );
				var view = hunter.View;
				view.ShowIndicator( true );
			}

			// クエスト開始ダイアログ
			var questTitle = QuestTitle.Create();
			questTitle.Title = battleMaster.QuestName;
			questTitle.Difficulty = battleMaster.Difficulty;
			// HoldPause keeps the quest title in its Hold state until
			// BuildCommonStageStartSequence clears it.
			questTitle.HoldPause = true;
			questTitle.onBeforeTransition = ( transition ) => {
				// On reaching Hold, the quest title releases any SimpleFade's HoldPause so that
				// fade can continue.
				if( transition.CurrentState == SceneTransition.State.Hold ) {
					var simpleFade = SceneTransition.Get<SimpleFade>();
					if( simpleFade != null )
						simpleFade.HoldPause = false;
				}
			};

			// フェードイン
			var pause = true;
			var slideFade = SlideFade.Create();
			// pause is captured by the callback; the loop below exits only after the fade reports
			// the In state.
			slideFade.onAfterTransition = ( transition ) => {
				if( transition.CurrentState == SceneTransition.State.In )
					pause = false;
			};
			while( pause == true )
				yield return null;
		}

		IEnumerator BuildCommonStageStartSequence( BattleMaster battleMaster, bool delayed = false )
		{
			// ランキング順にハンター移動開始
			var startTime = Time.time;
			var waitTime = 0f;
			for( int rank = 0; rank < battleMaster.HunterRankList.Length; ++rank )
			{
				var hunter = battleMaster.HunterRankList[rank];
				var root = hunter.View.transform;
				// MoveRound returns a duration, and the maximum is kept so the waits below cover
				// the slowest hunter. Delay is 0 for rank 0 and for every rank when delayed is
				// false; with delayed true and three hunters, ranks 1 and 2 get 1.
				waitTime = Mathf.Max( waitTime, hunter.MoveRound( battleMaster, root.position, root.parent.position, ((rank==0)||(delayed==false))?0f:1f ) );
			}

			// フェードイン終了を待つ
			var questTitle = SceneTransition.Get<QuestTitle>();
			if( questTitle != null )
			{
				// The quest title is released after the WaitRate fraction of the move time; with
				// waitTime 2 and WaitRate 0.5 that is 1 second after startTime.
				while( ( Time.time - startTime ) < ( waitTime * questTitle.WaitRate ) )
					yield return null;
				questTitle.HoldPause = false;
			}

			// 移動終了を待つ
			while( ( Time.time - startTime ) < waitTime )
				yield return null;

			// 戦闘準備
			foreach( var battler in battleMaster.BattlerList )
				battler.PrepareBattle( battleMaster );

			// トップの表示
			if( 0 < battleMaster.MonsterList.Length )
				RpgUIManager.ShowTopIn( true );

			// ステージ情報とメッセージを初期化
			RpgUIManager.stageInfo.StartLife = 0f;
			RpgUIManager.stageInfo.Stun = 0f;
			// Counters are cleared and options enabled before the gauge animation begins.
			RpgUIManager.IsEnableOptions = true;

			// 一瞬止める
			startTime = Time.time;
			// Half-second pause before the life gauge starts filling.
			while( ( Time.time - startTime ) < 0.5f )
				yield return null;

			// ステージ情報：体力
			startTime = Time.time;
			for (; ; )
			{
				// Ramps from 0 to 1 over 0.5 seconds, so 0.25 seconds in gives 0.5; once it passes
				// 1 the loop breaks and the line below sets exactly 1.
				var life = ( Time.time - startTime ) / 0.5f;
				if( life > 1f )
					break;
				RpgUIManager.stageInfo.StartLife = life;
				yield return null;
			}
			RpgUIManager.stageInfo.StartLife = 1f;

			// ボトムの表示
			if( 0 < battleMaster.MonsterList.Length )
				RpgUIManager.ShowBottomIn( true );

			// HUD表示後は一瞬止める
			startTime = Time.time;
			// One-second pause after the bottom HUD before the stage starts.
			while( ( Time.time - startTime ) < 1f )
				yield return null;
		}

	}
}

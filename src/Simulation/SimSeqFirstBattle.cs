/*
 * Runs the first battle of the tutorial. After a black fade, a first visit loads the simulation
 * and battle assets, fetches the tutorial battle parameters for quest 1, stores them with a
 * TutorialBattle caller marker, and loads BattleScene. When the scene is entered again with that
 * marker set, the sequence reports the tutorial as finished, stores the next tutorial id and
 * starts the root sequence. Failed requests are repeated with no limit on the number of retries.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqFirstBattle: SysSequenceBase
	{
		public SimSeqFirstBattle()
		{
			// This static flag affects every SimUIButton, not just this sequence.
			SimUIButton.IgnorePressIfNoEvent = true;
		}
	
		/// <summary>
		/// インスタンスを破棄する
		/// </summary>
		protected override void OnDestroy()
		{
		}
	
		protected override void cmdEntry()
		{
			switch (phase) {
				case 0:
					phase = 0;
					SimDebugMenu.Initialize();
					WaitSequence(new SysSeqFadeBlackImmediate());
					phase++;
					break;
					
				case 1:
					// The TutorialBattle marker is set just before BattleScene is loaded, so here
					// it means the battle has already been played.
					if (SimParamManager.callOtherScene.callFrom == SimCallFrom.TutorialBattle) {
						goto case(200);
					}
					WaitSequence(new SimSeqLoadingProgress(
						// Asset
						new string[]{"Battle"},
						// AssetBudle
						new string[]{"Simulation", "SimulationPreload", "BattlePreload"},
						// Asset(Att)
						SimAssetBudleUtil.FirstBattleAssetFiles,
						// AssetBudle(Att)
						SimAssetBudleUtil.FirstBattleSingleFiles,
						// 画像の表示タイプ
						SimLoadingType.Tips,
						// AssetBudle(Att) アンロード & Load 対象外
						SimAssetBudleUtil.FirstBattlePreloadSingleFiles
						));
					phase++;
					break;

				case 2:
					goto case 100;

				case 100:
					phase = 100;
					WaitSequence(new SimSeqHttpRequestTutorialBattleParameter { questId = 1 });
					phase++;
					break;

				case 101:
					if (SimHttpUtil.IsFail(lastRequest)) {
						goto case(100);
					}
					SimParamManager.battleParameter = new SimBattleParameter {
						battleData = ((SimJsonTutorialBattleParameter)lastRequest.result).battleParameter,
						questName = SysTextData.GetText("option_battle_tutorial"),
						strDifficulty = SysTextData.GetText("option_battle_tutorial_difficulty")
					};
					SimParamManager.callOtherScene = new SimCallOtherScene {
						callFrom = SimCallFrom.TutorialBattle,
						questId = 1
					};
					// Done is called in the same step because the scene change takes over from
					// this sequence.
					Application.LoadLevel("BattleScene");
					SimLoading.Show(true);
					Done();
					break;

				case 200:
					phase = 200;
					WaitSequence(new SimSeqHttpRequestEndTutorial { tutorialId = SimParamManager.jsonLoginData.nextTutorialId });
					phase++;
					break;

				case 201:
					if (SimHttpUtil.IsFail(lastRequest)) {
						goto case(200);
					}
					SimParamManager.jsonLoginData.nextTutorialId = ((SimJsonEndTutorial)lastRequest.result).nextTutorialId;
					WaitSequence(new SimSeqRoot());
					Done();
					break;

				default:
				break;
			}
		}
	}
}

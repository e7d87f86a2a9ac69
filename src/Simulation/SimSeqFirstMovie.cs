/*
 * Plays the opening step of the tutorial by fading to black and then running the loading sequence
 * with the Movie display type. It preloads the simulation and battle bundles along with the first
 * battle's attached files, and ends once that loading sequence has finished.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqFirstMovie: SysSequenceBase
	{

		public SimSeqFirstMovie()
		{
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
					WaitSequence(new SysSeqFadeBlackImmediate());
					phase++;
					break;

				case 1:
					WaitSequence(new SimSeqLoadingProgress(
						// Asset
						new string[]{},
						// AssetBudle
						new string[]{"Simulation", "Battle", "SimulationPreload", "BattlePreload"},
						// Asset(Att)
						SimAssetBudleUtil.FirstBattleAssetFiles,
						// AssetBudle(Att)
						SimAssetBudleUtil.FirstBattleSingleFiles,
						// 画像の表示タイプ
						SimLoadingType.Movie,
						// AssetBudle(Att) アンロード & Load 対象外
						SimAssetBudleUtil.FirstBattlePreloadSingleFiles
						));
					phase++;
					break;

				case 2:
					Done();
					break;

				default:
					break;
			}
		}
	}
}

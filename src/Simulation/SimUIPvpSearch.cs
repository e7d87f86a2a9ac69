/*
 * Fills the opponent list of the PvP matching screen, one slot per opponent. Each slot shows the
 * rank, the name, a monster icon for the formation entry at position 2, per-wave formation counts
 * and a rate; the gold cost of a new search is shown as well. Setup can run again after a
 * re-search and reuses the pooled icons held in commonIcon_. releaseData_ returns all of those
 * icons to the pool.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// 「PVPチーム編成」画面内の「PVP相手のチーム編成一覧」
	public class SimUIPvpSearch : MonoBehaviour
	{
		[SerializeField] private GameObject[] _goBattleHunter;		// 各PVP相手のハンタールート
		[SerializeField] private ButtleHunter[] _batteHunter;		// 各PVP相手
		[SerializeField] private SimUIButton _buttonReSearch;		// 再検索ボタン
		[SerializeField] private UILabel _labelGold;				// 再検索するためのゴールド

		[System.Serializable]
		public class ButtleHunter //PVP相手一人分
		{
			public SimUIHunterRank _hunterRank;			// ハンターランク
			public UILabel _labelName;					// 名前
			public SimUIGuildMonsterTag _monsterTag;	// モンスタータグ
			public Transform _trsMonster;				// モンスター親
			public SimUIButton _buttonFormation;		// 編成ボタン
			public UILabel[] _labelFormation;			// 編成データ：数/波
			public UILabel _labelRate;					// 補正
			public SimUIButton _buttonBattle;			// 戦闘ボタン
		}

		/// <summary>
		/// Holds one pooled icon per slot, created when first needed. Slot indices must stay below
		/// three, so icons fit at most three opponents.
		/// </summary>
		private SimUICommonIcon[] commonIcon_=new SimUICommonIcon[3];

		public ButtleHunter[] batteHunter { get { return _batteHunter; } }

		public SimUIButton buttonReSearch { get { return _buttonReSearch; } }

		// ハンタールート設定
		public void Setup(SimJsonPvPBattleHunter hunter)
		{
			// 対戦相手最大３人
			for ( int i = 0; i < _goBattleHunter.Length; ++i ) {
				// Slots beyond the data are hidden. For example, with two opponents and three
				// slots, slot 2 is hidden.
				if ( i >= hunter.battleHunterData.Length ) {
					_goBattleHunter[i].SetActive(false);
					continue;
				}
				// 対戦相手一人を設定
				_goBattleHunter[i].SetActive(true);

				// ハンターランク
				SimJsonHunterRankBaseData hunterRank = SimBaseDataUtil.GetHunterRankBaseData(hunter.battleHunterData[i].rank);
				_batteHunter[i]._hunterRank.Setup(hunterRank.hunterRankId);

				//　ハンター名
				_batteHunter[i]._labelName.text = hunter.battleHunterData[i].name;

				// モンスタータグ
				_batteHunter[i]._monsterTag.Setup( SimGuildMonsterPosition.General );

				// モンスタープレイヤー
				SimJsonPvPFormationData formationData = hunter.battleHunterData[i].formation.Find(p=>p.position == 2);
				// A monsterId of 0 means no monster, so any icon from a previous search is released.
				if ( formationData.monsterId != 0 ) {
					// The icon is created only on first use and kept for later setups, so a
					// re-search reuses it.
					if ( commonIcon_[i] == null ) {
						commonIcon_[i] = SimObjectPool.CreateCommonIcon( _batteHunter[i]._trsMonster );
						commonIcon_[i].depth = 20;
					}
					
					commonIcon_[i].Setup( formationData.breed.id,formationData.breed.level,false,-1,0);
				}
				else if ( commonIcon_[i] != null ) {
					SimObjectPool.ReleaseCommonIcon( commonIcon_[i] );
					commonIcon_[i] = null;
				}
				
				// モンスターの編成を出す
				for(int n = 0;n<_batteHunter[i]._labelFormation.Length;n++)
				{
					// Each label shows a count and a wave, so 3 and 2 give 3/2. The opponent's
					// monster array must have at least as many entries as there are labels.
					_batteHunter[i]._labelFormation[n].text = hunter.battleHunterData[i].monster[n].num.ToString() + "/" + hunter.battleHunterData[i].monster[n].wave.ToString();
				}

				// 補正
				_batteHunter[i]._labelRate.text = "x" + hunter.battleHunterData[i].rate;

			}
			// This is the cost the matching window quotes and deducts on the next re-search.
			_labelGold.text = hunter.searchGold.ToString();
		}
		
		// データを解放
		public void releaseData_()
		{
			// Every icon goes back to the pool and its slot is cleared, so a later Setup creates
			// fresh icons.
			for(int n=0;n<commonIcon_.Length;n++)
			{
				if ( commonIcon_[n] != null ) {
					SimObjectPool.ReleaseCommonIcon( commonIcon_[n] );
					commonIcon_[n] = null;
				}
			}
		}


	}

}

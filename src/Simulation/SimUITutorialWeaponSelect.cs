/*
 * Drives the tutorial weapon picker. Setup creates one hunter model cell per tutorial deck under
 * _trsPlayer. ModelSetup gives each cell its index as hunterId and loads the first hunter of the
 * matching deck into it. Scroll moves the centered cell left or right with wraparound. Each frame,
 * Update reads the cell centered by _centerOnChild, refreshes the weapon icon, name, feature and
 * special attack text, and records that cell's hunterId as the current choice. Cells and deckData_
 * share indices, so their order must match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// シミュレーション用UI：チュートリアル武器選択.
	/// </summary>
	public class SimUITutorialWeaponSelect : MonoBehaviour {
		/// <summary>
		/// Player.
		/// </summary>
		[Serializable]
		class DeckPlayer {
			public UILabel _labelTotalPower = null;
			public UILabel _labelHp = null;
			public UILabel _labelPower = null;

			/// <summary>
			/// セットアップ.
			/// </summary>
			public void Setup( SimJsonPlayerData player ){
				Setup( player.hunter );
			}

			/// <summary>
			/// セットアップ.
			/// </summary>
			public void Setup( SimJsonHunterData hunter ){
				_labelTotalPower.text = hunter.totalPower.ToString();

				_labelHp.text = hunter.hp.ToString();

				_labelPower.text = hunter.power.ToString();
			}
		}

		[SerializeField]
		UISprite _spriteIcon = null;

		[SerializeField]
		UILabel _labelFeatures = null;

		[SerializeField]
		UILabel _labelSpAttack = null;

		[SerializeField]
		UILabel _labelWeaponName = null;

		[SerializeField]
		Transform _trsPlayer = null;

		[SerializeField]
		UICenterOnChild _centerOnChild = null;

		[SerializeField]
		SimUIButton _buttonLeft = null;
		public SimUIButton buttonLeft{ get{ return _buttonLeft; } }
		[SerializeField]
		SimUIButton _buttonRight = null;
		public SimUIButton buttonRight{ get{ return _buttonRight; } }
		[SerializeField]
		SimUIButton _buttonOK = null;

		[SerializeField]
		UIScrollView _scrollView = null;
		public UIScrollView scrollView{ get{ return _scrollView; } } 

		SimJsonTutorialDeckData[] deckData_ = null;

		bool setup_ = false;
		int hunterId_ = 0;

		/// <summary>
		/// デッキ番号.
		/// </summary>
		public int hunterId{ get{ return hunterId_; } }

		bool setupModel_ = false;
		List<SimUIDetailHunterModel> cellHunters_ = new List<SimUIDetailHunterModel>();

		/// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup( GameObject prefabCell, SimJsonTutorialDeckData[] deckData ){
			// One cell is appended per deck entry, so calling Setup again adds cells after the
			// existing ones.
			for( int i = 0; i < deckData.Length; i++ ){
				var cellDecks = prefabCell.InstantiateAsChild( _trsPlayer ).GetComponent<SimUIDetailHunterModel>();
				cellHunters_.Add( cellDecks );
			}
			deckData_ = deckData;

			setup_ = true;
		}

		/// <summary>
		/// セットアップ.
		/// </summary>
		public void ModelSetup(){
			// The selection restarts at 0 on every call, and cell ids are set only on the first
			// call, so reloading the models keeps the ids unchanged.
			int i = 0;
			hunterId_ = i;
			foreach( var cellHunter in cellHunters_ ){
				if( !setupModel_ ){
					cellHunter.hunterId = i;
				}
				var hunterModel = cellHunter.GetHunterModel( SimDetailHunterPosition.Hunter );
				hunterModel.layerName = SimHunterUtil.GetCullingLayerName( 0 );
				hunterModel.Setup( deckData_[i].deckData.hunterData[ 0 ], (string)null, false, (Camera)null, SimUIHunterModel.RelicsEffectType.Normal, false );
				i++;
			}

			StatusUpdate();

			setupModel_ = true;
		}

		/// <summary>
		/// スクロール.
		/// </summary>
		public void Scroll( int numScroll ){
			if (!setup_) {
				return;
			}

			// If nothing is centered, the search leaves index at 0; if the centered cell is not in
			// the list, it leaves index at Count. Both give the same result after the modulo
			// below.
			int index = 0;
			GameObject obj = _centerOnChild.centeredObject;
			if( obj != null ){
				var cell = obj.GetComponent<SimUIDetailHunterModel>();	
				if( cell != null ){
					for( index = 0; index < cellHunters_.Count; index++ ){
						if (cellHunters_ [index] == cell) {
							break;	
						}
					}
				}
			}
			// C# % keeps the sign of the left operand, so these loops bring the index into
			// 0..Count-1; with 3 cells at index 0, a scroll of -1 gives -1 and then 2.
			index = (index + numScroll) % cellHunters_.Count;
			while( index < 0 ){
				index += cellHunters_.Count;
			}
			while (index >= cellHunters_.Count) {
				index -= cellHunters_.Count;
			}
			_centerOnChild.CenterOn( cellHunters_[ index ].transform );
		}

		/// <summary>
		/// 解放.
		/// </summary>
		public void releaseData_(){
			deckData_ = null;
		}

		public void Update(){
			if (!setup_) {
				return;
			}

			GameObject obj = _centerOnChild.centeredObject;
			if( obj == null ){
				return;	
			}
			var cell = obj.GetComponent<SimUIDetailHunterModel>();	
			if( cell == null ){
				return;	
			}
			StatusUpdate();
			hunterId_ = cell.hunterId;
		}

		void StatusUpdate(){
			// Every value shown comes from deckData_ at hunterId_, and the weapon of that deck's
			// first hunter picks the icon and the name, so Setup must have run and deckData_ must
			// not have been released.
			var type = SimBaseDataUtil.GetBaseData( deckData_[hunterId_].deckData.hunterData[0].weapon ).type;
			_spriteIcon.spriteName = SimIconUtil.GetEquipIconName( type );
			_labelFeatures.text = deckData_[hunterId_].feature;
			_labelSpAttack.text = deckData_[hunterId_].spAttck;
			_labelWeaponName.text = SimIconUtil.GetEquipName( type );
		}
	}
}

/*
 * Fills a set of potential slots, each with an icon, a button, two name labels and the data it
 * shows, for one gear or for a hunter's four gears. The list overloads hide every slot's button
 * and then fill slots in order through Setup(data, index). That method shows the button, numbers
 * it and stores the data, and slots never reached stay hidden.
 */
namespace Simulation {
	using UnityEngine;

	public class SimUIPotentialPlate : MonoBehaviour
	{
		/// <summary>
		/// Holds one slot's widgets plus the potential data last shown in it, so code reading
		/// potentialInfos can get the data behind a slot.
		/// </summary>
		[System.Serializable]
		public class PotentialInfo {
			public SimUITextureLoader _texLoader;
			public SimUIButton 		  _button;
			public UILabel     		  _label;
			public UILabel			  _labelS;
			public SimJsonGearPotentialBaseData	_potentialBase;
			
		}
		
		[SerializeField]
		private PotentialInfo[] _potentialInfos;

		public PotentialInfo[] potentialInfos{ get{ return _potentialInfos; } }
		
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonGearBaseData baseData )
		{
			foreach( PotentialInfo info in _potentialInfos ) {
				info._button.gameObject.SetActive(false);
			}
			
			for( int i = 0; i < baseData.gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(baseData)[i], i );
			}
		}
		
		public void Setup( SimJsonHunterData hunterData ) 
		{
			// Slots continue across helmet, armor, gauntlet and weapon, so each gear's potentials
			// start right after the previous gear's.
			int index =0;
			
			foreach( PotentialInfo info in _potentialInfos ) {
				info._button.gameObject.SetActive(false);
			}
			
			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.helmet).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.helmet))[i], index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.armor).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.armor))[i], index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.gauntlet).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.gauntlet))[i], index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.weapon).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.weapon))[i], index );
				index ++;
			}

		}
		
		public void Setup( SimJsonGearPotentialBaseData baseData, int index ){
			
			// Potentials beyond the number of slots are dropped.
			if( index >= _potentialInfos.Length ){ return; }
			
			_potentialInfos[index]._button.gameObject.SetActive(true);
			
			// buttonNo is set to the slot index, which matches the slot's position in
			// potentialInfos.
			_potentialInfos[index]._button.buttonNo = index;
			
			_potentialInfos[index]._texLoader.filename = "Assets/DLC/2DTextures/Potential_Icon/potential_icon_" + string.Format("{0:D8}", baseData.iconId) +  ".png";
			_potentialInfos[index]._label.text = baseData.name;
			_potentialInfos[index]._labelS.text = baseData.name;
			
			_potentialInfos[index]._potentialBase = baseData;
		}
	}
}

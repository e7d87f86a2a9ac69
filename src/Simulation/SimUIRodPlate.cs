/*
 * Shows the rod effects of one gear in button slots. Setup hides all slots, finds the gear's rod
 * info entry by id and fills slots in list order, leaving hidden any entry whose awakeNum exceeds
 * awakeCount.
 */
namespace Simulation {
	using UnityEngine;
	using System;
	using DRAROTEC;

	public class SimUIRodPlate : MonoBehaviour
	{
		[System.Serializable]
		public class RodInfo {
			public	UISprite			_sprite;
			public	SimUIButton 		_button;
			public  UILabel     		_label;
			public SimJsonRodInfoData	_infoData;
			
		}
		
		[SerializeField]
		private RodInfo[] _rodInfos;

		public RodInfo[] rodInfos{ get{ return _rodInfos; } }
		
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonGearBaseData baseData, int awakeCount )
		{
			foreach( RodInfo info in _rodInfos ) {
				info._button.gameObject.SetActive(false);
			}
			
			// Find returns the first entry whose gearId equals the gear id, or null, in which case
			// every slot stays hidden.
			SimJsonRodInfo rodInfo = SimParamManager.jsonGameBaseData.rodInfo.Find( p => p.gearId == baseData.id );
			
			if( rodInfo == null ) {
				return;
			}
			
			// i advances even for skipped entries; for example, awakeCount 1 with awakeNum values
			// 0, 2 and 1 shows slots 0 and 2 and leaves slot 1 hidden.
			int i = 0;
			foreach(SimJsonRodInfoData data in rodInfo.info ) {
				Setup( data, i, awakeCount );
				i ++;
			}
		}
		
		public void Setup( SimJsonRodInfoData rodData, int index, int awakeCount ){
			
			if( index >= _rodInfos.Length ){ return; }
			
			if( rodData.awakeNum > awakeCount ) {
				return;
			}
			
			_rodInfos[index]._button.gameObject.SetActive(true);
			
			_rodInfos[index]._button.buttonNo = index;
			
			// The icon id is padded to two digits, so 5 gives spr_skill_icon_05.
			_rodInfos[index]._sprite.spriteName = "spr_skill_icon_" + string.Format("{0:D2}", rodData.iconId) ;
			_rodInfos[index]._label.text = rodData.effectName;
			
			_rodInfos[index]._infoData = rodData;
		}
	}
}

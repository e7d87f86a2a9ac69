/*
 * Shows a row of potential icons, either for one gear or for all four of a hunter's gears. Both
 * list overloads hide every icon slot and fill slots in order through Setup(int, int), which sets
 * a texture file path per slot. They then hide the whole button when slot 0 stayed hidden.
 */
namespace Simulation {
	using UnityEngine;

	public class SimUIPotentialButton : MonoBehaviour
	{
		
		[SerializeField]
		private SimUIButton _button;

		public SimUIButton button{ get{ return _button; } }
		
		[SerializeField]
		private SimUITextureLoader[] _texLoader;
		
		[SerializeField]
		private GameObject[] _goTex;
		
		public SimUITextureLoader[] texLoader{ get{ return _texLoader; } }
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonGearBaseData baseData )
		{
			foreach( GameObject go in _goTex ) {
				go.SetActive(false);
			}
			
			// Assumes the potential base data list for the gear has at least as many entries as
			// gvgPotentialIds.
			for( int i = 0; i < baseData.gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(baseData)[i].iconId, i );
			}
			
			gameObject.SetActive(true);
			
			if(!_goTex[0].activeSelf) {
				gameObject.SetActive(false);
			}
		}
		
		public void Setup( SimJsonHunterData hunterData ) 
		{
			// The index runs across all four gears, so their potentials fill consecutive slots;
			// for example, one helmet potential and two armor ones use slots 0, 1 and 2.
			int index = 0;
			
			foreach( GameObject go in _goTex ) {
				go.SetActive(false);
			}
			
			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.helmet).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.helmet))[i].iconId, index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.armor).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.armor))[i].iconId, index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.gauntlet).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.gauntlet))[i].iconId, index );
				index ++;
			}

			for( int i = 0; i < SimBaseDataUtil.GetBaseData(hunterData.weapon).gvgPotentialIds.Length; i ++ ) {
				Setup( SimBaseDataUtil.GetGearGvGPotentialBaseData(SimBaseDataUtil.GetBaseData(hunterData.weapon))[i].iconId, index );
				index ++;
			}
			
			gameObject.SetActive(true);
			
			if(!_goTex[0].activeSelf) {
				gameObject.SetActive(false);
			}
			
		}
		

		public void Setup( int textureId, int index )
		{
			// Indexes past the last icon slot are dropped; _texLoader is read at the same index,
			// so it needs as many entries as _goTex.
			if( index >= _goTex.Length ){ return; }
			
			//表示する
			_goTex[index].SetActive(true);
			
			// The id is zero-padded to eight digits, so 42 gives potential_icon_00000042.png.
			_texLoader[index].filename = "Assets/DLC/2DTextures/Potential_Icon/potential_icon_" + string.Format("{0:D8}", textureId) +  ".png";
		}
	}
}

/*
 * Shows the gear of every hunter in the user's current deck as icons placed at set positions in
 * the tower lock panel.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITowerLock : MonoBehaviour
	{
		[SerializeField]
		private Animation _animation = null;

		[SerializeField]
		private GearPosition[] _gearPositions = null;

		[Serializable]
		public class GearPosition
		{
			public Transform head;
			public Transform body;
			public Transform arm;
			public Transform weapon;
		}


		public Animation animation
		{
			get{ return _animation; }
		}

		public void Setup()
		{
			// Does nothing when no deck matches the user's current deck number.
			SimJsonDeckData jsonData = SimParamManager.jsonDeckDatas.Find( p => p.deckId == SimParamManager.jsonHome.userParam.deckNo );
			if( jsonData == null )
			{
				return;
			}

			GameObject prefab = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" );
			// Only as many hunters as there are positions get icons; with 3 positions and 4
			// hunters, the fourth is skipped.
			int num = Math.Min( _gearPositions.Length, jsonData.hunterData.Length );
			for( int i = 0; i < num; i++ )
			{
				createGearIcon_( prefab, _gearPositions[i].head, jsonData.hunterData[i].helmet );
				createGearIcon_( prefab, _gearPositions[i].body, jsonData.hunterData[i].armor );
				createGearIcon_( prefab, _gearPositions[i].arm, jsonData.hunterData[i].gauntlet );
				createGearIcon_( prefab, _gearPositions[i].weapon, jsonData.hunterData[i].weapon );
			}

			// Moves the whole hierarchy to layer 30, including the icons just created, so it has
			// to run after them.
			gameObject.SetLayerRecursively( 30, true );
		}

		void createGearIcon_( GameObject prefab, Transform parent, SimJsonGearData gearData )
		{
			// Slots whose gear has a base id of 0 get no icon.
			if( SimItemUtil.GetItemBaseId( gearData.id ) == 0 )
			{
				return;
			}

			SimUIGearIcon gearIcon = prefab.InstantiateAsChild( parent ).GetComponent<SimUIGearIcon>();
			gearIcon.Setup( gearData, false, false );
			gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
		}
	}
}

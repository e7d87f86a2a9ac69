/*
 * Instantiates the background prefab under the placement's background transform on the first call
 * and keeps it; later calls do nothing while that object exists.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	public class RpgBackgroundManager : SysSingletonBase<RpgBackgroundManager>
	{
		[SerializeField]
		private GameObject _goBackground;


		public void testBackgroundCreate_()
		{
			if( _goBackground == null ) {
				Transform trsParent = RpgModelPlacement.GetTrsBackground();
				_goBackground = RpgResourceManager.GetPrefab(RpgResourceType.Background).InstantiateAsChild( trsParent );
			}
		}
	}
}

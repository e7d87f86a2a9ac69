/*
 * Persistent singleton that, on each frame the G key goes down, forces a garbage collection and
 * then unloads unreferenced assets.
 */
using UnityEngine;

namespace DRAROTEC
{
	public class SysSingletonManager : SysSingletonBase<SysSingletonManager>
	{
		void Update()
		{
			if ( Input.GetKeyDown( KeyCode.G ) )
			{
				System.GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}
	}
}

/*
 * Forwards each UpdateLoading call to the texture loader given at construction, so a caller can
 * drive loading from its own update loop without holding the loader itself.
 */
using UnityEngine;

namespace Simulation {
//-----------------------------------------------------------------------------
// SimUITextureLoader の更新処理用ヘルパー
//-----------------------------------------------------------------------------
public class SimTextureLoaderUpdator {
	//-------------------------------------------------------------------------
	private SimUITextureLoader textureLoader_;

	//-------------------------------------------------------------------------
	public SimTextureLoaderUpdator(SimUITextureLoader textureLoader)
	{
		textureLoader_ = textureLoader;
	}

	//-------------------------------------------------------------------------
	public void UpdateLoading()
	{
		// A null loader makes the call do nothing.
		if(textureLoader_ != null) {
			textureLoader_.UpdateLoading();
		}
	}
}
}

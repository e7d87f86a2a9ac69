/*
 * Points a texture loader at a tutorial image picked by number, and reports whether that load is
 * still in progress.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// シミュレーション用UIチュートリアルダイアログ.
	/// </summary>
	public class SimUITutorialDialog : MonoBehaviour {
		[SerializeField]
		UITexture _texture = null;

		[SerializeField]
		SimUITextureLoader _texLoader = null;

		#region public method
		/// <summary>
		/// Setup.
		/// </summary>
		public void Setup( int scenarioId, int fileId ){
			// For scenarioId 3 and fileId 1 the name is tutorial_203001.png: D2 pads the scenario
			// to two digits, while fileId is written unpadded.
			_texLoader.filename = string.Format("Assets/DLC/2DTextures/Tutorial/tutorial_2{0:D2}00{1}.png", scenarioId, fileId );
		}

		/// <summary>
		/// Setup.
		/// </summary>
		public void Setup( int pictureId ){
			// D6 pads to six digits, so pictureId 42 gives tutorial_000042.png.
			_texLoader.filename = string.Format("Assets/DLC/2DTextures/Tutorial/tutorial_{0:D6}.png", pictureId );
		}

		/// <summary>
		/// ビジーかどうか.
		/// </summary>
		public bool isBusy{ get{ return _texLoader.isBusy; } }
		#endregion
	}
}

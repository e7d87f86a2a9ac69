/*
 * Base for the cut-in views: it plays the Animation on the same object from its start and can add
 * a skip button. The button is a separate object on the main UI panel's top-left anchor, not a
 * child of the cut-in, so OnDestroy removes it along with the view.
 */
using UnityEngine;
using System;

using Rpg.Battle.Data;
using DRAROTEC;

using Simulation;

#pragma warning disable 0114

namespace Rpg.Battle.CutScene {

	[RequireComponent(typeof(UnityEngine.Animation))]
	public class CutinView : MonoBehaviour {
		
		protected UnityEngine.Animation anim;
		protected SimUIButton skipButton;
		protected UILabel dispSkipButton;

		public string SkipButton {
			set { if ( this.dispSkipButton != null ) this.dispSkipButton.text = value; }
		}

		/// <summary>
		/// False before Awake has cached the component.
		/// </summary>
		public bool IsPlaying { get { return anim != null && anim.isPlaying; } }

		void Awake() {
			this.anim = GetComponent<UnityEngine.Animation>();
		}

		void OnDestroy() {
			if ( this.skipButton != null ) {
				UnityEngine.Object.Destroy( this.skipButton.gameObject );
				this.skipButton = null;
			}
		}

		public void Play() {
			// Rewinding before Play makes a replay start from the first frame.
			this.anim.Rewind();
			this.anim.Play();
		}

		public void CreateSkipButton( Action onSkip ) {
			string path = BattleResources.CommonModelPath("SkipButton");
			GameObject prefab = BattleResources.GetPrefab(path);
			if ( prefab != null ) {
				GameObject obj = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.TopLeft, prefab );
				this.skipButton = obj.GetComponent<SimUIButton>();
				if ( this.skipButton != null ) {
					// The button number is ignored, and a null onSkip is allowed.
					this.skipButton.onClick += ( buttonNo ) => {
						if ( onSkip != null ) onSkip();
					};
				}
				// The label is looked up even when the button component is missing, so SkipButton
				// can still set its text.
				this.dispSkipButton = obj.GetComponentInChildren<UILabel>();
			}
		}
	}
}

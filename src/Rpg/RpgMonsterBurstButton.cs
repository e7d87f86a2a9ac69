/*
 * A monster-burst button that adds a generic effect layer to RpgIfButton. The effect is shown only
 * while the button is displayed and not dark, and a configured sound plays when it appears.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	public class RpgMonsterBurstButton : RpgIfButton
	{
		[Serializable]
		public class Layer
		{
			public UnityEngine.GameObject root;
			public UnityEngine.Animation anim;
			public UISprite sealedIcon;	//!< 封印アイコン
		}

		/// <summary>
		/// 汎用エフェクト
		/// </summary>
		[SerializeField]
		Layer effect;
		[SerializeField]
		string seEffect;

		void Awake()
		{
			// The flash clip is started on Awake, while whether the root is shown is then decided
			// by updateDisplaySelf.
			effect.anim.Play("2d_button_skill_ef_flash");
		}

		/// <summary>
		/// 自身の表示の制御
		/// </summary>
		/// <param name="isDark">Is dark.</param>
		protected override void updateDisplaySelf(bool isDark)
		{
			//!< 今使えない場合はエフェクトをOffにする
			bool isActive = ( this.isDisplay && isDark == false )?true:false;
			// The earlier active state gives the edge, so the sound plays only when the effect
			// goes from hidden to shown.
			bool old = effect.root.activeSelf;
			//!< 今まで表示されていないかつ、今表示される。かつ、SEが指定されている
			if (old == false && isActive == true && string.IsNullOrEmpty(seEffect) == false) {
				SysAudioPlayer.PlaySE(seEffect);
			}

			effect.root.SetActive(isActive);
		}
	}
}

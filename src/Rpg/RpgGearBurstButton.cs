/*
 * A gear-burst button that adds to RpgIfButton a generic effect layer and two overlay layers,
 * invoke and join, each carrying a sealed icon. NowCombineType chooses which overlay is active and
 * animating, or shows only one sealed icon. updateDisplaySelf, called at the end of every base
 * display refresh, keeps the generic effect on only while the button is displayed and not dark,
 * and plays a sound when the effect appears.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	public class RpgGearBurstButton : RpgIfButton
	{
		public enum CombineType
		{
			/// <summary>
			/// 何もない
			/// </summary>
			None,

			/// <summary>
			/// 招来
			/// </summary>
			Invoke,

			/// <summary>
			/// 融合
			/// </summary>
			Join,

			/// <summary>
			/// 招来封印
			/// </summary>
			InvokeSealed,
			/// <summary>
			/// 融合封印
			/// </summary>
			JoinSealed,
		}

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
		/// <summary>
		/// 招来(他プレイヤーの武具)
		/// </summary>
		[SerializeField]
		Layer invokeCombine;
		/// <summary>
		/// 合成(他プレイヤーの現在装備中の武具)
		/// </summary>
		[SerializeField]
		Layer joinCombine;
		/// <summary>
		/// エフェクト表示時に再生するSE名
		/// </summary>
		[SerializeField]
		string seEffect;

		/// <summary>
		/// 武具の組み合わせタイプ
		/// </summary>
		CombineType nowCombineType;
		/// <summary>
		/// 現在呼ぶ可能な(他プレイヤーの)武具何なのかを設定する
		/// </summary>
		public CombineType NowCombineType
		{
			get
			{
				return nowCombineType;
			}
			set
			{
				// Assigning the current value does nothing, so a running overlay animation is not
				// restarted. Each case sets every root and sealed icon explicitly, so the result
				// does not depend on the previous type.
				if( nowCombineType != value )
				{
					switch( value )
					{
					case CombineType.None:
						invokeCombine.root.SetActive(false);
						invokeCombine.anim.Stop();

						invokeCombine.sealedIcon.enabled = false;

						joinCombine.root.SetActive(false);
						joinCombine.anim.Stop();

						joinCombine.sealedIcon.enabled = false;

						break;

					case CombineType.Invoke:
						joinCombine.root.SetActive(false);

						invokeCombine.root.SetActive(true);
						// Rewinding before Play restarts the overlay animation from its first
						// frame on each switch.
						invokeCombine.anim.Rewind();
						invokeCombine.anim.Play();

						invokeCombine.sealedIcon.enabled = false;
						joinCombine.sealedIcon.enabled = false;
						break;

					case CombineType.Join:
						invokeCombine.root.SetActive(false);

						joinCombine.root.SetActive(true);
						joinCombine.anim.Rewind();
						joinCombine.anim.Play();

						invokeCombine.sealedIcon.enabled = false;
						joinCombine.sealedIcon.enabled = false;
						break;
					// The sealed states hide and stop both overlays and show only the matching
					// sealed icon.
					case CombineType.InvokeSealed:
						invokeCombine.root.SetActive(false);
						invokeCombine.anim.Stop();

						invokeCombine.sealedIcon.enabled = true;

						joinCombine.root.SetActive(false);
						joinCombine.anim.Stop();

						joinCombine.sealedIcon.enabled = false;

						break;
					case CombineType.JoinSealed:
						invokeCombine.root.SetActive(false);
						invokeCombine.anim.Stop();

						invokeCombine.sealedIcon.enabled = false;

						joinCombine.root.SetActive(false);
						joinCombine.anim.Stop();

						joinCombine.sealedIcon.enabled = true;

						break;
					}
					// The field starts as None, the enum default, and Awake hides the overlays and
					// icons so the visuals agree with it.
					nowCombineType = value;
				}
			}
		}

		void Awake()
		{
			invokeCombine.root.SetActive( false );
			invokeCombine.sealedIcon.enabled = false;
			joinCombine.root.SetActive( false );
			joinCombine.sealedIcon.enabled = false;

			// The flash clip is started here, but whether the effect root is shown is decided
			// later by updateDisplaySelf.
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
			// The earlier active state gives the edge, so the sound plays only on a
			// hidden-to-shown change and not on every refresh.
			bool old = effect.root.activeSelf;
			//!< 今まで表示されていないかつ、今表示される。かつ、SEが指定されている
			if (old == false && isActive == true && string.IsNullOrEmpty(seEffect) == false) {
				SysAudioPlayer.PlaySE(seEffect);
			}

			effect.root.SetActive(isActive);
		}
	}
}

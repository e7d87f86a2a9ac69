/*
 * Holds a background panel with a texture loader and two Animation components. Play looks a motion
 * name up in the root animation first and then in the tween animation. It starts the first match
 * and keeps it so isPlaying can report it.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 背景用ＵＩ
	/// </summary>
	public class SimUITalkPlane : MonoBehaviour 
	{
        [SerializeField]
        private Animation       _animeRoot;         // ルートアニメ
        [SerializeField]
        private Animation       _animeTween;        // Ｔｗｅｅｎアニメ
        [SerializeField]
        private SimUITextureLoader _texLoader;      // テクスチャーローダー
        
        /// <summary>
        /// Keeps the last started animation. An unknown motion leaves it unchanged, so isPlaying
        /// keeps reporting that earlier one.
        /// </summary>
        private ActiveAnimation animation_;         // アニメ

        /// <summary>
        /// 親トランスフォーム
        /// </summary>
        public Transform trsRoot {
            get { return _animeRoot.transform; }
        }

        /// <summary>
        ///  テクスチャローダ
        /// </summary>
        public SimUITextureLoader texLoader
        {
            get { return _texLoader; }
        }

        /// <summary>
        /// テクスチャー
        /// </summary>
        public UITexture texture {
            get { return _texLoader.texture; }
        }
		
        /// <summary>
        /// モーション再生
        /// </summary>
        public void Play(string motion)
		{
			// A null or empty motion does nothing and keeps the current animation state.
			if(motion.IsNullOrEmpty())
			{
				return;
			}

			// ルートアニメのチェック
            foreach( AnimationState state in _animeRoot){
				if(state.name == motion)
				{
					animation_ = ActiveAnimation.Play(_animeRoot, motion, AnimationOrTween.Direction.Forward);
					return;
				}
			}

			// Ｔｗｅｅｎアニメのチェック
            foreach (AnimationState state in _animeTween){
				if(state.name == motion)
				{
					animation_ = ActiveAnimation.Play(_animeTween, motion, AnimationOrTween.Direction.Forward);
					return;
				}
			}
		}
		
        /// <summary>
        /// 再生中かどうか
        /// </summary>
        public bool isPlaying
		{
			get { return (animation_ != null) ? animation_.isPlaying : false; }
		}

        // 初期化
        void Start()
		{
			// Set at start so no default texture is used while a texture is still loading.
			_texLoader.useDefaultWhenLoading = false;
		}
	}
}

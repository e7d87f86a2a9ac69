/*
 * Shows a conversation standing figure made from a prefab under a root object. Setup replaces any
 * previous figure, puts it on the "Dialog" layer and sets outline widths on its materials.
 * ChangeMotion plays the first motion directly and cross-fades later ones. Hiding the figure
 * clears the current motion, so the next motion after showing it again starts without a
 * cross-fade.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 会話用の立ち絵
    /// </summary>
    public class SimUITalkPuppet : MonoBehaviour
    {
        [SerializeField]
        private GameObject _root;
        [SerializeField]
        private float _crossfadeTime = 0.3f;
        [SerializeField]
        private float _outlineWidth = 0.0002f;
        /// <summary>
        /// Can be set before Setup; it is applied when a figure exists, in Setup or Start.
        /// </summary>
        private bool isDisplay_ = false;        // 立ち絵を表示するかどうか
        private string motion_;                 // 立ち絵のモーション
        private Animation animation_;           // 立ち絵のアニメーション

        private GameObject goPuppet_;           // 立ち絵のGameObject

        /// <summary>
        /// 立ち絵を表示するかどうか
        /// </summary>
        public bool isDisplay
        {
            set
            {
                isDisplay_ = value;
                updateDisplay_();
            }
            get { return isDisplay_; }
        }

        /// <summary>
        ///  動作の設定
        /// </summary>
        public void ChangeMotion(string motion)
        {
            // Repeating the current motion is ignored, so it doesn't restart.
            if (motion_ == motion)
            {
                return;
            }
            if (motion_.IsNullOrEmpty())
            {
                ActiveAnimation.Play(animation_, motion, AnimationOrTween.Direction.Forward);
            }
            else
            {
                // Blends from the previous motion over _crossfadeTime, 0.3 s by default.
                ActiveAnimation.CrossFade(animation_, motion, _crossfadeTime, AnimationOrTween.Direction.Forward);
            }
            motion_ = motion;
        }

        /// <summary>
        /// 立ち絵用プレハブの設定
        /// </summary>
        public void Setup(GameObject prefab)
        {
            if (goPuppet_ != null)
            {
                // The old figure is destroyed before the new one takes its place, so only one
                // figure sits under the root.
                UnityEngine.Object.Destroy(goPuppet_);
            }
            goPuppet_ = prefab.InstantiateAsChild(_root.transform);
            goPuppet_.SetLayerRecursively(LayerMask.NameToLayer("Dialog"), false);

            // 立ち絵のアニメを取得
            animation_ = goPuppet_.GetComponent<Animation>();

			// アウトラインを設定
			foreach(var component in goPuppet_.GetComponentsInChildren<SkinnedMeshRenderer>(true))
			{
				// Reading material, not sharedMaterial, gives this renderer its own material
				// instance, so the width change doesn't reach other objects using the same asset.
				var mat = component.material;
				// Materials whose name begins with this prefix get zero width; every other
				// material gets _outlineWidth.
				if(mat.name.StartsWith("tex_potato_navi_eye"))
				{
					// 目のマテリアルだけ 0 にする
					mat.SetFloat("_OutlineWidth", 0f);
				}
				else
				{
					mat.SetFloat("_OutlineWidth", _outlineWidth);
				}
			}

            // 立ち絵の表示
            updateDisplay_();
        }

        // 開始
        void Start()
        {
            // Goes through the setter so the stored flag is applied to any figure made before
            // Start.
            isDisplay = isDisplay_;
        }

        // 立ち絵の表示の更新
        private void updateDisplay_()
        {
            // Nothing to show or hide before the first Setup; the flag is applied there.
            if (goPuppet_ == null)
            {
                return;
            }
            goPuppet_.SetActive(isDisplay_);
            if (!isDisplay_)
            {
                motion_ = string.Empty;
            }
        }
    }
}

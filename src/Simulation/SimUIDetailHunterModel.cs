/*
 * Holds the detail screen's model set and turns the shared _root about Y every frame. A press on
 * either flip listener starts finger turning, which lasts until no touches remain. After release
 * the model waits _autoRotateTime seconds, then spins at _autoRotateSpeed in the direction the
 * last drag went. FlipActive can block new drags and cancel one in progress, and ChangeFlip picks
 * which of the two listeners is shown.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// 詳細画面のモデル表示：ハンター、部位ごとの武具モデル、素材モンスター
    /// Turns the model root on its Y axis like SimUIDetailBookHunterModels: slowly on its own
    /// after a pause, or by horizontal finger drag on the flip area.
    /// </summary>
    public class SimUIDetailHunterModel : MonoBehaviour
    {
        [SerializeField]
        private SimUIHunterModel _hunterModel;
        [SerializeField]
        private SimUIHunterModel _weaponModel;
        [SerializeField]
        private SimUIHunterModel _helmetModel;
        [SerializeField]
        private SimUIHunterModel _armorModel;
        [SerializeField]
        private SimUIHunterModel _gauntletModel;
        [SerializeField]
        private SimUIMonsterModel _monsterModel;
        [SerializeField]
        private GameObject _root;
        [SerializeField]
        private GameObject _hunterModelRoot;
        [SerializeField]
        private UIEventListener _flip;
        [SerializeField]
        private UIEventListener _flipZoom;
        [SerializeField]
        private Animation _zoomAnimation;
        [SerializeField]
        private Animation _moveAnimation;
        /// <summary>
        /// Degrees per second of idle turning, applied only after the pause.
        /// </summary>
        [SerializeField]
        private float _autoRotateSpeed = 15.0f;
        /// <summary>
        /// Seconds without a finger before idle turning starts again.
        /// </summary>
        [SerializeField]
        private float _autoRotateTime = 1.0f;
        /// <summary>
        /// Degrees added for a drag across the full clip width. For example, a drag of a quarter of
        /// the width turns 0.25 × 480 = 120 degrees, with the sign opposite to the drag's x.
        /// </summary>
        [SerializeField]
        private float _fingerRotateBias = 480.0f;

        /// <summary>
        /// The yaw that Update writes to _root every frame; this is the only place the root's angle
        /// comes from.
        /// </summary>
        private float degree_;
        private float rotateDirection_;
        /// <summary>
        /// Seconds since the finger last turned the model; every dragging frame resets it to zero.
        /// </summary>
        private float stopCounter_;
        private bool isFlip_;
        /// <summary>
        /// When false, presses no longer start finger turning.
        /// </summary>
        private bool flipActive_ = true;

        public SimUIMonsterModel monsterModel { get { return _monsterModel; } }
        public SimUIHunterModel hunterModel { get { return _hunterModel; } }
        public Animation zoomAnimation { get { return _zoomAnimation; } }
        public Animation moveAnimation { get { return _moveAnimation; } }
        public int hunterId { get; set; }
        /// <summary>
        /// 指で回している
        /// </summary>
        public bool isFlip { get { return isFlip_; } }

        public SimUIHunterModel GetHunterModel(SimDetailHunterPosition position)
        {
            switch (position)
            {
            case SimDetailHunterPosition.Weapon: return _weaponModel;
            case SimDetailHunterPosition.Helmet: return _helmetModel;
            case SimDetailHunterPosition.Armor: return _armorModel;
            case SimDetailHunterPosition.Gauntlet: return _gauntletModel;
            default: return _hunterModel;
            }
        }

        /// <summary>
        /// 正面の向きに戻す。isRandom なら自動回転の向きをランダムに選ぶ
        /// </summary>
        public void InitRotation(bool isRandom = true)
        {
            degree_ = -128f;
            // With isRandom false the direction is always 1. Otherwise each sign has about even
            // odds.
            rotateDirection_ = (!isRandom || UnityEngine.Random.value > 0.5f) ? 1f : -1f;
            // Zeroing the counter makes idle turning wait the full _autoRotateTime again.
            stopCounter_ = 0;
        }

        /// <summary>
        /// 拡大表示の出入りで最初の向きに戻す（InitRotation と同じ）
        /// </summary>
        public void InitRotationBack(bool isRandom)
        {
            // Only forwards to InitRotation. Unlike InitRotation, the caller must pass isRandom.
            InitRotation(isRandom);
        }

        /// <summary>
        /// 指で回せるか
        /// </summary>
        public void FlipActive(bool isActive)
        {
            flipActive_ = isActive;
            if (!isActive)
            {
                isFlip_ = false;
            }
        }

        /// <summary>
        /// ハンターのモデル（false なら武具のみ）を表示
        /// </summary>
        public void SetDisplayHunterModel(bool isDisplay)
        {
            _hunterModelRoot.SetActive(isDisplay);
        }

        /// <summary>
        /// 横へずらす（true）／戻す（false）
        /// </summary>
        public void PlayMoveAnimation(bool isForward)
        {
            if (isForward)
            {
                _moveAnimation.PlayForward();
            }
            else
            {
                _moveAnimation.PlayReverse();
            }
        }

        /// <summary>
        /// Exactly one flip listener is active: the normal one when isNormal is true, the zoom one
        /// otherwise. Both call OnPressFlip.
        /// </summary>
        public void ChangeFlip(bool isNormal = true)
        {
            _flip.gameObject.SetActive(isNormal);
            _flipZoom.gameObject.SetActive(!isNormal);
        }

        public void Start()
        {
            InitRotation();
            // Both listeners share one handler, so a press on either area starts a drag.
            _flip.onPress += OnPressFlip;
            _flipZoom.onPress += OnPressFlip;
        }

        public void Update()
        {
            // A press only ever sets isFlip_. Apart from FlipActive(false), lifting every finger
            // is the only thing that clears it.
            if (SimTouch.touchCount == 0)
            {
                isFlip_ = false;
            }
            if (!isFlip_)
            {
                stopCounter_ += Time.deltaTime;
                if (stopCounter_ >= _autoRotateTime)
                {
                    // For example, at 15 degrees per second and 1/30 s frames, each frame adds 0.5
                    // degrees times the direction.
                    degree_ += _autoRotateSpeed * Time.deltaTime * rotateDirection_;
                }
            }
            else
            {
                stopCounter_ = 0;
                // Dividing by SysCameraClip.Width makes the turn depend on the fraction of the
                // width dragged, not on pixels.
                degree_ += (-SimTouch.touchDistance.x / SysCameraClip.Width) * _fingerRotateBias;
                // Remembers the drag's direction so idle turning carries on the same way. A
                // positive x lowers degree_, so the direction becomes -1; an x of zero gives 1.
                rotateDirection_ = (SimTouch.touchDistance.x > 0) ? -1f : 1f;
            }
            _root.transform.SetLocalEulerAngleY(degree_);
        }

        public void OnPressFlip(GameObject go, bool isPress)
        {
            // Release events are ignored, and the drag ends only through the touchCount check in
            // Update.
            if (isPress && flipActive_)
            {
                isFlip_ = true;
            }
        }
    }
}

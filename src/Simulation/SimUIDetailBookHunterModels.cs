/*
 * Spins a hunter model root around its Y axis: it turns on its own after an idle delay and follows
 * horizontal finger drags after a press on either flip area. Start resets the angle and subscribes
 * both touch listeners; Update then advances degree_ each frame and applies it; ChangeFlip picks
 * which of the two listeners is active.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIDetailBookHunterModels : MonoBehaviour
    {
        [SerializeField]
        private SimUIHunterModel _hunterModelM;
        public SimUIHunterModel hunterModelM { get { return _hunterModelM; } }

        [SerializeField]
        private SimUIHunterModel _hunterModelF;
        public SimUIHunterModel hunterModelF { get { return _hunterModelF; } }

        [SerializeField]
        private GameObject _root;

        [SerializeField]
        private UIEventListener _flip;
        [SerializeField]
        private Animation _zoomAnimation;
        public Animation zoomAnimation { get { return _zoomAnimation; } }

        [SerializeField]
        private UIEventListener _flipZoom;

        [SerializeField]
        private Camera _modelCamera;
        public Camera modelCamera { get { return _modelCamera; } }

        // デフォルトで15
        [SerializeField]
        private float _autoRotateSpeed = 15.0f;
        // デフォルトで1
        [SerializeField]
        private float _autoRotateTime = 1.0f;
        // デフォルトで480
        [SerializeField]
        private float _fingerRotateBias = 480.0f;

        private float degree_;
        private float rotateDirection_;
        private float stopCounter_;
        private bool isFlip_;
        private int monsterId_;
        public int monsterId { get { return monsterId_; } set { monsterId_ = value; } }

        public void InitRotation()
        {
            // Each reset starts at -128 degrees with a random spin direction and restarts the idle
            // timer.
            degree_ = -128f;
            rotateDirection_ = (Random.value > 0.5f) ? 1f : -1f;
            stopCounter_ = 0;
        }

        public void Start()
        {
            InitRotation();
            _flip.onPress += OnPressFlip;
            _flipZoom.onPress += OnPressFlip;
        }

        public void Update()
        {
            // Dragging stays on until every touch is lifted, since OnPressFlip only reacts to the
            // press and not to the release.
            if (SimTouch.touchCount == 0)
            {
                isFlip_ = false;
            }
            if (!isFlip_)
            {
                stopCounter_ += Time.deltaTime;
                // Auto rotation waits _autoRotateTime seconds; with the defaults 15 and 1, after
                // one idle second it turns 15 degrees per second in rotateDirection_.
                if (stopCounter_ >= _autoRotateTime)
                {
                    degree_ += _autoRotateSpeed * Time.deltaTime * rotateDirection_;
                }
            }
            else
            {
                stopCounter_ = 0;
                // With the default bias, a drag whose x distance equals the clip width turns the
                // model 480 degrees; dragging right lowers the angle.
                degree_ += (-SimTouch.touchDistance.x / DRAROTEC.SysCameraClip.Width) * _fingerRotateBias;
                // The direction is taken from the drag, so auto rotation resumes the same way the
                // finger last turned the model.
                rotateDirection_ = (SimTouch.touchDistance.x > 0) ? -1f : 1f;
            }
            _root.transform.SetLocalEulerAngleY(degree_);
        }

        public void OnPressFlip(GameObject go, bool isPress)
        {
            if (isPress)
            {
                isFlip_ = true;
            }
        }

        public void ChangeFlip(bool isNormal = true)
        {
            _flip.gameObject.SetActive(isNormal);
            _flipZoom.gameObject.SetActive(!isNormal);
        }
    }
}

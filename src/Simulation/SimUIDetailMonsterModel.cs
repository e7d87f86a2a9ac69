/*
 * Holds the monster book's models under three roots, which are exposed for the caller to switch,
 * and turns the shared _root about Y every frame. A press on the flip listener starts finger
 * turning until no touches remain. After _autoRotateTime seconds without a finger, the root spins
 * at _autoRotateSpeed in the direction of the last drag. Unlike SimUIDetailHunterModel, dragging
 * cannot be disabled and InitRotation always picks a random direction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// モンスター図鑑のモデル表示：モンスター、素材武具を着たハンター（男女）、進化後の武具（男女）
    /// The three roots are switched by the view; the shown root turns like
    /// SimUIDetailBookHunterModels, slowly on its own after a pause or by finger drag.
    /// </summary>
    public class SimUIDetailMonsterModel : MonoBehaviour
    {
        [SerializeField]
        private SimUIMonsterModel _monsterModel;
        [SerializeField]
        private SimUIHunterModel _hunterModelM;
        [SerializeField]
        private SimUIHunterModel _hunterModelF;
        [SerializeField]
        private SimUIHunterModel _evolveModelM;
        [SerializeField]
        private SimUIHunterModel _evolveModelF;
        [SerializeField]
        private GameObject _monsterRoot;
        [SerializeField]
        private GameObject _hunterRoot;
        [SerializeField]
        private GameObject _evolveRoot;
        [SerializeField]
        private GameObject _root;
        [SerializeField]
        private UIEventListener _flip;
        [SerializeField]
        private float _autoRotateSpeed = 15.0f;
        [SerializeField]
        private float _autoRotateTime = 1.0f;
        [SerializeField]
        private float _fingerRotateBias = 480.0f;

        private float degree_;
        private float rotateDirection_;
        private float stopCounter_;
        private bool isFlip_;

        public SimUIMonsterModel monsterModel { get { return _monsterModel; } }
        public SimUIHunterModel hunterModelM { get { return _hunterModelM; } }
        public SimUIHunterModel hunterModelF { get { return _hunterModelF; } }
        public SimUIHunterModel evolveModelM { get { return _evolveModelM; } }
        public SimUIHunterModel evolveModelF { get { return _evolveModelF; } }
        public GameObject monsterRoot { get { return _monsterRoot; } }
        public GameObject hunterRoot { get { return _hunterRoot; } }
        public GameObject evolveRoot { get { return _evolveRoot; } }

        public void InitRotation()
        {
            degree_ = -128f;
            // Each sign has about even odds, so the idle spin's starting direction varies between
            // openings.
            rotateDirection_ = (Random.value > 0.5f) ? 1f : -1f;
            // Zeroing the counter makes idle turning wait the full _autoRotateTime after a reset.
            stopCounter_ = 0;
        }

        public void Start()
        {
            InitRotation();
            _flip.onPress += OnPressFlip;
        }

        public void Update()
        {
            // A press only sets isFlip_, so lifting every finger is the only way a drag ends.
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
                // A drag across the full clip width turns _fingerRotateBias degrees, with the sign
                // opposite to the drag's x. The direction is then kept so idle turning continues
                // the same way.
                degree_ += (-SimTouch.touchDistance.x / SysCameraClip.Width) * _fingerRotateBias;
                rotateDirection_ = (SimTouch.touchDistance.x > 0) ? -1f : 1f;
            }
            _root.transform.SetLocalEulerAngleY(degree_);
        }

        public void OnPressFlip(GameObject go, bool isPress)
        {
            // Only presses matter here; the drag ends when touchCount reaches zero in Update.
            if (isPress)
            {
                isFlip_ = true;
            }
        }
    }
}

/*
 * Holds the serialized references of a gacha effect screen, including the animator, effect
 * objects, texture loaders and gear sprite. It exposes them read-only along with the capsule
 * interval.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIGachaMain : MonoBehaviour
    {
        [SerializeField] private Animator _anime;
        [SerializeField] private GameObject _goFire;
        [SerializeField] private GameObject _goEye;
        [SerializeField] private GameObject _goCube;
        [SerializeField] private GameObject _goDarkSky;
        [SerializeField] private SimUITextureLoader _texSky;
        [SerializeField] private SimUITextureLoader _texGachaBase;
        [SerializeField] private SimUITextureLoader _texGachaHead;
        [SerializeField] private UISprite _spriteHaguruma;
        /// <summary>
        /// Per the tooltip, this is the time in seconds between capsule appearances in a
        /// consecutive draw. It is serialized so it can be tuned per prefab.
        /// </summary>
        [Tooltip("連続ガチャのカプセル登場間隔を指定します[秒単位]")]
        [SerializeField] private float _capsuleDrawInterval = 0.1f;
 
        public Animator anime { get { return _anime; } }
        public GameObject goFire { get { return _goFire; } }
        public GameObject goEye { get { return _goEye; } }
        public GameObject goCube { get { return _goCube; } }
        public GameObject goDarkSky { get { return _goDarkSky; } }
        public SimUITextureLoader texSky { get { return _texSky; } }
        public SimUITextureLoader texGachaBase { get { return _texGachaBase; } }
        public SimUITextureLoader texGachaHead { get { return _texGachaHead; } }
        public float capsuleDrawInterval { get { return _capsuleDrawInterval; } }
        public UISprite spriteHaguruma { get { return _spriteHaguruma; } }
    }
} // namespace

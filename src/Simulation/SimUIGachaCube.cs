/*
 * Shows one colored cube for a capsule and can launch it later. After Setup, Show displays the
 * cube for the capsule color at once. PlayRandom instead sets a delay and an animation number.
 * Update counts the delay down and, when it drops below zero, shows the cube, plays the animation
 * and plays the launch sound once.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// ガチャ用キューブ表示
    /// </summary>
    public class SimUIGachaCube : MonoBehaviour
    {
        // キューブ切替用射出時間を測る変数
        private bool play_ = false;
        private float waitTime_ = 0.0f;
        private int animNo_ = 0;
        private SimJsonGachaCapsuleData capsuleData_;

        [SerializeField] private GameObject[] _goCubes;
        [SerializeField] private UnityEngine.Animation _anime;

        /// <summary>
        /// タマゴの射出待ちとアニメ指定
        /// </summary>
        /// <param name="waitTime">The wait time.</param>
        /// <param name="animNo">The anim no.</param>
        public void PlayRandom(float waitTime, int animNo)
        {
            play_ = true;
            waitTime_ = waitTime;
            animNo_ = animNo;
        }

        public bool IsPlaying()
        {
            // True from PlayRandom until the delay has run out and the launch animation has
            // stopped. It is false before PlayRandom is ever called.
            return play_ && (waitTime_ >= 0.0f || _anime.isPlaying);
        }

        public void Setup(SimJsonGachaCapsuleData capsuleData)
        {
            capsuleData_ = capsuleData;
        }

        public void Show()
        {
            showCube_( SimGachaUtil.GetCapsuleColor( capsuleData_ ) );
        }

        private void Awake() {
            // An index of -1 matches no cube, so every cube starts hidden.
            hideCube_();
        }

        private void Update()
        {
            // Once the countdown drops below zero this condition fails, so the launch runs only
            // once per PlayRandom call.
            if( play_ && 0 <= waitTime_ )
            {
                waitTime_ -= Time.deltaTime;
                if( waitTime_ < 0.0f ) {
                    showCube_( SimGachaUtil.GetCapsuleColor( capsuleData_ ) );
                    _anime.Play( this.getRandomAnimation_() );
                    SysAudioPlayer.PlaySE( "se_gacha_launch_capsule" );
                }
            }
        }

        private string getRandomAnimation_()
        {
            // The clip name comes from animNo_ in two digits, so 3 gives gacha01_cube_03.
            return string.Format( "gacha01_cube_{0:D2}", this.animNo_);
        }

        private void showCube_( int active ) {
            for( int i = 0; i < _goCubes.Length; ++i ) {
                // Only the cube whose index equals active is shown, and any other value hides all
                // of them.
                _goCubes[i].SetActive( i == active );
            }
        }
        private void hideCube_() {
            showCube_( -1 );
        }
    }
} // namespace

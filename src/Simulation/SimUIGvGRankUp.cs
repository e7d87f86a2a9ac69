/*
 * Shows a rank-change result. Setup shows the up or down panel from promote (1 is up, 2 is down),
 * writes the old and new rank text to the labels of both panels, and picks the matching animation.
 * Between BeginAcceptButtonPress and EndAcceptButtonPress, pressing the end button sets isEnd,
 * which callers can poll.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGvGRankUp : MonoBehaviour
    {
        [SerializeField]
        private Animation    upAnimation_;
        [SerializeField]
        private Animation    downAnimation_;
        [SerializeField]
        private GameObject   goUp_;
        [SerializeField]
        private GameObject   goDown_;
        [SerializeField]
        private SimUIButton  buttonEnd_;
        [SerializeField]
        private UILabel      labelBefore_;
        [SerializeField]
        private UILabel      labelAfter_;
        [SerializeField]
        private UILabel      labelBeforeDown_;
        [SerializeField]
        private UILabel      labelAfterDown_;
        
        /// <summary>
        /// Reset by Setup and set only by the end button handler.
        /// </summary>
        private bool         isEnd_ = false;
        private Animation    rankAnimation_;
        
        public Animation     rankAnimation { get { return this.rankAnimation_; } }
        public bool          isEnd { get { return this.isEnd_; } }

        public void Setup( SimJsonGvGResultData jsonData ) {

            this.isEnd_ = false;
            goUp_.SetActive(   jsonData.promote == 1 );
            goDown_.SetActive( jsonData.promote == 2 );

            this.labelBefore_.text     = jsonData.rank;
            this.labelAfter_.text      = jsonData.nextRrank;
            this.labelBeforeDown_.text = jsonData.rank;
            this.labelAfterDown_.text  = jsonData.nextRrank;
            
            // アニメーションの指定
            if ( jsonData.promote == 1 ) {
               this.rankAnimation_ = upAnimation_;
            } else if ( jsonData.promote == 2 ) {
               this.rankAnimation_ = downAnimation_;
            }
            
        }

        /// <summary>
        /// Pair each call with EndAcceptButtonPress, because each call adds the handler again.
        /// </summary>
        public void BeginAcceptButtonPress() {
            buttonEnd_.onPressOn += this.OnButtonPressOn;
        }
        public void EndAcceptButtonPress() {
            buttonEnd_.onPressOn -= this.OnButtonPressOn;
        }

        protected void OnButtonPressOn( int buttonNo ) {
            this.isEnd_ = true;
        }
    }
}

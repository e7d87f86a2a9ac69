/*
 * Shows a hunter-rank change in a promotion group or a demotion group, each with its own before
 * and after ranks, labels and animation. Setup fills both groups and makes only the matching one
 * active. It also selects the animation exposed through rankAnimation and shows a reward marker
 * when the result has rewards. The end button sets isEnd while the press handler is attached.
 */
namespace Simulation
{
    using UnityEngine;
    using DRAROTEC;

    public class SimUIPvPRankUp : MonoBehaviour
    {
        /// <summary>
        /// Cleared by Setup and set by the end button.
        /// </summary>
        private bool isEnd_ = false;

        /// <summary>
        /// Either the promotion or the demotion animation, chosen by Setup.
        /// </summary>
        private Animation rankAnimation_;

        [SerializeField]
        private Animation upAnimation_;

        [SerializeField]
        private Animation downAnimation_;

        [SerializeField]
        private GameObject goUp_;

        [SerializeField]
        private GameObject goDown_;

        [SerializeField]
        private GameObject goInitReward_;

        [SerializeField]
        private SimUIButton buttonEnd_;

        [SerializeField]
        private SimUIHunterRank rankBefore_;

        [SerializeField]
        private SimUIHunterRank rankAfter_;

        [SerializeField]
        private SimUIHunterRank rankBeforeDown_;

        [SerializeField]
        private SimUIHunterRank rankAfterDown_;
        
        [SerializeField]
        private UILabel labelBefore_;
        
        [SerializeField]
        private UILabel labelAfter_;
        [SerializeField]
        private UILabel labelBeforeDown_;
        
        [SerializeField]
        private UILabel labelAfterDown_;

        /// <summary>
        /// アニメーション
        /// </summary>
        public Animation rankAnimation
        {
            get { return rankAnimation_;  }
        }

        public bool isEnd
        {
            get { return isEnd_;  }
        }

        public void Setup(SimJsonPvPPerformanceData jsonData)
        {
            isEnd_ = false;

            // Exactly one of the two groups is active.
            goUp_.SetActive(jsonData.isPromote);
            goDown_.SetActive(!jsonData.isPromote);

            rankBefore_.Setup(jsonData.beforeRank);
            rankAfter_.Setup(jsonData.afterRank);

            // Both groups get the same ranks and names, so whichever is active shows correct
            // values.
            rankBeforeDown_.Setup(jsonData.beforeRank);
            rankAfterDown_.Setup(jsonData.afterRank);

            labelBefore_.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData.beforeRank).name;
            labelAfter_.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData.afterRank).name;
            labelBeforeDown_.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData.beforeRank).name;
            labelAfterDown_.text = SimBaseDataUtil.GetHunterRankBaseData(jsonData.afterRank).name;
            

            if (jsonData.isPromote)
            {
                rankAnimation_ = upAnimation_;
            }
            else
            {
                rankAnimation_ = downAnimation_;
            }

            // The marker is shown only when reward is non-null and has at least one element.
            goInitReward_.SetActive(false);
            if (jsonData.reward != null && jsonData.reward.Length > 0)
            {
                goInitReward_.SetActive(true);
            }
        }

        /// <summary>
        /// Calls must pair with EndAcceptButtonPress; each extra Begin subscribes the handler
        /// again.
        /// </summary>
        public void BeginAcceptButtonPress()
        {
            buttonEnd_.onPressOn += OnButtonPressOn;
        }

        public void EndAcceptButtonPress()
        {
            buttonEnd_.onPressOn -= OnButtonPressOn;
        }

        protected void OnButtonPressOn(int buttonNo)
        {
            isEnd_ = true;
        }
    }
}

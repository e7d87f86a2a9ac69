/*
 * Exposes a scroll banner assigned in the inspector through a read-only property for other code.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestBannerScroll : MonoBehaviour
    {
        [SerializeField]
        private SimUIScrollBanner _scrollBanner;
        public SimUIScrollBanner scrollBanner
        {
            get { return _scrollBanner; }
        }
    }
}

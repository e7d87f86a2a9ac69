/*
 * Exposes the monster discovery dialog's close button, its open and close animation and its scroll
 * view, all set in the inspector, for SimSeqGvGMonsterDialog to drive.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGvGMonsterDiscoveryDialog : MonoBehaviour
    {
        [SerializeField]
        SimUIButton _button;
        [SerializeField]
        Animation _anime;
        [SerializeField]
        SimUIScrollView _scrollView;
        public SimUIButton button { get { return _button; } }
        public Animation anime { get { return _anime; } }
        public SimUIScrollView scrollView { get { return _scrollView; } }
    }
}

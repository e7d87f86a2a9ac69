/*
 * Holds the gacha tab icons and their scroll view, both set in the inspector, and exposes them
 * read-only.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGachaTab : MonoBehaviour
    {
        [SerializeField]
        private SimUIGachaTabIcon[] _icons;

        [SerializeField]
        private UIScrollView _scrollView;

        public SimUIGachaTabIcon[] icons { get { return _icons; } }
        [SerializeField] public UIScrollView scrollView{ get { return _scrollView; } }
    }
}

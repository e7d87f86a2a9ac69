/*
 * Exposes an inspector-configured array of tab entries, each pairing an id with its button and
 * badge notice, read through buttonInfo.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIEventQuestTab : MonoBehaviour
    {
        [System.Serializable]
        public class ButtonInfo
        {
            public int id;
            public SimUIButton button;
            public SimUIBadgeNotice badge;
        }
        [SerializeField]
        private ButtonInfo[] _buttonInfo;
        public ButtonInfo[] buttonInfo { get { return _buttonInfo; } }
    }     
}

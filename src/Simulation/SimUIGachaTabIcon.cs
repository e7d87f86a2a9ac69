/*
 * A gacha tab icon with a lineup id and a cursor sprite. Lineup ids of 100 or more also have
 * separate open and locked visuals, each with its own button. button returns whichever of these is
 * current. Before Start runs, it is null unless isLock was set on an id of 100 or more.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGachaTabIcon : MonoBehaviour
    {
        [SerializeField]
        private int _lineupId;

        [SerializeField]
        private SimUIButton _button;

        [SerializeField]
        private SimUIButton _buttonClose;

        [SerializeField]
        private GameObject _goIcon;

        [SerializeField]
        private GameObject _goIconClose;

        [SerializeField]
        private UISprite _sprCursor;

        private bool isLock_;
        private SimUIButton currentButton_;

        public int lineupId { get { return _lineupId; } }
        public SimUIButton button { get { return currentButton_; } }

        /// <summary>
        /// Shows or hides the cursor by enabling its sprite.
        /// </summary>
        public bool isCursor
        {
            get { return _sprCursor.enabled; }
            set { _sprCursor.enabled = value; }
        }

        public bool isLock
        {
            get { return isLock_; }
            // Below lineup id 100, only the flag is stored and the visuals and button stay as they
            // are. From 100 up, the locked icon and close button replace the open ones.
            set
            {
                isLock_ = value;
                if (_lineupId >= 100)
                {
                    _goIcon.gameObject.SetActive(!value);
                    _goIconClose.gameObject.SetActive(value);
                    currentButton_ = value ? _buttonClose : _button;
                }
            }
        }

        /// <summary>
        /// The active button defaults to the open one. A lock set before Start is kept
        /// here.
        /// </summary>
        private void Start()
        {
            currentButton_ = (isLock_ && _lineupId >= 100) ? _buttonClose : _button;
        }
    }
}

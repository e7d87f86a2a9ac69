/*
 * Drives a row of guild home tabs and their titles. Setup first gives every tab the same Active or
 * Dark state, then marks the tab picked by type as selected. SetupTitle copies each given name
 * into the normal, cursor and disabled labels of the matching tab.
 */
using System;
using UnityEngine;

namespace Simulation
{
    public class SimUIGuildHomeTab : MonoBehaviour
    {
        /// <summary>
        /// Holds three labels for one tab, one for each of its display states, and SetupTitle gives
        /// all three the same text.
        /// </summary>
        [Serializable]
        public class TabLabel
        {
            public UILabel normal;
            public UILabel cursor;
            public UILabel none;
        }

        [SerializeField]
        private SimUIEquipTabIcon[] _tabButton;
        [SerializeField]
        private TabLabel[] _tabTitle;
        [SerializeField]
        private SimUIButton _buttonReload;

        // get/set
        public SimUIEquipTabIcon[] tabButton
        {
            set { _tabButton = value; }
            get { return _tabButton; }
        }

        public SimUIButton buttonReload { get { return _buttonReload; } }

        /// <summary>
        /// Tabs are reset first so the previous selection is cleared. Only types 0, 1 and 2 select
        /// a tab, and any other value leaves every tab Active or Dark.
        /// </summary>
        public void Setup(int type, bool isActive = false)
        {
            for (int i = 0; i < _tabButton.Length; i++) {
                if (isActive) {
                    _tabButton[i].Setup(SimEquipTabType.Active);
                } else {
                    _tabButton[i].Setup(SimEquipTabType.Dark);
                }
            }
            switch (type)
            {
                case 0:
                    _tabButton[0].Setup(SimEquipTabType.Select);
                    break;
                case 1:
                    _tabButton[1].Setup(SimEquipTabType.Select);
                    break;
                case 2:
                    _tabButton[2].Setup(SimEquipTabType.Select);
                    break;
            }
        }

        public void SetupTitle(params string[] name)
        {
            int i = 0;
            // Names are matched to tabs in order. Copying stops at the first null TabLabel entry.
            foreach (string s in name)
            {
                if (_tabTitle[i] == null)
                {
                    break;
                }
                _tabTitle[i].normal.text = s;
                _tabTitle[i].cursor.text = s;
                _tabTitle[i].none.text = s;
                ++i;
            }
        }
    }
}

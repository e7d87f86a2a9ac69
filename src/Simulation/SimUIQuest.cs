/*
 * Holds the inspector-assigned widgets of the quest top screen and exposes them to SimQuestWindow,
 * which attaches button handlers and fills the labels and badges. Most members are read-only
 * getters over serialized fields. The two write-only properties each update a pair of objects
 * together.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    //==========================================================
	// クエスト画面のView
    //==========================================================
    public class SimUIQuest : MonoBehaviour {

        [SerializeField] private SimUIButton _buttonEvent;
        public SimUIButton buttonEvent { get { return _buttonEvent; } }

        [SerializeField] private SimUIButton _buttonAdvent;
        public SimUIButton buttonAdvent { get { return _buttonAdvent; } }

        [SerializeField] private SimUIButton _buttonNormal;
        public SimUIButton buttonNormal { get { return _buttonNormal; } }

        [SerializeField] private SimUIButton _buttonGear;
        public SimUIButton buttonGear { get { return _buttonGear; } }

        [SerializeField] private SimUIButton _buttonSchedule;
        public SimUIButton buttonSchedule { get { return _buttonSchedule; } }

        [SerializeField] private SimUIButton _buttonClose;
        public SimUIButton buttonClose { get { return _buttonClose; } }

        /// <summary>
        /// SimQuestWindow plays the common_window_01 clip backward on this animation when the
        /// window closes through the regional lookup.
        /// </summary>
        [SerializeField] private Animation _animeOpen;
        public Animation animeOpen { get { return _animeOpen; } }

        /// <summary>
        /// SimQuestWindow reads its inputResult while waiting for input and its selectCellNum in
        /// Update to pick the info text.
        /// </summary>
        [SerializeField] private SimUIScrollBanner _scrollBanner;
        public SimUIScrollBanner scrollBanner { get { return _scrollBanner; } }

        [SerializeField] private UIPanel _panel;               // ★スクロールバナー破綻対応でclipRange設定用.
        [SerializeField] private UIWidget _widgetFrame;        // ★スクロールバナー破綻対応で背景255設定用.

        [SerializeField] private UILabel _labelInfo;
        public UILabel labelInfo { get { return _labelInfo; } }

        [SerializeField] private SimUIBadgeNotice _badgeEvent;
        public SimUIBadgeNotice badgeEvent { get { return _badgeEvent; } }

        [SerializeField] private SimUIBadgeNotice _badgeAdvent;
        public SimUIBadgeNotice badgeAdvent { get { return _badgeAdvent; } }

        /// <summary>
        /// Overlay shown while the adventure quest menu is sealed; SimQuestWindow.cmdShow sets it
        /// from the seal flag.
        /// </summary>
        [SerializeField] private GameObject _goInactive;
        public GameObject inactive { get { return _goInactive; } }

        /// <summary>
        /// Needs at least two labels, because the setter writes the same mission number text into
        /// the first two; a value of 12 appears as 12 in both.
        /// </summary>
        [SerializeField] private UILabel[] _labelOpenMissionNum;
        public int openMissionNum {
            set {
                string strTemp = value.ToString();
                _labelOpenMissionNum[0].text = strTemp;
                _labelOpenMissionNum[1].text = strTemp;
            }
        }

        [SerializeField] private SimUIButton _buttonHelp;
        public SimUIButton buttonHelp { get { return _buttonHelp; } }

        [SerializeField] private SimUIButton _buttonSupport;
        public SimUIButton buttonSupport { get { return _buttonSupport; } }

        [SerializeField] private GameObject _goSupport;
        [SerializeField] private GameObject _goIsSupported;
        /// <summary>
        /// The two objects are always opposite: true shows the in-effect view and hides the other,
        /// and false does the reverse.
        /// </summary>
        public bool IsSupported {
            set {
                _goIsSupported.SetActive(value);
                _goSupport.SetActive(!value);
            }
        }

        /// <summary>
        /// Parent transform for the support item icon, which SimQuestWindow creates once from the
        /// object pool.
        /// </summary>
        [SerializeField] private Transform _transItemIcon;
        public Transform transItemIcon { get { return _transItemIcon; } }

        /// <summary>
        /// Shows the remaining use count or time of the active support item, rewritten every frame
        /// by SimQuestWindow.
        /// </summary>
        [SerializeField] private UILabel _labelItemTime;
        public UILabel labelItemTime { get { return _labelItemTime; } }

        [SerializeField] private UILabel _labelItemEffect;
        public UILabel labelItemEffect { get { return _labelItemEffect; } }

        // マルチクエストボタン.
        [SerializeField] private SimUIButton _buttonMulti;
        public SimUIButton buttonMulti { get { return _buttonMulti; } }

        // 果てなきの塔ボタン.
        [SerializeField] private SimUIButton _buttonTower;
        public SimUIButton buttonTower { get { return _buttonTower; } }

        // 地方クエストボタン.
        [SerializeField] private SimUIButton _buttonLocal;
        public SimUIButton buttonLocal { get { return _buttonLocal; } }
        /// <summary>
        /// SimQuestWindow sets this badge off after loading the menu.
        /// </summary>
        [SerializeField] private SimUIBadgeNotice _badgeLocal;
        public SimUIBadgeNotice badgeLocal { get { return _badgeLocal; } }

    }
}

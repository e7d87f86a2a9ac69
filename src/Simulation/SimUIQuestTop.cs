/*
 * Shows either the normal or the invasion event button on the quest top screen, switching every
 * frame from the global badge data. It also formats the remaining invasion time as hours and
 * minutes.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    //==========================================================
	// 「クエストTOP」の上画面
    //==========================================================
    public class SimUIQuestTop : MonoBehaviour {

        [SerializeField] private SimUIButton _buttonGear;
        public SimUIButton buttonGear { get { return _buttonGear; } }

        [SerializeField] private SimUIButton _buttonEvent;
        public SimUIButton buttonEvent { get { return _buttonEvent; } }

        [SerializeField] private SimUIButton _buttonEventInvasion;
        public SimUIButton buttonEventInvasion { get { return _buttonEventInvasion; } }

        [SerializeField] private GameObject _badgeEvent;
        [SerializeField] private GameObject _badgeEventInvasion;
        /// <summary>
        /// Both badges always share one state, whichever event button is visible.
        /// </summary>
        public bool markEvent {
            set {
                _badgeEvent.SetActive(value);
                _badgeEventInvasion.SetActive(value);
            }
        }

        [SerializeField] private UILabel _labelInvasionTime;

        // 更新処理.
        void Update() {
            // With no badge data yet, both buttons keep their current state.
            SimJsonBadgeData jsonData = SimParamManager.jsonBadgeData;
            if (jsonData == null) {
                return;
            }
            _buttonEvent.gameObject.SetActive(!jsonData.isInvasion);
            _buttonEventInvasion.gameObject.SetActive(jsonData.isInvasion);
            if (jsonData.isInvasion) {
                setInvasionTime_(jsonData.invasionTime);
            }
        }
        // 時間設定.
        public void setInvasionTime_(int time) {
            if (_labelInvasionTime == null) {
                return;
            }
            // Adding 59 rounds the seconds up to a whole minute: 61 becomes 120 and shows 00:02,
            // while 3601 shows 01:01. From 100 hours on, for example 360000 seconds, the display
            // is capped at 99:59.
            time += 59;
            int hour   = time / 3600;
            int minute = (time % 3600) / 60;
            if (hour >= 100) {      // 制御値が100時間以上.
                hour   = 99;
                minute = 59;
            }
            _labelInvasionTime.text = String.Format("{0:D2}:{1:D2}", hour, minute);
        }

    }
}

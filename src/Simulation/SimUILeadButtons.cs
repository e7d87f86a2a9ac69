/*
 * Holds the lead-screen buttons and their badges. Buttons are exposed read-only, while write-only
 * int and bool properties turn badge objects and labels on or off from counts and flags. Every
 * setter checks its widget for null first, so a badge left unassigned in the inspector is skipped.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUILeadButtons : MonoBehaviour
    {
        [SerializeField]
        private SimUIButton _buttonQuest;
        [SerializeField]
        private SimUIButton _buttonFriend;
        [SerializeField]
        private SimUIButton _buttonSearch;
        [SerializeField]
        private SimUIButton _buttonDailyMission;
        [SerializeField]
		private UILabel _labelDailyMission;
        [SerializeField]
		private GameObject _goDailyMissionBatch;
        [SerializeField]
        private SimUIBadgeNotice _markEventQuest;
        [SerializeField]
        private GameObject _goMissionRewardMark;
        [SerializeField]
        private UILabel _labelMissionNo;

        public SimUIButton    		buttonQuest 	     { get { return this._buttonQuest; } }
        public SimUIButton    		buttonFriend 	     { get { return this._buttonFriend; } }
        public SimUIButton    		buttonSearch 	     { get { return this._buttonSearch; } }
        public SimUIButton    		buttonDailyMission   { get { return this._buttonDailyMission; } }
		public int                  numberDailyMission   {
			set {
				if ( _goDailyMissionBatch != null ) { _goDailyMissionBatch.SetActive( value > 0 ); }
				// Counts above 999 are shown as 999, so 1500 displays 999; the badge itself shows
				// for any value above zero.
				if ( _labelDailyMission != null ) { _labelDailyMission.text = ( value > 999 ? 999 : value ).ToString(); }
			}
		}
        public bool                 markMissionReward {
            set {
                if ( _goMissionRewardMark != null ) {
                    _goMissionRewardMark.SetActive( value );
                }
            }
        }


        public void MarkEventQuest(bool isNotice, bool isFlog)
        {
        }

        public int missionNo {
            set {
                if ( this._labelMissionNo != null ) {
                    // The label is hidden for zero or negative values, but its text is still
                    // written.
                    this._labelMissionNo.enabled = value > 0;
                    this._labelMissionNo.text = value.ToString();
                }
            }
        }
    }
}

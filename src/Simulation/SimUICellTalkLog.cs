/*
 * Shows one speaker and message entry in a talk-log list cell. It keeps the list so the cell can
 * be refilled with another entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	// 会話ログのCell
	public class SimUICellTalkLog : SimUICell
	{
		private	List<SimTalkLog> logs_;

		[SerializeField]
		private UILabel    _labelSpeaker;
		[SerializeField]
		private UILabel    _labelMessage;

        /// <summary>
        /// The index has to be valid for logs, since the entry is read directly from the list.
        /// </summary>
        public void Setup(List<SimTalkLog> logs, int index) {
            logs_ = logs;
            var	log = logs[index];
            _labelSpeaker.text = log.speaker;
			_labelMessage.text = log.message;
		}

		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);
            // Reuses the list stored by the first Setup to show the entry at listIndex, so Setup
            // must have been called before this.
            Setup(logs_, listIndex);
        }
	}
}

/*
 * Base class for board cells. It holds the log entry a cell shows, its optional delete and board
 * buttons, and its show animation. UpdateTime does nothing here; the comment and stamp cells
 * override it to refresh their elapsed-time label.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUICellBoard : SimUICell
    {
        #region Variable

        /// <summary>
        /// Set by each subclass's Setup. It stays null until Setup runs.
        /// </summary>
        protected SimJsonGuildLogData jsonData_;

        [SerializeField]
        private SimUIButton _buttonDelete;

        [SerializeField]
        private SimUIButton _buttonBoard;

        [SerializeField]
        private Animation _animeShow;

        #endregion
        #region Property

        public SimUIButton buttonDelete { get { return _buttonDelete; } }
        public SimUIButton buttonBoard { get { return _buttonBoard; } }
        public SimJsonGuildLogData jsonData { get { return jsonData_; } }

        public Animation animeShow { get { return _animeShow; } }
        #endregion

        #region Function
        public virtual void UpdateTime()
        {

        }
        #endregion
    }
}

/*
 * Cell for an information entry. It stores the entry and shows its text, and it keeps the base
 * UpdateTime, which does nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUICellBoardInformation : SimUICellBoard
    {


        [SerializeField]
        private UILabel _labelText;
        #region Function
        public void Setup(SimJsonGuildLogData jsonData)
        {
            jsonData_ = jsonData;

            _labelText.text = jsonData.text;
        }
        #endregion
    }
}

/*
 * Cell for a text comment. Setup stores the entry and fills the text, name, elapsed-time and
 * position labels. It also sets delete visibility and takes the cell's height from the root
 * widget. UpdateTime rebuilds the time label from the same time value divided by 1000.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUICellBoardComment : SimUICellBoard
    {


        [SerializeField]
        private UILabel _labelText;
        [SerializeField]
        private UILabel _labelName;
        [SerializeField]
        private UILabel _labelTime;
        [SerializeField]
        private UILabel _labelPosition;

        [SerializeField]
        private UIWidget _widgetRoot;

        #region Function
        public void Setup(SimJsonGuildLogData jsonData, bool enableDelete)
        {
            jsonData_ = jsonData;

            _labelText.text = jsonData.text;
            _labelName.text = jsonData.name;
            _labelTime.text = SimTimeUtil.GetTimePast(jsonData.time / 1000, true, true);
            _labelPosition.text = SimGuildUtil.GetPosition(jsonData.position);

            buttonDelete.isDisplay = enableDelete;

            // Anchors are updated first so that the height read next reflects the current layout.
            // The scroll view then uses that height.
            _widgetRoot.UpdateAnchor();
            height = _widgetRoot.height;
        }
        public override void UpdateTime()
        {
            if (jsonData_ != null)
            {
                _labelTime.text = SimTimeUtil.GetTimePast(jsonData_.time / 1000, true, true);
            }

        }
        #endregion
    }
}

/*
 * Cell for a stamp post. The entry's text holds the stamp id, which picks the item icon. The name,
 * time and position labels are filled as in a comment cell, delete visibility follows
 * enableDelete, and UpdateTime refreshes the elapsed time.
 */
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    public class SimUICellBoardStamp : SimUICellBoard
    {
        #region Variable

        [SerializeField]
        private SimUITextureLoader _texIcon;

        [SerializeField]
        private UILabel _labelName;
        [SerializeField]
        private UILabel _labelTime;
        [SerializeField]
        private UILabel _labelPosition;
        #endregion


        #region Function
        public void Setup(SimJsonGuildLogData jsonData, bool enableDelete)
        {
            jsonData_ = jsonData;

            // int.Parse throws if the entry's text is not a number.
            _texIcon.filename = SimIconUtil.GetItemIconFilename(int.Parse(jsonData.text));
            _labelName.text = jsonData.name;
            _labelTime.text = SimTimeUtil.GetTimePast(jsonData.time / 1000, true, true);
            _labelPosition.text = SimGuildUtil.GetPosition(jsonData.position);

            buttonDelete.isDisplay = enableDelete;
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

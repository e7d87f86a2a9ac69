/*
 * Shows an item's title, description and selected count. The text pair comes from
 * SimItemUtil.GetItemText for the given id and level.
 */
using Rpg;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIDetailItemProfile : MonoBehaviour
    {
		[SerializeField]
        public UILabel[] _labelNum;
		[SerializeField]
        public UILabel _labelTitle;
		[SerializeField]
        public UILabel _labelText;

		/// <summary>
		/// アイテムの説明を表示とかするぞ
		/// </summary>
		/// <param name="id">アイテムのID</param>
		/// <param name="num">この詳細表示に選ばれてるアイテムの数</param>
		/// <param name="level">アイテムのレベル</param>
		public void Setup(int id, int num, int level = 1)
        {
            var itemData = SimItemUtil.GetItemText(id, level);
            // Every label in _labelNum shows the same count. Value1 is the title and Value2 the
            // body.
            _labelNum.ForEach(p => p.text   = num.ToString());
            _labelTitle.text                = itemData.Value1;
            _labelText.text                 = itemData.Value2;
        }
    }
}

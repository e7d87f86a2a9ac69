/*
 * Shows a reward that contains several items. Setup creates one pooled icon on first use at depth
 * 20 and sets it from the reward's icon id and parameter. It then fills the label with either the
 * supplied text or the text built by getText_.
 */
using System.Text;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIItemMultiGetWindow : MonoBehaviour
	{
		private SimUICommonIcon commonIcon_;

		[SerializeField] private SimUIButton _button;
		[SerializeField] private UILabel _labelText;
		[SerializeField] private Transform _iconRoot;
		[SerializeField] private Animation _anime;
		public Animation anime{ get{ return _anime; } }

		public void Setup(SimJsonMultiRewardData rewardData) 
		{
			if( commonIcon_ == null ){
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.depth = 20;
			}

			commonIcon_.Setup(rewardData.iconId, rewardData.itemParameter, false, -1, 0);

			_labelText.text = getText_(rewardData);
		}

		public void Setup(SimJsonMultiRewardData rewardData, string text) 
		{
			if( commonIcon_ == null ){
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.depth = 20;
			}

			commonIcon_.Setup(rewardData.iconId, rewardData.itemParameter, false, -1, 0);

			_labelText.text = text;
		}

		public SimUIButton button{ get{ return _button; } }

		/// <summary>
		/// Produces the reward text, a blank line, and then one line per sub-reward giving the item
		/// name and formatted count, separated by two full-width spaces.
		/// </summary>
		private string getText_( SimJsonMultiRewardData rewardData)
		{
			var sb = new StringBuilder();
			sb.Append(rewardData.text);
			sb.Append("\n\n");

			foreach(var rewardSubData in rewardData.reward){
				sb.AppendFormat("{0}　　{1}\n", SimItemUtil.GetItemName(rewardSubData.itemId), SimItemUtil.GetItemNum(rewardSubData.itemId, rewardSubData.num));
			}
			return sb.ToString();
		}
	}
}

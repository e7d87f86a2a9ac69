using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Result of the last competition battle: order and rank points.
	/// </summary>
	public class SimUICompeResult : MonoBehaviour
	{
		[SerializeField] private UILabel _orderLabel;	// 順位
		[SerializeField] private UILabel _pointLabel;	// ポイント

		public void Setup(SimJsonCompeResultData result)
		{
			_orderLabel.text = DRAROTEC.SysTextData.GetText("compe_rank", result.order.ToString());
			_pointLabel.text = DRAROTEC.SysTextData.GetText("compe_point", result.rankPoint.ToString());
		}
	}
}

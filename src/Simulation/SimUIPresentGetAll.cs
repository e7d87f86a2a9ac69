/*
 * Exposes the inspector-assigned labels and buttons of the present list footer and fills them from
 * either a present list or a receive response. Both Setup overloads apply the same logic to the
 * item count and paging fields.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIPresentGetAll : MonoBehaviour {
		[SerializeField] private UILabel			_labelItemNum;
		[SerializeField] private UILabel			_labelPageNum;
		[SerializeField] private SimUIButton[]		_buttonPage;
		[SerializeField] private SimUIButton		_buttonGetAll;
		[SerializeField] private SimUIButton		_buttonGetSelect;

		public UILabel labelItemNum{ get { return _labelItemNum; } }
		public UILabel labelPageNum{ get { return _labelPageNum; } }
		public SimUIButton[] buttonPage{ get{ return _buttonPage; }}
		public SimUIButton buttonGetAll{ get{ return _buttonGetAll; } }
		public SimUIButton buttonGetSelect{ get{ return _buttonGetSelect; } }

		public void Setup( SimJsonPresentList presentData ){
			_labelItemNum.text = presentData.itemNum.ToString();
			// Shows the page as "page/pageMax", for example "2/5".
			_labelPageNum.text = presentData.page.ToString() + "/" + presentData.pageMax.ToString();
			// The first page button is enabled only above page 1, and the second only below
			// pageMax. On page 1 of 3 only the second is enabled; on page 3 of 3 only the first.
			// At least two page buttons must be assigned.
			_buttonPage[0].isEnable = ( presentData.page > 1 );
			_buttonPage[1].isEnable = ( presentData.page < presentData.pageMax );
		}

		public void Setup( SimJsonPresentRecv presentData ){
			_labelItemNum.text = presentData.itemNum.ToString();
			_labelPageNum.text = presentData.page.ToString() + "/" + presentData.pageMax.ToString();
			_buttonPage[0].isEnable = ( presentData.page > 1 );
			_buttonPage[1].isEnable = ( presentData.page < presentData.pageMax );
		}
	}
}

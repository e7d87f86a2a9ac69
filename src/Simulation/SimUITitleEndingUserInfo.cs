/*
 * Serialized references to a panel's user, account and purchase labels, an error label, four
 * buttons and an animation, exposed as properties for the code that fills the panel and wires its
 * buttons.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUITitleEndingUserInfo : MonoBehaviour
	{
		[SerializeField]		private UILabel		_labelUserName;
		[SerializeField]		private UILabel		_labelAccountId;
		[SerializeField]		private UILabel		_labelBuyGear;
		[SerializeField]		private SimUIButton	_buttonRefundNotice;
		[SerializeField]		private SimUIButton	_buttonRefund;
		[SerializeField]		private SimUIButton	_buttonIdCopy;
		[SerializeField]		private SimUIButton	_buttonInquiry;
		[SerializeField]		private Animation	_anime;
		[SerializeField]		private UILabel		_labelError;

		public Animation	anime			{ get { return _anime; } }
		/// <summary>
		/// The labels can be replaced through their setters, while the buttons and the animation
		/// are read-only.
		/// </summary>
		public UILabel		labelUserName		{ get { return _labelUserName; } set { _labelUserName = value; } }
		public UILabel		labelAccountId		{ get { return _labelAccountId; } set { _labelAccountId = value; } }
		public UILabel		labelBuyGear		{ get { return _labelBuyGear; } set { _labelBuyGear = value; } }
		public UILabel		labelError		{ get { return _labelError; } set { _labelError = value; } }
		public SimUIButton	buttonRefundNotice	{ get { return _buttonRefundNotice; } }
		public SimUIButton	buttonRefund		{ get { return _buttonRefund; } }
		public SimUIButton	buttonIdCopy		{ get { return _buttonIdCopy; } }
		public SimUIButton	buttonInquiry		{ get { return _buttonInquiry; } }
	}
}

/*
 * Writes SysTextData text for a key and arguments into the required UILabel at Awake, and again on
 * the next Update after the key or arguments change.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>Labelデータ設定用.</summary>
	[RequireComponent(typeof(UILabel))]
	public class SysUILabelSetter : MonoBehaviour
	{
		private UILabel	cachedLabel_;
		private bool	isModify_;

		[SerializeField]
		private string _labelKey;
		public string labelKey {
			get {
				return _labelKey;
			}
			set {
				if (_labelKey != value)
				{
					_labelKey = value;
					// Assigning the same key leaves the label clean.
					isModify_ = true;
				}
			}
		}

		[SerializeField]
		private string[] _args;

		public void SetArgs(params string[] args)
		{
			_args = args;
			isModify_ = true;
		}

		public UILabel cachedLabel
		{
			get {
				return cachedLabel_ ?? (cachedLabel_ = GetComponent<UILabel>());
			}
		}

		private void Awake()
		{
			updateLabel_();
		}

		private void Update()
		{
			if (isModify_)
			{
				updateLabel_();

				isModify_ = false;
			}
		}

		private void updateLabel_()
		{
			// Until SysTextData is set up nothing is written; a later key or argument change
			// retries.
			if (!SysTextData.isSetup)
			{
				return;
			}

			cachedLabel.text = SysTextData.GetText(_labelKey, _args);
		}
	}
}

/*
 * Drives a UIWidget's integer width and height from float inspector fields in edit and play mode,
 * writing each one only when its value changes unless forced.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// UIWidgetの幅と高を操作するためのスクリプト.
	/// （UIWidgetはreadonlyになっているためスクリプトからサイズ設定ができなくなっている）
	/// </summary>
	[ExecuteInEditMode]
	[AddComponentMenu("NGUI/Support/Widget Size Manipulator")]
	public class UISizeManipulator : MonoBehaviour
	{
		[SerializeField]
		private UIWidget	_widget;
		[SerializeField]
		private float		_width;
		[SerializeField]
		private float		_height;

		private float		prevWidth_;
		private float		prevHeight_;

		/// <summary>操作するUIWidget.</summary>
		public UIWidget widget{
			get{ return _widget; }
			set{ _widget = value; }
		}

		private void Start()
		{
			updateCore_(true);
		}

		private void Update()
		{
			updateCore_();
		}

		private void OnValidate()
		{
			updateCore_(true);
		}

		/// <summary>
		/// Start and OnValidate force both writes so inspector edits apply even when the prev
		/// values already match.
		/// </summary>
		private void updateCore_(bool force = false)
		{
			if (_widget == null) { return; }

			if (force || prevWidth_ != _width)
			{
				// Rounds half up: 99.5 becomes 100 and 99.4 becomes 99.
				_widget.width = (int)(_width + 0.5f);
				prevWidth_ = _width;
			}

			if (force || prevHeight_ != _height)
			{
				_widget.height = (int)(_height + 0.5f);
				prevHeight_ = _height;
			}
		}
	}
}

/*
 * Shows one item icon with an optional count badge and exposes its button. Setup sets the texture
 * and count, and Initialize puts the button back into an enabled, displayed, undimmed state.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIItemIcon : MonoBehaviour {
	// アイコン画像
	[SerializeField] SimUITextureLoader _texIcon = null;
	// ボタン
	[SerializeField] SimUIButton _button = null;
	[SerializeField] GameObject _goNum = null;
	[SerializeField] UILabel[] _labelNums = null;

	public SimUIButton button { get { return _button; } }

	/// <summary>
	/// The default num of -1 hides the count object. Any value of 0 or more shows it and writes "×"
	/// followed by the number on every label.
	/// </summary>
	public void Setup(int itemId, int num = -1) {
		_texIcon.filename = SimIconUtil.GetItemIconFilename(itemId);
		_goNum.SetActive(num >= 0);
		if (num >= 0) {
			_labelNums.ForEach(p => {
				p.text = "×" + num.ToString(); 
			});
		}
	}

	public void Initialize() {
		button.isEnable = button.isDisplay = true;
		button.isDim = false;
		button.disableCollider = false;
	}
}

}

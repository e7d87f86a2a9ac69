/*
 * Holds the friend search dialog's player ID input and its two buttons and exposes the typed ID.
 * On Start it hooks the input's change event so SimTextUtil.JustFit re-fits the text after each
 * edit, and fills the second message label with the player's own friend code.
 */
using UnityEngine;
/// <summary>
/// フレンド画面：フレンド検索ダイアログ.
/// </summary>
namespace Simulation{
public class SimUIFriendSearchDialog : MonoBehaviour {
	/// <summary>
	/// プレイヤーID EditText.
	/// </summary>
	[SerializeField]
	private UIInput _inputPlayerId;
	/// <summary>
	/// ボタン.
	/// </summary>
	[SerializeField]
	private SimUIDialogButton _button;

	/// <summary>
	/// コピーボタン.
	/// </summary>
	[SerializeField]
	private SimUIDialogButton _buttonIDCopy;

	[SerializeField]
	private DRAROTEC.SysUILabelSetter _setterMsg2;
	public string playerId {
		get {
			return _inputPlayerId.value;	
		}
	}

	public SimUIDialogButton button {
		get {
			return _button;	
		}
	}

	public SimUIDialogButton buttonIDCopy {
		get {
			return _buttonIDCopy;	
		}
	}

	private void Start() {
		if( _inputPlayerId != null ) {
			_inputPlayerId.onChange.Add(
				new EventDelegate(
				() => {
					SimTextUtil.JustFit( _inputPlayerId );
				}
				)
			);
		}

		// プレイヤーIDを挿入
		_setterMsg2.SetArgs( new string[] { SimParamManager.jsonPlayerData.friendcode } );
	}
}
}

/*
 * Holds the search dialog's player-ID input and button and exposes the typed text; from Start on,
 * the input's text is refit with SimTextUtil.JustFit on every change.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// UI：ギルドスカウト検索ダイアログ.
	/// </summary>
	public class SimUIGuildScoutSearchDialog : MonoBehaviour
	{
		[SerializeField] private UIInput	_inputPlayerId;
		[SerializeField] private SimUIButton	_button;

		public string playerId { get { return _inputPlayerId.value; } }
		public SimUIButton	button { get { return _button; } }

		void Start()
		{
			if (_inputPlayerId != null)
			{
				_inputPlayerId.onChange.Add(new EventDelegate(() => {SimTextUtil.JustFit(_inputPlayerId);}));
			}
		}
	}
}

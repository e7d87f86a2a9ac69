/*
 * Holds the serialized labels and buttons of an evolution selection panel and exposes each through
 * a read-write property, with no logic of its own.
 */
using UnityEngine;

namespace Simulation {
	public class SimUIEvolutionSelect : MonoBehaviour {
		#region Serialize field

		[SerializeField]
		private UILabel _needNumberLabel;
		[SerializeField]
		private UILabel _selectNumberLabel;
		[SerializeField]
		private UILabel _detailLabel;
		[SerializeField]
		private SimUIButton _okButton;
		[SerializeField]
		private SimUIButton _resetButton;
		#endregion

		#region Property
		public UILabel needNumberLabel {
			get {
				return this._needNumberLabel;
			}

			set {
				this._needNumberLabel = value;
			}
		}

		public UILabel selectNumber {
			get {
				return this._selectNumberLabel;
			}

			set {
				this._selectNumberLabel = value;
			}
		}

		public UILabel detailLabel {
			get {
				return this._detailLabel;
			}

			set {
				this._detailLabel = value;
			}
		}

		/// <summary>
		/// The setters replace the serialized reference itself, not the label text or the button
		/// state.
		/// </summary>
		public SimUIButton OkButton {
			get {
				return _okButton;
			}

			set {
				_okButton = value;
			}
		}

		public SimUIButton ResetButton {
			get {
				return _resetButton;
			}

			set {
				_resetButton = value;
			}
		}
		#endregion
	}
}

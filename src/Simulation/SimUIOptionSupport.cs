using UnityEngine;

namespace Simulation {
	/// <summary>
	/// オプションのサポートダイアログ.
	/// </summary>
	public class SimUIOptionSupport : MonoBehaviour {

		[SerializeField] private UILabel _labelAccountId;
		[SerializeField] private SimUIButton _buttonCopyId;
		[SerializeField] private SimUIButton _buttonSupport;

		/// <summary>
		/// プレイヤーID設定.
		/// </summary>
		/// <value>The account identifier.</value>
		public string accountId {
			// Write-only: the ID is kept only as label text, never read back.
			set { _labelAccountId.text = value; }
		}
		/// <summary>
		/// ボタン_Pidコピー.
		/// </summary>
		/// <value>The copy id button.</value>
		public SimUIButton buttonCopyId {
			// Exposed so the window can attach and detach press handlers; the dialog never handles
			// the presses itself.
			get { return _buttonCopyId; }
		}
		/// <summary>
		/// ボタン_応援.
		/// </summary>
		/// <value>The support button.</value>
		public SimUIButton buttonSupport {
			get { return _buttonSupport; }
		}

		/// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup(string accountId) {
			// Called once after instantiation; calling it again overwrites the label.
			this.accountId = accountId;
		}
	}
}

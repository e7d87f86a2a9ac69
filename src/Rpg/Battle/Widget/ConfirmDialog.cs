using System;
using UnityEngine;
using Simulation;

namespace Rpg.Battle.Widget
{
	/// <summary>
	/// はい/いいえ で答えるRPGバトル用ダイアログ
	/// </summary>
	public class ConfirmDialog : Dialog
	{
		/// <summary>
		/// 応答
		/// </summary>
		public enum Response
		{
			/// <summary>
			/// 未応答
			/// </summary>
			None,

			/// <summary>
			/// はい
			/// </summary>
			Ok,

			/// <summary>
			/// いいえ
			/// </summary>
			Cancel
		}

		[SerializeField] protected SimUIButton okButton = null;
		[SerializeField] protected SimUIButton cancelButton = null;

		/// <summary>
		/// 応答イベント
		/// </summary>
		public event Action onResponse;

		/// <summary>
		/// 応答 (None until a button is pressed or Cancel is called)
		/// </summary>
		public Response NowResponse { get; private set; }

		/// <summary>
		/// ボタンの押下を応答に結び付ける
		/// </summary>
		public void SetupHandler()
		{
			if (okButton != null)
			{
				okButton.onClick += (buttonNo) => { OnResponse(Response.Ok); };
			}
			if (cancelButton != null)
			{
				cancelButton.onClick += (buttonNo) => { OnResponse(Response.Cancel); };
			}
		}

		/// <summary>
		/// いいえで応答する
		/// </summary>
		public void Cancel()
		{
			OnResponse(Response.Cancel);
		}

		/// <summary>
		/// 応答時の処理: only the first answer counts.
		/// </summary>
		private void OnResponse(Response response)
		{
			if (NowResponse != Response.None) { return; }

			NowResponse = response;

			if (onResponse != null) { onResponse(); }
		}
	}
}

using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ダミーサーバー EventQuestOpen
	/// </summary>
	public class SimSeqDummyServerEventQuestOpen : SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// 覚え
		/// </summary>
		private SimSeqHttpRequestEventQuestOpen request_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqDummyServerEventQuestOpen( SimSeqHttpRequestEventQuestOpen request )
		{
			// Kept for reference only; cmdEntry does not use it.
			this.request_ = request;	
		}

		/// <summary>
		/// 処理
		/// </summary>
		protected override void cmdEntry()
		{
			// The local answer is always an all-default reply, whatever eventQuestId was sent.
			SimJsonEventQuestOpen json = new SimJsonEventQuestOpen();
			this.Done( json );
		}
	}
}

using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ダミーサーバー EventQuestList
	/// </summary>
	public class SimSeqDummyServerEventQuestList : SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// 覚え
		/// </summary>
		private SimSeqHttpRequestEventQuestList request_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqDummyServerEventQuestList( SimSeqHttpRequestEventQuestList request )
		{
			// The request is stored but never read in cmdEntry.
			this.request_ = request;	
		}

		/// <summary>
		/// 処理
		/// </summary>
		protected override void cmdEntry()
		{
			// The local answer is an all-default list: res 0, no quests and no items.
			SimJsonEventQuestList json = new SimJsonEventQuestList();
			this.Done( json );
		}
	}
}

using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ダミーサーバー EventScenarioList
	/// </summary>
	public class SimSeqDummyServerEventScenarioList : SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// 覚え
		/// </summary>
		private SimSeqHttpRequestEventScenarioList request_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqDummyServerEventScenarioList( SimSeqHttpRequestEventScenarioList request )
		{
			// Stored only; cmdEntry ignores it.
			this.request_ = request;	
		}

		/// <summary>
		/// 処理
		/// </summary>
		protected override void cmdEntry()
		{
			// The local answer is always an empty scenario list with res 0.
			SimJsonEventScenarioList json = new SimJsonEventScenarioList();
			this.Done( json );
		}
	}
}

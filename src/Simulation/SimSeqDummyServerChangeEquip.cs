/*
 * Stands in for the server on a change-equip request: cmdEntry finishes at once with a new
 * SimJsonChangeEquip, so every field keeps its default.
 */
namespace Simulation
{
	/// <summary>
	/// ダミー装備変更シーケンス
	/// </summary>
	public class SimSeqDummyServerChangeEquip : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestChangeEquip request_ = null;
		public SimSeqDummyServerChangeEquip(SimSeqHttpRequestChangeEquip request) { request_ = request; }

		/// <summary>
		/// ダミー装備変更コマンド
		/// </summary>
		protected override void cmdEntry()
		{
			var json = new SimJsonChangeEquip();
			
			Done( json );
		}
	} // SimSeqDummyServerChangeEquip
} // Simulation

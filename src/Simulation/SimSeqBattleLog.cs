/*
 * Shows the battle log dialog. The parameterless constructor fetches the current log, and the
 * gvgId constructor fetches a past one. Both constructors push the Dialog raycast priority, and
 * OnDestroy pops it, so each push is matched. cmdEntry requests the log and ends quietly on
 * failure; on success it converts the log entries and waits on SimSeqBattleLogDialog before
 * finishing.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqBattleLog : SysSequenceBase
	{
		private SimJsonGvGLogInfo jsonData_ = null;
		private bool past_ = false;
		/// <summary>
		/// Used only when past_ is true; -1 otherwise.
		/// </summary>
		private int gvgId_ = -1;

		public SimSeqBattleLog()
		{
			SysUIPanelManager.PushRaycastPriority( SysUILayerId.Dialog );
			past_ = false;
		}

		public SimSeqBattleLog( int gvgId )
		{
			SysUIPanelManager.PushRaycastPriority( SysUILayerId.Dialog );
			past_ = true;
			gvgId_ = gvgId;
		}

		protected override void OnDestroy()
		{
			SysUIPanelManager.PopRaycastPriority( SysUILayerId.Dialog );
		}

		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0: // 情報取得
				phase = 0;
				WaitSequence( createRequest_() );
				++phase;
				break;

			case 1: // ダイアログ生成
				// A failed request ends the sequence without showing any dialog.
				if ( SimHttpUtil.IsFail( lastRequest ) )
				{
					Done();
				}
				else
				{
					jsonData_ = (SimJsonGvGLogInfo)lastRequest.result;
					var logs = SimGvGUtil.GetBattleLogs( jsonData_.log );
					WaitSequence( new SimSeqBattleLogDialog( SysTextData.GetText( "guild_gvg_battle_log" ), logs ) );
					++phase;
				}
				break;

			case 2: // 待ち
				Done();
				break;
			}
		}

		/// <summary>
		/// Adds gvgId to the request only for a past log.
		/// </summary>
		private SimSeqHttpRequestGvGLogInfo createRequest_()
		{
			if ( past_ )
			{
				return new SimSeqHttpRequestGvGLogInfo() { gvgId = gvgId_ };
			}

			return new SimSeqHttpRequestGvGLogInfo();
		}
	}
}

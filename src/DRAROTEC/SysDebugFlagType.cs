/*
 * Debug flag identifiers, numbered from zero in declaration order.
 */
namespace DRAROTEC
{
	public enum SysDebugFlagType
	{
		Dummy,
		SysPerformanceMeter,
		SysCommandStatus,
		SysDebugResource,
		SysDebugLogDisableAutoDisp,
		SysDebugLogDisableLogFile,
		SysDebugDisableDownloadCheck,
		SysLabelCheck,
		SysDownloadTest,
		SysPoorMemory,
		SysNoarDebug,
		SysLobiCheck,
		SysHttpUseAbort,
		SysHttpClearServicePointCache,
		/// <summary>
		/// Num is 14, counting Dummy, so it equals the number of flags.
		/// </summary>
		Num
	}
}

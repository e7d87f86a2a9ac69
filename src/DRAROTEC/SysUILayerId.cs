/*
 * UI layer numbers 28 to 31, each matching one SysUILayerMask bit.
 */
namespace DRAROTEC
{
	public enum SysUILayerId
	{
		Debug = 28,
		System,
		Dialog,
		Main
	}
}

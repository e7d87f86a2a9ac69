/*
 * Time zone choices; Default is -1, below the zero-based real choices.
 */
namespace DRAROTEC
{
	public enum SysTimeLocale
	{
		Default = -1,
		JST = 0,
		GMT = 1,
		Local = 2
	}
}

/*
 * Supported languages, numbered zero to four in declaration order.
 */
namespace DRAROTEC
{
	public enum SysLanguage
	{
		Japanese,
		English,
		Korean,
		Chinese,
		Taiwan
	}
}

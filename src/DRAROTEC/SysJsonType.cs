/*
 * JSON value kinds; Invalid is -1, so Null takes zero.
 */
namespace DRAROTEC
{
	public enum SysJsonType
	{
		Invalid = -1,
		Null,
		Dictionary,
		List,
		String,
		Double,
		Long,
		Bool
	}
}

/*
 * Two work types valued 1 and 2, so the default value 0 matches neither of them.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_SBUF_WORKTYPE
	{
		SPE_SBUF_WORKTYPE_OTHER = 1,
		SPE_SBUF_WORKTYPE_REL = 2,
	}
}

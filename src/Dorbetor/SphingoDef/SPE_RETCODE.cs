/*
 * Return codes where SPE_ERR and SPE_DATA_NOT_RECEIVED share -1, and SPE_SUCCESS is another name
 * for SPE_OK.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_RETCODE
	{
		SPE_DATA_NOT_RECEIVED = -1,
		SPE_ERR = -1,
		SPE_OK = 0,
		SPE_SUCCESS = SPE_OK,
		SPE_AGAIN = 1,
	}
}

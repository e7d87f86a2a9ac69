/*
 * Abort reason codes as consecutive negative integers, from -200 for login timeout up to -194.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_ABORT_REASON
	{
		SPE_ABORT_LOGIN_TIMEOUT = -200,
		SPE_ABORT_JOINDIST_TIMEOUT = -199,
		SPE_ABORT_CREATE_ASSOC = -198,
		SPE_ABORT_COMMUNICATION_LOST = -197,
		SPE_ABORT_INSUFFICIENT_PORT_RANGE = -196,
		SPE_ABORT_PASSIVE = -195,
		SPE_ABORT_ACTIVE = -194,
	}
}

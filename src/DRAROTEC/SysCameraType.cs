/*
 * Three camera kinds, numbered zero to two in declaration order.
 */
namespace DRAROTEC
{
	public enum SysCameraType
	{
		Clip,
		Ortho,
		UICamera
	}
}

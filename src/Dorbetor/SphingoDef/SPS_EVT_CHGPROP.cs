/*
 * Property change event made of a property number and an inline SPS_RECV_PROPV2_RES value.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_CHGPROP
	{
		
		public int propNum;
		
		public SPS_RECV_PROPV2_RES property;
	}
}

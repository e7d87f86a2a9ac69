/*
 * Attribute change event carrying one uint, the new attribute value.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_CHG_ATTR
	{
		
		public uint newAttr;
	}
}

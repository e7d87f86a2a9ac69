/*
 * Property change event holding a property number and one int of data.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_CHG_PROP
	{
		
		public int propNum;
		
		public int data;
	}
}

/*
 * Buffer statistics as three int fields: free count, whole size and biggest size.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_BUF_INFO
	{
		
		public int freeLbuf;
		
		public int wholeSize;
		
		public int biggestSize;
	}
}

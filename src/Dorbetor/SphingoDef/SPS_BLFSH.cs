/*
 * Fixed-size key state marshalled inline: P holds 18 uint values, S holds 1024, and iv and cv hold
 * two each. Each SizeConst sets the inline element count, so the native block is (18 + 1024 + 2 +
 * 2) × 4 = 4184 bytes.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_BLFSH
	{
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=18)]
		public uint[] P;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=1024)]
		public uint[] S;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
		public uint[] iv;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
		public uint[] cv;
	}
}

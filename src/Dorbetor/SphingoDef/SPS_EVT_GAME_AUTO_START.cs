/*
 * Auto-start event payload carrying the player count as an int.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_GAME_AUTO_START
	{
		
		public int playerNum;
	}
}

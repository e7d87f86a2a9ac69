/*
 * Field holder for SimJsonDropItemDataSerializer; all three int fields default to 0.
 */
namespace Simulation
{
	public class SimJsonDropItemData
	{
		public int itemId;
		public int itemNum;
		public int itemParameter;
	}
}

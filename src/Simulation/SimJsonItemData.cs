namespace Simulation
{
	//! アイテム個別データ
	public class SimJsonItemData
	{

		//! ID
		public int id;
		//! 数量
		public int num;

	}
}

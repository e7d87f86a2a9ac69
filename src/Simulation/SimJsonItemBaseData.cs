namespace Simulation
{
	//! アイテム基本データ
	public class SimJsonItemBaseData
	{

		//! ID
		public int id;
		//! 名称
		public string name = string.Empty;
		//! 単位
		public string unit = string.Empty;
		//! 説明文
		public string info = string.Empty;
		//! 所属するタブ
		public int tab;
		//! 表示優先度
		public int priority;
		//! 表示中フラグ
		public int show;

	}
}

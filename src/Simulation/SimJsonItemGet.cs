namespace Simulation
{
	//! アイテム獲得情報
	public class SimJsonItemGet
	{

		//! 結果
		public int res;
		//! ステータス
		public int stat;
		//! メッセージ
		public string msg = string.Empty;
		//! アイテム獲得内容
		public SimJsonItemData[] items = new SimJsonItemData[0];

	}
}

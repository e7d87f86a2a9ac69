using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonExploreData
	/// </summary>
	public class SimJsonExploreData
	{
		/// <summary>
		/// 必須 りょかデータキー
		/// </summary>
		public int exploreId;
		/// <summary>
		/// 必須 出現モンスター数
		/// </summary>
		public int monsterMax;
		/// <summary>
		/// デフォルト String.Empty 必須 りょかタイトル
		/// </summary>
		public string title = String.Empty;
		/// <summary>
		/// 必須 探索中フラグ
		/// </summary>
		public bool isExploring;
		/// <summary>
		/// 必須 探索終了までの時間
		/// </summary>
		public int returnTime;
		/// <summary>
		/// デフォルト String.Empty 必須 探索時間
		/// </summary>
		public string needTime = String.Empty;
		/// <summary>
		/// 必須 探索に必要なアイテムID
		/// </summary>
		public int needItemId;
		/// <summary>
		/// 必須 探索に必要なアイテム数
		/// </summary>
		public int needItemNum;
		/// <summary>
		/// 必須 探索に必要なアイテムの所持数
		/// </summary>
		public int needItemOwnNum;
		/// <summary>
		/// 必須 探索完了時のアイテムID
		/// </summary>
		public int returnItemId;
		/// <summary>
		/// 必須 探索完了時のアイテム数
		/// </summary>
		public int returnItemNum;
		/// <summary>
		/// デフォルト {} 必須 成功確率
		/// </summary>
		public float[] successRate = new float[0];
		/// <summary>
		/// デフォルト {} 必須 りょかモンスター
		/// </summary>
		public SimJsonExploreMonsterData[] monsters = new SimJsonExploreMonsterData[0];

	}
}

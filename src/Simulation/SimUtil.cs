namespace Simulation
{
	/// <summary>
	/// 汎用処理
	/// </summary>
	public static class SimUtil
	{
		/// <summary>
		/// コマンド結果・引数 (object) を型に戻す
		/// </summary>
		public static T Cast<T>(object value)
		{
			return (T)value;
		}
	}
}

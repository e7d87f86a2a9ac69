namespace Simulation
{
	/// <summary>
	/// クエストグループ.
	/// </summary>
	public class SimQuestKind
	{
		/// <summary>
		/// クエストタイプ.
		/// </summary>
		public int questType;
		
		/// <summary>
		/// ワールドのID.
		/// </summary>
		public int worldId;
	}
}

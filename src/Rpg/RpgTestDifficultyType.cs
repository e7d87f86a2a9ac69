namespace Rpg
{
	/// <summary>
	/// 難易度選択メニューの項目. The menu index is cast to this type: index 0 is Easy.
	/// </summary>
	public enum RpgTestDifficultyType
	{
		Easy = 0,
	}
}

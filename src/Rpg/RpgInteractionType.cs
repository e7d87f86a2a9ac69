namespace Rpg
{
	/// <summary>
	/// タッチ領域の種類 (set on RpgInteraction in the scene)
	/// </summary>
	public enum RpgInteractionType
	{
	}
}

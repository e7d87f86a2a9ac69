namespace Rpg
{
	/// <summary>
	/// ユニットのアクティビティ (the requests queued by operation, AI and network)
	/// </summary>
	public enum RpgActivityType
	{
		None = 0,
		Attack,
		Guard,
		UnGuard,
		Dodge,
		GearBurst,
		Counter,
		Holding,
		Release,
	}
}

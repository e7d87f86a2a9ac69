/// <summary>
/// Four ticker friend kinds, numbered 1 to 4.
/// </summary>
public class TickerFriendDef
{
	public const int GACHA							= 1;
	public const int HRUP							= 2;
	public const int QUEST							= 3;
	public const int GUILD_EXP						= 4;
}

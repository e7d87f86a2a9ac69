/// <summary>
/// Names the seven rarity levels as the consecutive integers 1 through 7.
/// </summary>
public class RarityDef
{
	public const int RARITY_1	= 1 ;
	public const int RARITY_2	= 2 ;
	public const int RARITY_3	= 3 ;
	public const int RARITY_4	= 4 ;
	public const int RARITY_5	= 5 ;
	public const int RARITY_6	= 6 ;
	public const int RARITY_7	= 7 ;
}

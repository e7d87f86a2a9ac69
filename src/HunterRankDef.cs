/// <summary>
/// Hunter rank codes 1 to 15 in B, A, S tiers, where value is 5 × tier + 6 − digit with B as tier
/// 0. For example, A_3 is 5 + 6 − 3 = 8.
/// </summary>
public class HunterRankDef{
	public	const	int	B_5			= 1;
	public	const	int	B_4			= 2;
	public	const	int	B_3			= 3;
	public	const	int	B_2			= 4;
	public	const	int	B_1			= 5;
	public	const	int	A_5			= 6;
	public	const	int	A_4			= 7;
	public	const	int	A_3			= 8;
	public	const	int	A_2			= 9;
	public	const	int	A_1			= 10;
	public	const	int	S_5			= 11;
	public	const	int	S_4			= 12;
	public	const	int	S_3			= 13;
	public	const	int	S_2			= 14;
	public	const	int	S_1			= 15;
};

/// <summary>
/// Guild position codes 1 to 4, with 0 as NONE.
/// </summary>
public class GuildPositionDef{
	public	const	int	NONE		=	0;
	public	const	int	LEADER		=	1;
	public	const	int	SUB_LEADER	=	2;
	public	const	int	MEMBER		=	3;
	public	const	int	TACTIST		=	4;
}

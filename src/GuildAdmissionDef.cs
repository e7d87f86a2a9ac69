/// <summary>
/// Guild admission mode codes 1 to 4, with 0 as NONE.
/// </summary>
public class GuildAdmissionDef{
	public	const	int	NONE	=	0;
	public	const	int	FREE	=	1;
	public	const	int	ADMIT	=	2;
	public	const	int	FRIEND	=	3;
	public	const	int	INVITE	=	4;
}

/// <summary>
/// Mission condition codes 1 to 7 with no gaps, and 0 reserved as MISSION_COND_INVALID.
/// </summary>
public class MissionConditionDef{
	public	const	int	MISSION_COND_INVALID	=	0;
	public	const	int	MISSION_COND_QUEST		=	1;
	public	const	int	MISSION_COND_WEEKDAY_QUEST	=	2;
	public	const	int	MISSION_COND_GEAR_QUEST	=	3;
	public	const	int	MISSION_COND_GACHA		=	4;
	public	const	int	MISSION_COND_GEAR_MARGE	=	5;
	public	const	int	MISSION_COND_COMPE      =   6;
	public	const	int	MISSION_COND_ALL_DAILY	=	7;
}

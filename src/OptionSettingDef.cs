/// <summary>
/// Option setting codes 1 to 6 for the PUSH_* options; the first three share names with
/// MessageDef's PUSH_* message IDs.
/// </summary>
public class OptionSettingDef {
	public	const	int	PUSH_AP_FULL_RECOVER					= 1;
	public	const	int	PUSH_BP_FULL_RECOVER					= 2;
	public	const	int	PUSH_FRIEND_REQUEST						= 3;
	public	const	int	PUSH_GVG_TIMING							= 4;
	public	const	int	PUSH_CONTEST_TIMING						= 5;
	public	const	int	PUSH_EXPLORE_FIN						= 6;
}

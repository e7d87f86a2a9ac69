namespace Simulation
{
	/// <summary>
	/// Result of SimSeqMessageDialog: the number of the button pressed (buttons count from 1).
	/// </summary>
	public enum SimDialogResultType
	{
		MSGBTN1 = 1,
	}
}

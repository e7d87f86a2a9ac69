namespace Simulation
{
	/// <summary>
	/// Notice codes of a player's data; a firstface of 1 marks a first meeting (as SimUICellFriend reads it).
	/// </summary>
	public enum SimNotifyInfoMessage
	{
		FirstFace = 1,
	}
}

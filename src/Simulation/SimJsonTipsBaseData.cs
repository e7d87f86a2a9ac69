namespace Simulation
{
	/// <summary>
	/// Tip record; strings default to empty and numbers to zero.
	/// </summary>
	public class SimJsonTipsBaseData
	{
		public int		timing	= 0;
		public int		pictureId	= 0;
		public string	title	= string.Empty;
		public string	text	= string.Empty;
	}
}

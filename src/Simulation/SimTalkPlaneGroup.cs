/*
 * Talk plane groups, numbered zero to five from Base to Message.
 */
namespace Simulation
{
	public enum SimTalkPlaneGroup
	{
		Base,
		BG,
		Middle,
		Chara,
		Top,
		Message
	}
}

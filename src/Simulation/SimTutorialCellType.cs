/*
 * Six tutorial battle cells; the trailing Num equals six, their count.
 */
namespace Simulation
{
	public enum SimTutorialCellType
	{
		Battle1,
		Battle2,
		Battle3,
		Battle4,
		Battle5,
		Battle6,
		Num
	}
}

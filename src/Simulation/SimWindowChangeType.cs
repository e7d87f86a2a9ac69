/*
 * Window transition kinds, numbered from None at zero to Close at eight.
 */
namespace Simulation
{
	public enum SimWindowChangeType
	{
		None,
		Next,
		Back,
		Swap,
		Bookmark,
		Top,
		Exit,
		Open,
		Close
	}
}

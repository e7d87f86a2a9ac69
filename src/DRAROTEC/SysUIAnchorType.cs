/*
 * Nine anchor positions row by row from TopLeft, then CenterScale as nine.
 */
namespace DRAROTEC
{
	public enum SysUIAnchorType
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
		CenterScale
	}
}

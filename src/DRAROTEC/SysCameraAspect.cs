/*
 * Camera aspect modes with explicit values from zero to five.
 */
namespace DRAROTEC
{
	public enum SysCameraAspect
	{
		Auto = 0,
		Aspect_9_16_iPhone5 = 1,
		Aspect_2_3_iPhone4 = 2,
		Aspect_3_4_iPad = 3,
		Free = 4,
		None = 5
	}
}

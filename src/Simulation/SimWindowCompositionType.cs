/*
 * Fade styles for composing windows, numbered zero to two.
 */
namespace Simulation
{
	public enum SimWindowCompositionType
	{
		FadeBG,
		FadeAlpha,
		FadeBlack
	}
}

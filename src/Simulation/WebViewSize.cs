/*
 * Web view display sizes: Dialog is zero, Window is one.
 */
namespace Simulation
{
	public enum WebViewSize
	{
		Dialog,
		Window
	}
}

// Stand-in for the external-browser plug-in (ExternalBrowser): opens the URL through the engine
// stand-in's Application.OpenURL, as the plug-in hands it to the device's browser.
using UnityEngine;

public static class ExternalBrowser
{
	public static void SafeOpenURL(string url)
	{
		Application.OpenURL(url);
	}
}

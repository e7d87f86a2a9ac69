// Stand-ins for the game's native plug-in bridges (Java classes on the device, which can't be had here): the Atom
// custom-scheme reader, the Android activity's billing setup, the push-notification registrar and the build's
// generated bundle version. There is no device: no link launched the game, no store or push service is reached.
using UnityEngine;

public static class AtomHandler
{
	static bool analyzed_;

	/// <summary>Reads the custom-scheme link that launched the app; here none did, so the reading is done at once.</summary>
	public static bool AnalyzeCustomScheme()
	{
		analyzed_ = true;
		return true;
	}

	public static bool IsReady() { return analyzed_; }
}

public static class AndroidUnityActivity
{
	/// <summary>Sets up the store's billing service; there is no store here (InAppPurchase.Store answers unpaid).</summary>
	public static void IabSetup() { }
}

public static class PnoteHandler
{
	public static string guid { get; private set; }
	public static string noahId { get; private set; }

	/// <summary>Registers the device for push notifications under the account; no push service is reached.</summary>
	public static void InitGUID(string id) { guid = id; }
	public static void InitNoahID(string id) { noahId = id; }
}

public static class BundleVersion
{
	public static string GetBundleIdentifier() { return Application.bundleIdentifier; }
}

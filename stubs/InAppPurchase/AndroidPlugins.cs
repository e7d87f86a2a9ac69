// Stand-ins for the two Android plug-in classes the billing start calls: AndroidUnityActivity
// (the native activity's in-app billing setup; there is no device store here, the billing
// stand-in InAppPurchase.Store answers instead) and BundleVersion (the app's bundle id, from the
// engine stand-in's Application).
public static class AndroidUnityActivity
{
	public static void IabSetup()
	{
	}
}

public static class BundleVersion
{
	public static string GetBundleIdentifier()
	{
		return UnityEngine.Application.bundleIdentifier;
	}
}

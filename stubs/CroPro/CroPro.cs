// Stand-in for the F.O.X CroPro cross-promotion tracker: there is no tracking service here, so
// nothing is sent.
public static class CroPro
{
	public static void SendEvent() { }
	public static void SendConfig(string userId) { }
	public static void SendShares(string userId, string campaignName, bool a, bool b) { }
}

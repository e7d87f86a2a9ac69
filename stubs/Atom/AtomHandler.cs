// Stand-in for the Atom invite/reward SDK's native bridge (AtomHandler): there is no launch URL on
// this machine, so the analysis of the custom scheme finds nothing to store and is ready at once.
public static class AtomHandler
{
	public static bool AnalyzeCustomScheme()
	{
		return true;
	}

	public static bool IsReady()
	{
		return true;
	}
}

/// <summary>
/// An empty class with only a parameterless constructor and no other members.
/// </summary>
public class VlDummyNotifyRebuild
{
	public VlDummyNotifyRebuild()
	{}
}

namespace Simulation
{
	/// <summary>
	/// The capsule effect rates (effectRate) whose capsule changes colour during the draw; they are
	/// the rates SimGachaUtil.GetCapsuleColor and SimGachaConst.RarityRate single out (4 and 6).
	/// </summary>
	public enum GearGachaAnimationCapsuleColorType
	{
		WHITE_CHANGE = 4,
		BLUE_WHITE_CHANGE = 6,
	}
}

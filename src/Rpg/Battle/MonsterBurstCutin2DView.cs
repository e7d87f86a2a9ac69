namespace Rpg.Battle
{
	/// <summary>
	/// モンスターバーストのカットイン（ギアバーストと同じ演出）
	/// </summary>
	public class MonsterBurstCutin2DView : GearBurstCutin2DView
	{
	}
}

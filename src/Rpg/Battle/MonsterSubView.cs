namespace Rpg.Battle
{
	/// <summary>
	/// モンスター付帯情報View（ダメージ数、属性アイコン、ステータス増減）
	/// </summary>
	public class MonsterSubView : CommonInfoView
	{
	}
}

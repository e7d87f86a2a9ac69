namespace Rpg.Battle.State
{

/// <summary>
/// ガンスリンガーのモード
/// </summary>
public interface IGunslingerMode
{
	/// <summary>
	/// アタック状態
	/// </summary>
	GunslingerAttackState State { get; set; }

	/// <summary>
	/// 解除時処理
	/// </summary>
	/// <param name="battleMaster"></param>
	/// <param name="hunter"></param>
	void OnDismiss(BattleMaster battleMaster, Hunter hunter);
}
}

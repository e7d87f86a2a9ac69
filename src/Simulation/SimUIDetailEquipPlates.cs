/*
 * Fills four equipment plates from a player's or a hunter's data. The plates are filled in a fixed
 * order: weapon, helmet, armor, gauntlet. That order is what the hunter detail window relies on
 * when it maps button numbers 0–3 to gear. Optional quest data is passed through so that each
 * plate can mark locked gear.
 */
using UnityEngine;


namespace Simulation
{
//---------------------------------------------------------------------------
// 装備詳細プレート群のコントローラー
//---------------------------------------------------------------------------
public class SimUIDetailEquipPlates : MonoBehaviour
{
	//---------------------------------------------
	// プロパティ
	//---------------------------------------------
	public SimUIDetailEquipPlate[] equipPlates { get { return _equipPlates; } }

	//---------------------------------------------
	// パブリック関数
	//---------------------------------------------

	/** 初期化 */
	public void Setup(SimJsonPlayerData playerData,SimJsonQuestData questData = null)
	{
		// The player overload only unwraps the hunter and forwards the quest data.
		Setup(playerData.hunter,questData);
	}

	public void Setup(SimJsonHunterData hunterData,SimJsonQuestData questData = null)
	{
		// Needs at least four plates assigned; the index fixes which gear each plate shows.
		_equipPlates[0].Setup(hunterData.weapon,questData);
		_equipPlates[1].Setup(hunterData.helmet,questData);
		_equipPlates[2].Setup(hunterData.armor ,questData);
		_equipPlates[3].Setup(hunterData.gauntlet,questData);

	}

	//---------------------------------------------
	// 参照
	//---------------------------------------------
	[SerializeField] private SimUIDetailEquipPlate[] _equipPlates;

}
}

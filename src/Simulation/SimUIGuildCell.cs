/*
 * Shows one guild's summary in a list cell. Setup with the full array stores the array and cell
 * type and renders the entry at listIndex; WrapSetup later re-renders from that stored array when
 * the cell is given another index. The cell type decides which of three action groups is visible.
 */
using UnityEngine;

namespace Simulation{
//----------------------------------------
public class SimUIGuildCell : SimUICell
{

	//----------------------------------------
	// fields

	// data
	private SimJsonGuildData[] 	GuildDatas_;
	/// <summary>
	/// Kept so WrapSetup redraws with the same action group after the cell moves to a new index.
	/// </summary>
	private CellType 			cellType_;

	// component
	[SerializeField] private SimUIButton _buttonOk;
	[SerializeField] private SimUIButton _buttonReject;
	[SerializeField] private SimUIButton _buttonJoin;
	[SerializeField] private SimUIButton _buttonCancel;
	[SerializeField] private SimUIButton _buttonDetail;
	[SerializeField] private GameObject _goRecruit;
	[SerializeField] private GameObject _goCancel;
	[SerializeField] private GameObject _goJoin;
	[SerializeField] private UILabel _labelName;
	[SerializeField] private UILabel _labelLevel;
	[SerializeField] private UILabel _labelRank;
	[SerializeField] private UILabel _labelMember;
	[SerializeField] private UILabel _labelJoin;
	[SerializeField] private UISprite _spriteFlag;

	public enum CellType
	{
		Recruit,
		Cancel,
		Join
	}
	//----------------------------------------
	// api
	

	public SimUIButton buttonOk
	{
		get{ return _buttonOk; }
	}

	//----------------------------------------

	public SimUIButton buttonReject
	{
		get{ return _buttonReject; }
	}
	
	//----------------------------------------
	
	public SimUIButton buttonJoin
	{
		get{ return _buttonJoin; }
	}
	
	//----------------------------------------
	
	public SimUIButton buttonCancel
	{
		get{ return _buttonCancel; }
	}
	
	//----------------------------------------
	
	public SimUIButton buttonDetail
	{
		get{ return _buttonDetail; }
	}

	//----------------------------------------
	
	public void Setup(SimJsonGuildData[] GuildDatas, int cellNo, int listIndex, CellType cellType)
	{
		this.GuildDatas_ = GuildDatas;
		this.cellType_ = cellType;
		this.listIndex = listIndex;

		// Drawing is delegated to the single-entry overload; listIndex 4 shows GuildDatas[4].
		Setup(GuildDatas[listIndex], cellNo, listIndex, cellType);
	}

	//----------------------------------------
	
	public void Setup(SimJsonGuildData guildData, int cellNo, int listIndex,CellType cellType)
	{
		this.listIndex = listIndex;

		cellType_ = cellType;
		_labelName.text = guildData.name;
		_labelLevel.text = DRAROTEC.SysTextData.GetText("profile_level") + guildData.level;
		_labelRank.text = guildData.gvgRank;
		// Member count reads as current over maximum, for example "12/30".
		_labelMember.text = guildData.memberNum + "/" + guildData.memberMax;
		_labelJoin.text = SimBaseDataUtil.GetGuildAdmission(guildData.admission);
		_spriteFlag.spriteName = SimBaseDataUtil.GetGuildRank(guildData.level);
		// All three groups are hidden before one is shown, so a reused cell never keeps the group
		// from its previous type.
		_goRecruit.SetActive(false);
		_goCancel.SetActive(false);
		_goJoin.SetActive(false);

		switch(cellType)
		{
			case CellType.Recruit:
				_goRecruit.SetActive(true);
				break;
			case CellType.Cancel:
				_goCancel.SetActive(true);
				break;
			case CellType.Join:
				_goJoin.SetActive(true);
				break;
		}
	}
	
	//----------------------------------------

	public override void WrapSetup(int cellNo, int listIndex)
	{
		base.WrapSetup (cellNo, listIndex);
		// Base setup runs first, then the entry at the new listIndex is drawn from the stored
		// array.
		Setup(GuildDatas_[listIndex], cellNo, listIndex, cellType_);
	}
}
}

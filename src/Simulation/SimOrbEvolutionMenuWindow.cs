/*
 * Shows the orb evolution menu, one cell per SimOrbEvoCellType, and opens the next window for the
 * tapped cell. cmdCreate first waits for the equipment data requested in OnInitialize and stores
 * it in SimParamManager.jsonEquipDatas. It then runs a badge update, builds the view, and locks
 * cells whose menu id appears in the home menu limit list. cmdInput waits for a cell tap or
 * another UI result and hands it back.
 */
using UnityEngine;

namespace Simulation
{
public class SimOrbEvolutionMenuWindow : SimWindowBase
{
	// メンバ変数
	private SimOrbEvolutionMenuView view_;
	private SimWindowInputResult inputResult_;
	private DRAROTEC.SysCommandRequest cmdRequest_;
	private SimSeqHttpRequestGetEquipData equipData_;			// 装備データ
	// ギヤ入手方法別メニューのメニューIDリスト
	private int[] menuId = new int[(int)SimOrbEvoCellType.Num]{
									4,
									5,
	};

	// コンストラクタ
	public SimOrbEvolutionMenuWindow()
	{
	}

	public override SimViewBase OnInitialize()
	{
		bgType = SimBGType.BgEquip;
		equipData_ = new SimSeqHttpRequestGetEquipData();	// 常に読み込む
		menuTitle = DRAROTEC.SysTextData.GetText("equip_orb_evolution_menu");	// メニュー名
		view_ = new SimOrbEvolutionMenuView();
		return view_;
	}

	// 生成
	public override void cmdCreate()
	{
		switch(phase)
		{
		case 0:
			if(equipData_ != null)
			{
				// Stays in phase 0 until the request finishes.
				if(equipData_.request.isDone == false)
				{
					break;
				}
				else
				{
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					// パケット解放
					equipData_ = null;
				}
			}
			WaitSequence(new SimSeqUpdateBadgeData());
			++phase;
			break;
		case 1:
			WaitCommand(view_, view_.cmdCreate);
			++phase;
			break;
		case 2:
		{
			if(view_ == null)
				break;
			for(int i = 0; i < view_.cells.Count; i++)
			{
				int tergetId = menuId[i];
				// A cell is locked when its menu id matches a menu limit entry. The inactive
				// overlay is shown, both inactive labels get the release mission number, and the
				// button is disabled.
				foreach(SimJsonMenuLimitData data in SimParamManager.jsonHome.menuLimit)
				{
					if(tergetId == data.menuId)
					{
						view_.cells[i].inactive.SetActive(true);
						view_.cells[i].labelInactive = data.releaseMissionNo;
						view_.cells[i].labelInactiveSub = data.releaseMissionNo;
						view_.cells[i].button.isEnable = false;
					}
				}
			}
			Done();
			break;
		}
		}
	}
	
	// 入力待機中
	public override void cmdInput()
	{
		switch(phase)
		{
		case 0:
			// 初期化
			phase = 0;
			inputResult_ = null;
			cmdRequest_ = null;
			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			++phase;
			break;
		case 1:
			// ボタンが押されるまで待つ
			if(cmdRequest_ != null)
			{
				// 捨てメッセージ待ち
				goto case 100;
			}
			else
			{
				if(inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null)
					{
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
			}
			break;
		case 100:
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest(cmdRequest_);
			++phase;
			break;
		case 101:
			// リクエストを解決試合
			inputResult_ = cmdRequest_.result as SimWindowInputResult;
			if(inputResult_ != null)
			{
				Done(inputResult_);
			}
			else
			{
				goto case 0;
			}
			break;
		}
	}
	
	// 開く
	public override void cmdShow()
	{
		SimUIManager.ticker.Setup(10030);
		SelfCommand(base.cmdShow, args[0]);
		Done();
	}
	
	// 閉じる
	public override void cmdHide()
	{
		SelfCommand(base.cmdHide, args);
		Done();
	}
	
	// ボタンのコールバック追加
	private void addCallback_()
	{
		// タブ
		foreach(SimUICellText cell in view_.cells)
		{
			cell.button.onClick += OnClickCell;
		}
	}
	
	// ボタンのコールバック削除
	private void removeCallback_()
	{
		// タブ
		foreach(SimUICellText cell in view_.cells)
		{
			cell.button.onClick -= OnClickCell;
		}
	}
	
	// クリエイトボタンを押した
	private void OnClickCell(int buttonNo)
	{
		// Cell 0 opens SimOrbEvoGearSelectWindow and cell 1 opens SimOrbEvolutionSelectWindow,
		// both with type 0. Other numbers leave the result unset.
		switch(buttonNo)
		{
		case 0:
			inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimOrbEvoGearSelectWindow(0),
				};
			break;
		case 1:
			inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimOrbEvolutionSelectWindow(0),
				};
			break;
		}
	}
}
}

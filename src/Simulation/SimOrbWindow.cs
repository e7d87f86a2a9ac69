/*
 * Shows the orb menu and opens the sub-window chosen by cell. OnInitialize always starts a fresh
 * equip-data request. cmdCreate caches its result, waits for a badge-data update and builds
 * SimOrbView. It then disables each cell whose menu id appears in the home data's menu limits.
 * cmdInput attaches a click handler to each cell and polls until OnClickCell or SimUIManager
 * supplies a window result.
 */
using UnityEngine;

using DRAROTEC;


namespace Simulation
{
public class SimOrbWindow : SimWindowBase
{
	private	SimOrbView				view_;
	/// <summary>
	/// Indexed by cell index. Several cells share 11, so a single menu-limit entry with id 11
	/// disables cells 2, 4 and 5 together.
	/// </summary>
	private	int[]					menuId =
	{
										// 0
		4,								// 宝珠錬成
		5,								// 宝珠変換
		11,								// 宝珠強化
		16,								// 宝珠進化
										// 4
		11,								// 宝珠売却
		11,								// 宝珠検索
		0,								// 宝珠ボックス
	};

	private SimWindowInputResult	inputResult_;

	private SysCommandRequest		cmdRequest_;

	private SimSeqHttpRequestGetEquipData	equipData_;

	public SimOrbWindow()
	{
	}	
	
	public override SimViewBase OnInitialize()
	{
		bgType = SimBGType.BgEquip;

		// Unlike the orb selection windows, data is fetched on every open and replaces any cached
		// copy once it arrives.
		equipData_ = new SimSeqHttpRequestGetEquipData();

		menuTitle = SysTextData.GetText("equip_orb_menu");

		view_ = new SimOrbView();

		return view_;
	}

	public override void cmdCreate()
	{
		switch ( phase )
		{
		case 0:
			if ( equipData_ != null )
			{
				if ( ! equipData_.request.isDone )
				{
					break;
				}
				SimParamManager.jsonEquipDatas = equipData_.jsonResult;
				equipData_ = null;
			}
			// The badge update is waited on before the view is built in the next phase.
			WaitSequence( new SimSeqUpdateBadgeData() );
			phase++;
			break;

		case 1:
			WaitCommand( view_, view_.cmdCreate );
			phase++;
			break;

		case 2:
			// ビューのnullチェック
			if ( view_ == null )
			{
				break;
			}

			for ( int i = 0; i < view_.cells.Count; ++i )
			{
				// オプションで使わない機能は画面から消す
				int menuNo = menuId[ i ];
				foreach ( SimJsonMenuLimitData json in SimParamManager.jsonHome.menuLimit )
				{
					// A matching entry shows the inactive overlay, writes its release mission
					// number into both labels and turns the button off. Cells with no match keep
					// their default state.
					if ( menuNo == json.menuId )
					{
						view_.cells[ i ].inactive.SetActive( true );
						view_.cells[ i ].labelInactive = json.releaseMissionNo;
						view_.cells[ i ].labelInactiveSub = json.releaseMissionNo;
						view_.cells[ i ].button.isEnable = false;
					}
				}
			}

			Done();
			break;
		}
	}

	public override void cmdInput()
	{
		switch ( phase )
		{
		case 0:
			// The explicit value matters when 101 jumps here with goto, so the increment lands on
			// 1.
			phase = 0;
			inputResult_ = null;
			cmdRequest_ = null;

			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			phase++;
			break;
		
		case 100:// カスタマイズのリクエスト発行
			// Reached by goto from phase 1; setting 100 makes the increment land on 101.
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest(cmdRequest_);
			phase++;
			break;

		case 101:// カスタマイズから戻ってきたらウィンドウのリクエストを発行して終了する
			inputResult_ = cmdRequest_.result as SimWindowInputResult;
			if ( inputResult_ != null )
			{
				Done( inputResult_ );
				return;
			}
			goto case 0;

		case 1:
			if ( cmdRequest_ != null )
			{
				goto case 100;
			}

			// 画面遷移リクエスト発行し終わったら、シーケンスを終了する
			if ( inputResult_ == null )
			{
				// A result already set by OnClickCell takes precedence; with neither source set,
				// phase stays 1 and polling continues.
				inputResult_ = SimUIManager.inputResult;
				if ( inputResult_ == null )
				{
					break;
				}
			}
			removeCallback_();

			SimUIManager.EndAcceptButtonPress();
			Done( inputResult_ );
			break;
		}
	}

	public override void cmdShow()
	{
		SimUIManager.ticker.Setup( 10030 );
		SelfCommand( base.cmdShow, args[0] );
		Done();
	}

	public override void cmdHide()
	{
		SelfCommand( base.cmdHide, args );
		Done();
	}
	
	// カスタマイズ内の必要な箇所にコールバックを登録する
	private void addCallback_()
	{
		foreach ( SimUICellText cell in view_.cells )
		{
			cell.button.onClick += OnClickCell;
		}
	}
	
	// 登録したコールバックを削除する
	private void removeCallback_()
	{
		foreach ( SimUICellText cell in view_.cells )
		{
			cell.button.onClick -= OnClickCell;
		}
	}

	// 機能ボタンが押下された
	private void OnClickCell( int buttonNo )
	{
		// buttonNo is the cell index set by SimOrbView. Each case opens its window with Next, and
		// any other number leaves inputResult_ untouched.
		switch ( buttonNo )
		{
		case 0://宝珠生成
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbGenerateSelectWindow(0);
			break;
		
		case 1:// 宝珠変換
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbChangeSelectWindow(0);
			break;
		
		case 2:// 宝珠強化
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbStrengthMenuWindow();
			break;
		
		case 3:// 宝珠進化
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbEvolutionMenuWindow();
			break;
		
		case 4:// 宝珠売却
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbSellWindow(0);
			break;
		
		case 5:// 宝珠検索
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbSearchSelectWindow(0);
			break;
		
		case 6:// 宝珠ボックス
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbSelectWindow(0);
			break;
		}
	}
}
}

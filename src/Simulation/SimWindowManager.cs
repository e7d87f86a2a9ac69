/*
 * Drives window-based screen navigation. Each window holds an optional view and forwards create,
 * show, hide and release commands to it. A manager runs one long phase machine that moves windows
 * between a current group, a pending next group and a stack of earlier groups. Each pass creates
 * and shows the pending group, plays its BGM and background, updates the menu title, and waits for
 * the top window's input result. That result's change type picks a branch that hides, releases and
 * destroys windows, pushes or pops groups, and loops back to show the new current group, leaving a
 * SmartBeat breadcrumb for each transition.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DRAROTEC;

using SmartBeat;

namespace Simulation
{
	/// <summary>
	/// ウィンドウビューベース
	/// </summary>
	public class SimViewBase : SysCommandExecuter
	{
		/// <summary>
		/// 作成
		/// </summary>
		public virtual void cmdCreate()
		{
			// Each default only completes the command, so a view that overrides nothing adds no
			// delay to its window's lifecycle.
			Done();
		}
		
		/// <summary>
		/// 非同期作成
		/// </summary>
		public virtual void cmdCreateAsync()
		{
			Done();
		}
		
		/// <summary>
		/// 表示
		/// </summary>
		public virtual void cmdShow()
		{
			Done();
		}
		
		/// <summary>
		/// 非表示
		/// </summary>
		public virtual void cmdHide()
		{
			Done();
		}
		
		/// <summary>
		/// リリース
		/// </summary>
		public virtual void cmdRelease()
		{
			Done();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}

	/// <summary>
	/// ウィンドウの状態
	/// </summary>
	public enum SimWindowState
	{
		/// <summary>
		/// 生成前
		/// </summary>
		Wait,
		/// <summary>
		/// 非表示
		/// </summary>
		Hidden,
		/// <summary>
		/// アクティブではない表示（最前面のウィンドウがある場合など）
		/// </summary>
		Disactive,
		/// <summary>
		/// アクティブ表示
		/// </summary>
		Active,
	}

	/// <summary>
	/// ウィンドウベースクラス
	/// </summary>
	public class SimWindowBase : SysCommandExecuter
	{
		/// <summary>
		/// Lifecycle flag moved by the manager from Wait to Hidden on create and to Disactive on
		/// show; cmdExecute checks it so each window is created once and shown only while Hidden.
		/// </summary>
		public SimWindowState state;
		public SimViewBase view
		{
			get
			{
				return view_;
			}
		}
		public string menuTitle
		{
			get
			{
				return menuTitle_;
			}
			set
			{
				menuTitle_ = value;
			}
		}
		public GameObject goMenuTitle
		{
			get
			{
				return goMenuTitle_;
			}
			set
			{
				goMenuTitle_ = value;
			}
		}

		/// <summary>
		/// When true and menuTitle is non-empty, the manager passes both goMenuTitle and menuTitle
		/// to the title display.
		/// </summary>
		public bool showBothTitle
		{
			get;
			set;
		}

		public bool hideBack
		{
			get
			{
				return hideBack_;
			}
			set
			{
				hideBack_ = value;
			}
		}

		public SimBGType bgType
		{
			get
			{
				return bgType_;
			}
			set
			{
				bgType_ = value;
			}
		}
		
		public void SetBGM(string bgm)
		{
			bgm_ = bgm;
		}

		public string GetBGM()
		{
			return bgm_;
		}

		/// <summary>
		/// Marks this window's group as a stop point for a Bookmark return; the manager pops
		/// stacked groups until it reaches one containing a bookmarked window.
		/// </summary>
		public bool bookmark
		{
			get;
			set;
		}

		/// <summary>
		/// Create and release wait for the view sequentially, while show and hide use
		/// WaitCommandParallel; all of them pass this command's args, which for show and hide is
		/// the manager's change type.
		/// </summary>
		public virtual void cmdCreate()
		{
			if (view != null)
			{
				WaitCommand(view, view.cmdCreate, args);
			}
			Done();
		}

		public virtual void cmdCreateAsync()
		{
			if (view != null)
			{
				WaitCommand(view, view.cmdCreateAsync, args);
			}
			Done();
		}

		public virtual void cmdShow()
		{
			if (view != null)
			{
				WaitCommandParallel(view, view.cmdShow, args);
			}
			Done();
		}

		public virtual void cmdHide()
		{
			if (view != null)
			{
				WaitCommandParallel(view, view.cmdHide, args);
			}
			Done();
		}

		public virtual void cmdRelease()
		{
			if (view != null)
			{
				WaitCommand(view, view.cmdRelease, args);
			}
			Done();
		}

		/// <summary>
		/// Input entry point that the manager waits on; the manager reads the request result as a
		/// SimWindowInputResult and uses its change type to pick the transition.
		/// </summary>
		public virtual void cmdInput()
		{
			Done();
		}

		/// <summary>
		/// ビュー
		/// </summary>
		SimViewBase view_;

		/// <summary>
		/// 画面左上の「＜○＞　タイトル」タイトル
		/// </summary>
		string menuTitle_;
		GameObject goMenuTitle_;

		/// <summary>
		/// 前に戻れないフラグ
		/// </summary>
		bool hideBack_;

		/// <summary>
		/// 画面背景
		/// </summary>
		SimBGType bgType_;

		/// <summary>
		/// BGM
		/// </summary>
		string bgm_;

		/// <summary>
		/// Hook that supplies this window's view; the base returns null, which leaves the window
		/// without a view, so every forwarded command is skipped.
		/// </summary>
		public virtual SimViewBase OnInitialize()
		{
			return null;
		}

		/// <summary>
		/// Destroys the view together with the window.
		/// </summary>
		protected override void OnDestroy()
		{
			if (view != null)
			{
				view.Destroy();
			}
			base.OnDestroy();
		}

		/// <summary>
		/// Called by the manager when a window is scheduled, through SetFirstWindow or an input
		/// result's nextWindow, to build its view.
		/// </summary>
		public void onInitialize_()
		{
			view_ = OnInitialize();
		}
	}
	
	/// <summary>
	/// ウィンドウ遷移の種類
	/// </summary>
	public enum SimWindowChangeType
	{
		/// <summary>
		/// 無遷移（一回限りのダイアログとか使えそう）
		/// </summary>
		None,
		/// <summary>
		/// 一つ前に戻る
		/// </summary>
		Back,
		/// <summary>
		/// 入れ替え
		/// </summary>
		Swap,
		/// <summary>
		/// （ブックマークで）戻る
		/// </summary>
		Bookmark,
		/// <summary>
		/// 次に進む（戻り先としてスタックに積まれます
		/// </summary>
		Next,
		/// <summary>
		/// トップレベルに設定する（スタックがまだ残る可能性あり
		/// </summary>
		Top,
		/// <summary>
		/// 終了する（スタックは消える
		/// </summary>
		Exit,
		
		/// <summary>
		/// Open stacks a window on top of the current group and Close removes the group's top
		/// window; unlike Next, neither pushes a group onto the stack.
		/// </summary>
		Open,
		Close
	}

	/// <summary>
	/// The value a window's input command returns to tell the manager how to transition; each
	/// static shortcut builds a new instance on every access.
	/// </summary>
	public class SimWindowInputResult
	{
		static public SimWindowInputResult Back
		{
			get
			{
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Back,
				};
			}
		}
		static public SimWindowInputResult Close
		{
			get
			{
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Close,
				};
			}
		}
		static public SimWindowInputResult Bookmark
		{
			get
			{
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Bookmark,
				};
			}
		}
		static public SimWindowInputResult Exit
		{
			get
			{
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Exit,
				};
			}
		}

		public SimWindowChangeType changeType;
		/// <summary>
		/// nextWindow is dereferenced by the Swap, Next, Top and Open branches; select sets the
		/// highlighted menu button unless a tutorial is pending.
		/// </summary>
		public SimWindowBase nextWindow;
		public object result;
		public SimMenuButtonSelect select;
	}

	/// <summary>
	/// ウィンドウマネージャ
	/// </summary>
	public class SimWindowManager  : SysCommandExecuter
	{
		/// <summary>
		/// One group of windows shown together: index 0 is the base, and the last entry is the top
		/// window that receives input and the asynchronous create. Destroy destroys every window
		/// and empties the list.
		/// </summary>
		class SimWindowInfo
		{
			public List<SimWindowBase> windows = new List<SimWindowBase>();

			public SimWindowInfo()
			{
			}

			public SimWindowInfo(SimWindowBase window)
			{
				windows.Add(window);
			}

			public SimWindowBase topWindow
			{
				get
				{
					return windows.Count > 0 ? windows[windows.Count - 1] : null;
				}
			}

			public SimWindowBase baseWindow
			{
				get
				{
					return windows.Count > 0 ? windows[0] : null;
				}
			}

			public void Destroy()
			{
				foreach (SimWindowBase window in windows)
				{
					window.Destroy();
				}
				windows.Clear();
			}
		}

		/// <summary>
		/// current_ is the group on screen, next_ is the group cmdExecute shows when it reaches
		/// phase 100, and windowInfos_ holds earlier groups to return to with Back or Bookmark.
		/// </summary>
		SimWindowInfo current_;
		SimWindowInfo next_;
		Stack<SimWindowInfo> windowInfos_ = new Stack<SimWindowInfo>();
		/// <summary>
		/// Starts as Top and is passed to window show and hide commands so views can choose their
		/// animation.
		/// </summary>
		SimWindowChangeType changeType_ = SimWindowChangeType.Top;
		SimWindowInputResult inputResult_ = new SimWindowInputResult();
		List<SysCommandRequest> requests_ = new List<SysCommandRequest>();
		/// <summary>
		/// Windows popped by a Bookmark return; they are destroyed one phase after their release
		/// commands are queued.
		/// </summary>
		List<SimWindowBase> destroyWindows_ = new List<SimWindowBase>();
		/// <summary>
		/// Window whose title is currently shown; comparing it with nextOwnerTitle_ avoids showing
		/// an unchanged title again. nextTitleClosable_ is true when the title owner sits above the
		/// base of its group.
		/// </summary>
		SimWindowBase ownerTitle_;
		SimWindowBase nextOwnerTitle_;
		bool nextTitleClosable_;

		/// <summary>
		/// Background and BGM for the next show; phase 303 resets them once the show has finished.
		/// </summary>
		SimBGType bgType_;
		string bgm_;

		public SimWindowManager()
		{
		}

		/// <summary>
		/// Seeds the pending group with one window and starts cmdExecute; with a null window, the
		/// command finishes at phase 100 unless a group is already pending. A pending tutorial
		/// forces the menu selection to None.
		/// </summary>
		public static SysCommandRequest SetFirstWindow(SimWindowBase nextWindow = null, SimMenuButtonSelect select = SimMenuButtonSelect.NotChange)
		{
			if (nextWindow != null)
			{
				nextWindow.onInitialize_();
				instance.bgType_ = nextWindow.bgType;
				instance.bgm_ = nextWindow.GetBGM();
                if (SimParamManager.jsonLoginData.nextTutorialId != 0)
                {
                    SimUIManager.menuButtons.select = SimMenuButtonSelect.None;
                }
                else
                {
					SimUIManager.menuButtons.select = select;
                }
				instance.next_ = new SimWindowInfo(nextWindow);
				instance.nextOwnerTitle_ = nextWindow;
			}
			return instance.Command(instance.cmdExecute);
		}

		public static int numWindowStack
		{
			get
			{
				return instance.numWindowStack_;
			}
		}

		/// <summary>
		/// ウィッジェットを持つウィンドウ（スタックに積まれているもの含む）の数
		/// … ウィンドウ番号が該当のウィンドウを発行したブレッドクラム番号になるため、判別用の値として保持している
		/// </summary>
		public int numWindowStack_
		{
			// Counts the windows in every stacked group plus the current group; for example,
			// stacked groups of 2 and 1 windows with a current group of 3 give 6. current_ must be
			// non-null.
			get
			{
				int numWindow = 0;
				SimWindowInfo[] infos = windowInfos_.ToArray();
				foreach (SimWindowInfo info in infos)
				{
					numWindow += info.windows.Count;
				}
				numWindow += current_.windows.Count;
				return numWindow;
			}
		}

		/// <summary>
		/// Resolved through SimUIManager on every access; all of the static members go through it.
		/// </summary>
		public static SimWindowManager instance
		{
			get
			{
				return SimUIManager.windowManager;
			}
		}

		public static SimWindowInputResult lastInputResult
		{
			get
			{
				return instance.inputResult_;
			}
		}

		/// <summary>
		/// Phases are grouped by hundreds: 100 to 303 show the pending group, 400 and 401 wait for
		/// input, 500 picks a branch, and 600, 700, 800, 900/1000, 1100, 1200 and 1300 carry out
		/// Back, Bookmark, Next, Top/Exit, Open, Close and Swap. Cases that jump with goto run in
		/// the same call, while cases that queue a wait and advance phase resume on a later call.
		/// </summary>
		public void cmdExecute()
		{
			switch (phase)
			{
			case 0:
				phase = 0;
				goto case 100;

			case 100:
				phase = 100;
				if (next_ == null)
				{
					Done();
					return;
				}
				current_ = next_;
				next_ = null;
				goto case 200;

			case 200:
				// Creates only windows still in Wait, so already-created windows in a reused group
				// (Open, Close, Back, Next) are not created again.
				phase = 200;
				SimLoading.ignoreLoading = false;
				SimLoading.Show(false);
				requests_.Clear();
				foreach (SimWindowBase window in current_.windows)
				{
					if (window.state == SimWindowState.Wait)
					{
						requests_.Add(WaitCommand(window, window.cmdCreate));
						window.state = SimWindowState.Hidden;
					}
				}
				phase++;
				break;

			case 201:
			{
				// A create command may return a SimWindowInputResult; the first one found skips
				// showing and input and goes straight to the transition in phase 500.
				SimLoading.Hide();
				SimWindowInputResult windowInputResult = null;
				foreach (SysCommandRequest request in requests_)
				{
					windowInputResult = request.result as SimWindowInputResult;
					if (windowInputResult != null)
					{
						break;
					}
				}
				requests_.Clear();
				if (windowInputResult != null)
				{
					inputResult_ = windowInputResult;
					goto case 500;
				}
				goto case 300;
			}

			case 300:
				phase = 300;
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					// The back background layer is built before the windows are shown; the front
					// layer follows after cmdCreateAsync, in phase 302.
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateBack, bgType_);
					phase++;
				}
				else
				{
					goto case 301;
				}
				break;

			case 301:
				phase = 301;

				requests_.Clear();
				foreach (SimWindowBase window in current_.windows)
				{
					// Shows only Hidden windows, so windows already Disactive under an Open
					// overlay are left as they are.
					if (window.state == SimWindowState.Hidden)
					{
						requests_.Add(WaitCommandParallel(window, window.cmdShow, changeType_));
						window.state = SimWindowState.Disactive;
					}
				}
				// The title is shown again only when its owner changed. The closable flag requires
				// the owner to sit above its group's base, the back flag requires a stacked group,
				// and hideBack clears both.
				if (nextOwnerTitle_ != null && nextOwnerTitle_ != ownerTitle_)
				{
					if (nextOwnerTitle_.goMenuTitle != null)
					{
						if (nextOwnerTitle_.showBothTitle && !String.IsNullOrEmpty(nextOwnerTitle_.menuTitle))
							WaitCommand(
									SimUIManager.menuTitle
								,	SimUIManager.menuTitle.cmdShow
								,	nextOwnerTitle_.goMenuTitle
								,	nextTitleClosable_ && !nextOwnerTitle_.hideBack
								,	windowInfos_.Count > 0 && !nextOwnerTitle_.hideBack
								,	nextOwnerTitle_.menuTitle
								);
						else
							WaitCommand(
									SimUIManager.menuTitle
								,	SimUIManager.menuTitle.cmdShow
								,	nextOwnerTitle_.goMenuTitle
								,	nextTitleClosable_ && !nextOwnerTitle_.hideBack
								,	windowInfos_.Count > 0 && !nextOwnerTitle_.hideBack
								);
					}
					else if (!String.IsNullOrEmpty(nextOwnerTitle_.menuTitle))
					{
						WaitCommand(
								SimUIManager.menuTitle
							,	SimUIManager.menuTitle.cmdShow
							,	nextOwnerTitle_.menuTitle
							,	nextTitleClosable_ && !nextOwnerTitle_.hideBack
							,	windowInfos_.Count > 0 && !nextOwnerTitle_.hideBack
							);
					}
				}
				ownerTitle_ = nextOwnerTitle_;
				nextOwnerTitle_ = null;
				nextTitleClosable_ = false;
				// Only the top window gets the asynchronous create, and it runs after the show
				// commands have been queued in parallel.
				WaitCommand(current_.topWindow, current_.topWindow.cmdCreateAsync);
				phase++;
				break;

			case 302:
			{
				// A show result from any window likewise short-circuits to phase 500 before the
				// front background is built.
				SimWindowInputResult windowInputResult = null;
				foreach (SysCommandRequest request in requests_)
				{
					windowInputResult = request.result as SimWindowInputResult;
					if (windowInputResult != null)
					{
						break;
					}
				}
				requests_.Clear();
				if (windowInputResult != null)
				{
					inputResult_ = windowInputResult;
					goto case 500;
				}
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateFront, bgType_);
					phase++;
				}
				else
				{
					goto case 303;
				}
				break;
			}

			case 303:
				phase = 303;
				// Clearing these means the next pass plays nothing and builds no background unless
				// a transition branch sets them again.
				bgType_ = SimBGType.None;
				bgm_ = null;
				goto case 400;

			case 400:
				phase = 400;
				WaitCommand(current_.topWindow, current_.topWindow.cmdInput);
				phase++;
				break;

			case 401:
				// The top window's input result selects the transition.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				goto case 500;

			case 500:
				{
					phase = 500;
					// Builds a breadcrumb from the change type and the next window's class name,
					// with a leading "Sim" and trailing "Window" stripped; for example, Swap with
					// SimItemListWindow gives "Swap:ItemList".
					string bc = inputResult_.changeType.ToString();
					if (inputResult_.nextWindow != null)
				{
						string nn = inputResult_.nextWindow.GetType().Name;
						if (nn.Length >= 3 && nn.Substring(0, 3) == "Sim")
						{
							nn = nn.Substring(3);
						}
						if ((nn.Length >= 6) && (nn.Substring(nn.Length - 6) == "Window"))
						{
							nn = nn.Substring(0, nn.Length - 6);
						}
						bc = bc + ":" + nn;
				}

					// 最後に行ったユーザー操作をブレッドクラムで通知する
					SmartBeat.SmartBeat.leaveBreadcrumb(bc);
					SysDebug.Log("[Breadcrumb] " + bc);
				  changeType_ = inputResult_.changeType;
					if (inputResult_.nextWindow != null)
					{
						// The next window's view is built here, before any branch runs, so every
						// branch receives an initialized window.
						inputResult_.nextWindow.onInitialize_();
					}
                    if (SimParamManager.jsonLoginData.nextTutorialId != 0)
                    {
                        SimUIManager.menuButtons.select = SimMenuButtonSelect.None;
                    }
                    else
                    {
						SimUIManager.menuButtons.select = inputResult_.select;
                    }
					nextOwnerTitle_ = null;
					nextTitleClosable_ = false;
					// Setting phase and breaking makes the chosen branch run on the next call;
					// every change type except None sets ignoreLoading, which phase 200 or 1005
					// clears again.
					switch (changeType_)
					{
					case SimWindowChangeType.None:
					default:
						phase = 400;
						break;

					case SimWindowChangeType.Back:
						phase = 600;
						break;

					case SimWindowChangeType.Swap:
						phase = 1300;
						break;

					case SimWindowChangeType.Bookmark:
						phase = 700;
						break;

					case SimWindowChangeType.Next:
						phase = 800;
						break;

					case SimWindowChangeType.Top:
						phase = 900;
						break;

					case SimWindowChangeType.Exit:
						phase = 1000;
						break;

					case SimWindowChangeType.Open:
						phase = 1100;
						break;

					case SimWindowChangeType.Close:
						phase = 1200;
						break;
					}
					if (phase != 400)
					{
						SimLoading.ignoreLoading = true;
					}
					break;
				}

			case 700:
				phase = 700;
				// bookmarkの付いているWindow以外はstackから外す
				destroyWindows_.Clear();
				// Pops groups from the top of the stack, releasing and collecting their windows,
				// until it finds a group containing a bookmarked window and pushes it back; the
				// loop never pops the last group, which phase 600 then pops.
				while (windowInfos_.Count > 1)
				{
					SimWindowInfo window = windowInfos_.Pop();
					bool bookmarked = false;
					foreach (SimWindowBase window2 in window.windows)
					{
						if (window2.bookmark)
						{
							bookmarked = true;
							break;
						}
					}
					if (bookmarked)
					{
						windowInfos_.Push(window);
						break;
					}
					foreach (SimWindowBase window2 in window.windows)
					{
						WaitCommand(window2, window2.cmdRelease);
						destroyWindows_.Add(window2);
					}
				}
				phase++;
				break;

			case 701:
				// Collected windows are destroyed only now, after their release commands have
				// completed.
				foreach (SimWindowBase window in destroyWindows_)
				{
					window.Destroy();
				}
				destroyWindows_.Clear();
				goto case 600;

			case 600:
				phase = 600;
				// Searches stacked groups from the most recent, and within each group from its top
				// window down, for the first background and the first BGM to restore.
				foreach (SimWindowInfo info in windowInfos_)
				{
					for (int i = info.windows.Count - 1; i >= 0; --i)
				{
						if (info.windows[i].bgType != SimBGType.None)
					{
							bgType_ = info.windows[i].bgType;
						break;
						}
					}
					if (bgType_ != SimBGType.None)
					{
						break;
					}
				}

				foreach (SimWindowInfo info in windowInfos_)
				{
					for (int i = info.windows.Count - 1; i >= 0; --i)
				{
						if (!SysStringExtension.IsNullOrEmpty(info.windows[i].GetBGM()))
					{
							bgm_ = info.windows[i].GetBGM();
						break;
					}
				}
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
						break;
					}
				}

				// The most recent stacked group becomes pending; the current group is hidden now,
				// released in 601 and destroyed in 602.
				next_ = windowInfos_.Pop();

				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdHide, changeType_);
					window.state = SimWindowState.Hidden;
				}
				// The title owner is the highest window with a title in the restored group; for
				// example, if only index 1 has one, it owns the title and is closable because 1 >
				// 0.
				for (int i = next_.windows.Count - 1; i >= 0; --i)
				{
					if (hasTitle_(next_.windows[i]))
					{
						nextOwnerTitle_ = next_.windows[i];
						nextTitleClosable_ = i > 0;
						break;
					}
				}
				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
				phase++;
				break;

			case 601:
				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdRelease);
				}
				phase++;
				break;

			case 602:
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateFront, bgType_);
				}
				// Hiding and release have completed, so the old group can be destroyed before
				// phase 100 shows the restored one.
				current_.Destroy();
				current_ = null;
				goto case 100;

			case 1300:
				phase = 1300;
				// Swap replaces the current group with a one-window group for nextWindow without
				// touching the stack, so a later Back skips past the swapped-out group.
				bgType_ = inputResult_.nextWindow.bgType;
				bgm_ = inputResult_.nextWindow.GetBGM();
				next_ = new SimWindowInfo(inputResult_.nextWindow);
				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdHide, changeType_);
					window.state = SimWindowState.Hidden;
				}
				if (hasTitle_(inputResult_.nextWindow))
				{
					nextOwnerTitle_ = inputResult_.nextWindow;
				}
				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
				phase++;
				break;

			case 1301:
				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdRelease);
				}
				phase++;
				break;

			case 1302:
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateFront, bgType_);
				}
				current_.Destroy();
				current_ = null;
				goto case 100;

			case 800:
				phase = 800;
				// Works like Swap, except that phase 801 pushes the current group onto the stack
				// instead of releasing it. Its windows stay Hidden, so a later Back shows them
				// again without creating them again.
				bgType_ = inputResult_.nextWindow.bgType;
				bgm_ = inputResult_.nextWindow.GetBGM();
				next_ = new SimWindowInfo(inputResult_.nextWindow);
				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdHide, changeType_);
					window.state = SimWindowState.Hidden;
				}
				if (hasTitle_(inputResult_.nextWindow))
				{
					nextOwnerTitle_ = inputResult_.nextWindow;
				}
				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
				phase++;
				break;

			case 801:
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateFront, bgType_);
				}
				windowInfos_.Push(current_);
				current_ = null;
				phase++;
				break;

			case 802:
				goto case 100;

			case 900:
				phase = 900;
				// Top prepares a new pending group and then shares the Exit path, which releases
				// and destroys every stacked group and the current one; phase 1005 loops back to
				// show the new group for Top and ends the command for Exit.
				bgType_ = inputResult_.nextWindow.bgType;
				bgm_ = inputResult_.nextWindow.GetBGM();
				next_ = new SimWindowInfo(inputResult_.nextWindow);
				if (hasTitle_(inputResult_.nextWindow))
				{
					nextOwnerTitle_ = inputResult_.nextWindow;
				}
				goto case 1000;

			case 1000:
				phase = 1000;
				foreach (SimWindowInfo info in windowInfos_)
				{
					foreach (SimWindowBase window in info.windows)
					{
						WaitCommand(window, window.cmdRelease);
					}
				}
				phase++;
				break;

			case 1001:
				foreach (SimWindowInfo info in windowInfos_)
				{
					info.Destroy();
				}
				windowInfos_.Clear();
				if (!SysStringExtension.IsNullOrEmpty(bgm_))
				{
					SysAudioPlayer.PlayBGM(bgm_);
				}
				if (bgType_ != SimBGType.None)
				{
					WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreateFront, bgType_);
				}
				phase++;
				break;

			case 1002:
				// Exit fades to black instead of hiding each window; the title is hidden in both
				// cases.
				if (changeType_ == SimWindowChangeType.Exit)
				{
					WaitSequence(new SysSeqFadeBlack(0.2f));
				}
				else
				{
					foreach (SimWindowBase window in current_.windows)
					{
						WaitCommand(window, window.cmdHide, changeType_);
						window.state = SimWindowState.Hidden;
					}
				}
				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
				ownerTitle_ = null;
				phase++;
				break;

			case 1003:
				foreach (SimWindowBase window in current_.windows)
				{
					WaitCommand(window, window.cmdRelease);
				}
				phase++;
				break;

			case 1004:
				current_.Destroy();
				current_ = null;
				phase++;
				break;

			case 1005:
				// Runs after every group has been destroyed, so released resources can be
				// collected.
				SysResourceRequestPool.GarbageCollect();
				if (changeType_ == SimWindowChangeType.Top)
				{
					goto case 100;
				}
				SimLoading.ignoreLoading = false;
				Done();
				return;

			// Open appends nextWindow to the current group and runs the show loop again on the
			// same group, so only the new Wait window is created and shown while the others stay
			// Disactive.
			case 1100:
				phase = 1100;
				current_.topWindow.state = SimWindowState.Disactive;
				current_.windows.Add(inputResult_.nextWindow);
				// The title search includes the newly added window, so an overlay with its own
				// title takes ownership.
				for (int i = current_.windows.Count - 1; i >= 0; --i)
				{
					if (hasTitle_(current_.windows[i]))
					{
						nextOwnerTitle_ = current_.windows[i];
						nextTitleClosable_ = i > 0;
						break;
					}
				}
				if (nextOwnerTitle_ != null && nextOwnerTitle_ != ownerTitle_)
				{
					WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
					ownerTitle_ = null;
				}
				next_ = current_;
				current_ = null;
				phase++;
				break;

			case 1101:
				goto case 100;

			case 1200:
				phase = 1200;
				// Close hides, releases (1201) and destroys (1202) only the top window, then runs
				// the show loop again on the rest of the group; the title search starts just below
				// the closing window.
				WaitCommand(current_.topWindow, current_.topWindow.cmdHide, changeType_);
				current_.topWindow.state = SimWindowState.Hidden;
				for (int i = current_.windows.Count - 2; i >= 0; --i)
				{
					if (hasTitle_(current_.windows[i]))
					{
						nextOwnerTitle_ = current_.windows[i];
						nextTitleClosable_ = i > 0;
						break;
					}
				}
				// The title is hidden whenever the owner changes, including when no lower window
				// has a title and nextOwnerTitle_ stays null.
				if (nextOwnerTitle_ != ownerTitle_)
				{
					WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);
					ownerTitle_ = null;
				}
				phase++;
				break;

			case 1201:
				WaitCommand(current_.topWindow, current_.topWindow.cmdRelease);
				phase++;
				break;

			case 1202:
				current_.topWindow.Destroy();
				current_.windows.RemoveAt(current_.windows.Count - 1);
				next_ = current_;
				current_ = null;
				goto case 100;
			}
		}

		protected override void OnDestroy()
		{
			// Destroys every group the manager holds (current, pending and stacked) and then drops
			// its references.
			if (current_ != null)
			{
				current_.Destroy();
				current_ = null;
			}
			if (next_ != null)
			{
				next_.Destroy();
				next_ = null;
			}
			foreach (SimWindowInfo info in windowInfos_)
			{
				info.Destroy();
			}
			windowInfos_.Clear();
			ownerTitle_ = null;
			nextOwnerTitle_ = null;
			inputResult_ = null;
			requests_.Clear();
			base.OnDestroy();
		}

		/// <summary>
		/// 表示・操作するタイトルがあるか
		/// </summary>
		bool hasTitle_(SimWindowBase window)
		{
			return window.goMenuTitle != null || !String.IsNullOrEmpty(window.menuTitle);
		}
	}
	
}

/*
 * Holds the debug on/off flags as toggles in a debug menu window and answers flag queries from
 * those toggles' state. Initialize builds a window of themed sub-windows, registers it under
 * "System" on the root debug menu, and records each toggle's menu info in flagInfos_ keyed by
 * flag. Changes made from code through SetFlag and changes made from the menu through the toggle
 * callback both raise one static event that listeners add to and remove from. Until Initialize
 * runs no flag is registered, so every flag reads false and SetFlag does nothing.
 */
using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// Debug系の表示フラグの管理
	/// </summary>
	public class SysDebugFlag : SysSingletonBase<SysDebugFlag>
	{
		SysDebugMenuWindow debugFlagWindow_;


		/// <summary>
		/// getTitle_ indexes this by the flag's integer value, so the entries must stay in the
		/// enum's numeric order; the first entry is a separator line.
		/// </summary>
		private static readonly string[] flagNames_ = new string[]
		{
			"-----------------",
			"パフォーマンス表示",
			"コマンド実行状態",
			"リソース表示",
			"エラー時のログ強制表示を無効化",
			"ログのファイル保存を無効化",
			"ダウンロード時のファイル検査を無効化",
			"ラベルチェック",
			"ダウンロード無限リトライ",
			"省メモリテスト",
			"Noahをデバッグモードにする",
			"LobiRecを強制的に有効にする",
			"HTTP終了時にAbortを呼ぶ",
			"ServicePointsのキャッシュをクリアする",
		};
		/// <summary>
		/// Only flags given a toggle in createDebugFlagWindow_ appear here; any other flag reads
		/// false and cannot be set.
		/// </summary>
		Dictionary<SysDebugFlagType, SysDebugMenuInfo> flagInfos_ 
		= new Dictionary<SysDebugFlagType, SysDebugMenuInfo>();

		/// <summary>
		/// デバッグファグのスイッチが切り替わった時に呼ばれるデリゲート
		/// </summary>
		/// <param name="flag">切り替わったフラグ</param>
		/// <param name="isOn">切り替わったフラグが入ったか</param>
		public delegate void DelegateOnSwitchFlag(SysDebugFlagType flag, bool isOn);

		/// <summary>
		/// フラグが切り替わった時に呼ぶイベント
		/// </summary>
		static event System.Action<SysDebugFlagType, bool> cbOnSwitchFlag_ = (flag, isOn) =>
		{
		};

		/// <summary>
		/// フラグの取得
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		public static bool GetFlag(SysDebugFlagType flag)
		{
			if (instance == null) {
				return false;
			}
			return instance.getFlag_ (flag);
		}

		/// <summary>
		/// フラグ設定
		/// </summary>
		/// <param name="flag"></param>
		public static void SetFlag(SysDebugFlagType flag)
		{
			SetFlag (flag, true);
		}
		/// <summary>
		/// フラグのリセット
		/// </summary>
		public static void ResetFlag(SysDebugFlagType flag)
		{
			SetFlag (flag, false);
		}
		/// <summary>
		/// フラグのセット
		/// </summary>
		/// <param name="flag"></param>
		/// <param name="bit"></param>
		public static void SetFlag(SysDebugFlagType flag, bool bit)
		{
			if (instance == null) {
				return;
			}
			instance.setFlag_ (flag, bit);
		}
		/// <summary>
		/// DebugFlagのトグルのスイッチが切り替わった時のイベントリスナを
		/// 設定する
		/// </summary>
		/// <param name="func"></param>
		public static void AddEventOnSwitchFlag(System.Action<SysDebugFlagType, bool> func)
		{
			cbOnSwitchFlag_ += func;
		}
		/// <summary>
		/// DebugFlagのトグルのスイッチが切り替わった時のイベントリスナを
		/// 解除する
		/// </summary>
		/// <param name="func"></param>
		public static void RemoveEventOnSwitchFlag(System.Action<SysDebugFlagType, bool> func)
		{
			cbOnSwitchFlag_ -= func;
		}
		/// <summary>
		/// 初期化する
		/// 初期化以外で呼んでは駄目
		/// </summary>
		public static void Initialize()
		{
			// The singleton instance must already exist before this call.
			instance.initialize_ ();
		}

		void initialize_()
		{
			// The window has to be built before the flag is set, since setFlag_ ignores flags
			// without a toggle, so setting SysHttpUseAbort earlier would have no effect.
			debugFlagWindow_ = createDebugFlagWindow_ ();
			SysDebugMenu.rootWindow.AddChildWindow ("System", debugFlagWindow_);

			// デフォルトでHTTP終了時にAbortを呼ぶように
			SetFlag (SysDebugFlagType.SysHttpUseAbort, true);

		}
		SysDebugMenuWindow createDebugFlagWindow_()
		{
			// The parent only groups the sub-windows; the toggles live in the children.
			var parent = new SysDebugMenuWindow ();

			var w = new SysDebugMenuWindow ();
			AddToggle (w, SysDebugFlagType.SysPerformanceMeter);
			parent.AddChildWindow ("パフォーマンス", w);

			w = new SysDebugMenuWindow ();
			AddToggle (w, SysDebugFlagType.SysCommandStatus);
			AddToggle (w, SysDebugFlagType.SysDebugResource);
			parent.AddChildWindow ("デバッグ表示", w);

			w = new SysDebugMenuWindow ();
			AddToggle (w, SysDebugFlagType.SysDebugLogDisableAutoDisp);
			AddToggle (w, SysDebugFlagType.SysDebugLogDisableLogFile);
			parent.AddChildWindow ("デバッグログ", w);

			w = new SysDebugMenuWindow ();
			AddToggle (w, SysDebugFlagType.SysDebugDisableDownloadCheck);
			parent.AddChildWindow ("ダウンロード", w);


			w = new SysDebugMenuWindow ();
			AddToggle (w, SysDebugFlagType.SysLabelCheck);
			AddToggle (w, SysDebugFlagType.SysDownloadTest);
			AddToggle (w, SysDebugFlagType.SysPoorMemory);
			AddToggle (w, SysDebugFlagType.SysNoarDebug);
			AddToggle (w, SysDebugFlagType.SysLobiCheck);
			AddToggle (w, SysDebugFlagType.SysHttpUseAbort);
			AddToggle (w, SysDebugFlagType.SysHttpClearServicePointCache);
			parent.AddChildWindow ("テスト", w);
			return parent;

		}

		bool getFlag_(SysDebugFlagType flag)
		{
			SysDebugMenuInfo info;
			if (!flagInfos_.TryGetValue (flag, out info)) {
				return false;
			}
			return info.boolValue;
		}
		void setFlag_(SysDebugFlagType flag, bool bit)
		{
			SysDebugMenuInfo info;
			if (!flagInfos_.TryGetValue (flag, out info)) {
				return;
			}
			// Setting a flag to its current value returns early, so listeners hear only real
			// changes.
			if (info.boolValue == bit) {
				return;
			}
			info.boolValue = bit;
			cbOnSwitchFlag_ (flag, bit);
		}
		// トグルのスイッチが切り替わった
		void cbChange_(SysDebugMenuInfo info)
		{
			// userParam carries the flag given to window.AddToggle in AddToggle; menu-driven
			// changes reach listeners here without passing through setFlag_, so its same-value
			// check does not apply.
			SysDebugFlagType flag = (SysDebugFlagType)(int)info.userParam;

			cbOnSwitchFlag_ (flag, info.boolValue);
		}

		string getTitle_(SysDebugFlagType flag)
		{
			return flagNames_ [(int)flag];
		}
		void AddToggle(SysDebugMenuWindow window, SysDebugFlagType flag)
		{
			// Every toggle starts off, and adding the same flag again replaces its entry in
			// flagInfos_.
			var info = window.AddToggle (getTitle_ (flag), (p) => {
				cbChange_ (p);
			}, false, flag);

			flagInfos_ [flag] = info;
		}
	}
}

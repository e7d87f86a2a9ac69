/*
 * Keeps an ordered list of debug panels, each a title plus a draw callback under a generated id,
 * and draws them in OnGUI as a row of tab buttons above the selected panel. Other code goes
 * through the static members, which forward to the singleton instance and return -1, 0 or false,
 * or do nothing, when no instance exists. The selection is held as a list index, so adding,
 * removing and id-based selection all keep currentIdx_ in step with infos_.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRAROTEC
{
	/// <summary>
	/// DebugDisplayのインスタンス管理クラス
	/// ロード直後にセットアップを呼んで
	/// インスタンスを作る。他からはstaticな関数を使う
	/// こと
	/// </summary>
	public class SysDebugDisplayManager : SysSingletonBase<SysDebugDisplayManager>
	{
		class SysDebugDisplayInfo
		{
			public string title;
			public Action onGui;
			public int displayId;
		}	
		/// <summary>
		/// Index into infos_ of the shown panel; it can be out of range, e.g. 0 while infos_ is
		/// empty, which OnGUI and currentId_ treat as nothing selected.
		/// </summary>
		int currentIdx_ = 0;
		List<SysDebugDisplayInfo> infos_ = new List<SysDebugDisplayInfo>();
		/// <summary>
		/// Last issued id; it is pre-incremented, so the first id is 1 and ids are not reused after
		/// removal, which leaves 0 and -1 free as "none" results.
		/// </summary>
		int genId_ = 0;

		[SerializeField]
		GUIStyle _backGround;

		/// <summary>
		/// Displayを追加する
		/// </summary>
		/// <param name="title">タブのタイトル</param>
		/// <param name="onGui"></param>
		public static int AddDebugDisplay(string title, Action onGui)
		{
			if (instance != null) {
				return instance.addDebugDisplay_ (title, onGui);
			}
			return -1;
		}
		/// <summary>
		/// オブジェクトを削除する
		/// </summary>
		/// <param name="displayId">AddDisplayの戻り値</param>
		public static void RemobeDebugDisplay(int displayId)
		{
			if (instance != null) {
				instance.remobeDebugDisplay_ (displayId);
			}
		}
		/// <summary>
		/// デバッグ表示のON OFF
		/// </summary>
		public static bool show {
			get {
				return instance != null ? instance.enabled : false;
			}
			set {
				if (instance != null) {
					instance.enabled = value;
				}
			}
		}
		/// <summary>
		/// 表示オブジェクトのID
		/// </summary>
		public static int currentId {
			get {
				return instance != null ? instance.currentId_ : 0;
			} 
			set {
				if (instance != null) {
					instance.currentId_ = value;
				}
			}
		}
		/// <summary>
		/// 1アイテムの高さ
		/// </summary>
		public static float itemHeight {
			get {
				// Tab height is 4% of screen height, e.g. 43.2 pixels on a 1080-pixel-high screen.
				return Screen.height * 0.04f;
			}
		}

		int currentId_
		{
			get {
				if (currentIdx_ >= infos_.Count) {
					return 0;
				}
				return infos_[currentIdx_].displayId;
			}
			set 
			{
				// An id that matches no panel leaves the selection unchanged.
				var idx = infos_.FindIndex (info => info.displayId == value);
				if (idx >= 0) {
					currentIdx_ = idx;
				}
			}
		}
		int addDebugDisplay_(string title, Action onGui)
		{
			int displayId = ++genId_;

			infos_.Add (new SysDebugDisplayInfo{ 
				title = title,
				onGui = onGui,
				displayId = displayId,
			});
			return displayId;
		}
		/// <summary>
		/// Displayのタブと、表示中のDisplayを描画する
		/// </summary>
		void OnGUI()
		{
			if (currentIdx_ >= infos_.Count) {
				return;
			}
			GUILayout.BeginVertical (_backGround);
			GUILayout.BeginHorizontal ();
			for (int i = 0; i < infos_.Count; i++) {
				// Tabs share the screen width by integer division, e.g. 1080 / 7 gives 154 pixels
				// each.
				if (DebugMenu.DebugGUIStyle.Button (infos_[i].title, Screen.width / infos_.Count, itemHeight)) {
					currentIdx_ = i;
				}
			}
			GUILayout.EndHorizontal ();
			infos_[currentIdx_].onGui ();
			GUILayout.EndVertical ();
		}
		void remobeDebugDisplay_(int displayId)
		{
			var idx = infos_.FindIndex (info => info.displayId == displayId);
			if (idx < 0) {
				return;
			}
			// Removing at or before the selection shifts it one slot left: with panels 0..3,
			// selection 2 and panel 1 removed, the index becomes 1 and still points at the same
			// panel; removing the selected panel selects the previous one, clamped at 0.
			if (idx <= currentIdx_) {
				currentIdx_ = Math.Max (0, currentIdx_ - 1);
			}
			infos_.RemoveAt (idx);
		}
	}
}

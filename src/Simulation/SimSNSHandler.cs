using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// SNS（URLマルチの招待リンク）からの起動
	/// A tapped invitation hands over its room id (mid). With restart on, the game restarts from
	/// the title, which skips ahead to the room; with it off (the room create window waits for
	/// its own link) the window picks the tap up itself. isHost: the link is the player's own
	/// room (my_mid).
	/// </summary>
	public static class SimSNSHandler
	{
		/// <summary>
		/// リンクを受けたらタイトルから再起動する
		/// </summary>
		public static bool restart = true;
		/// <summary>
		/// 未処理のリンクがある
		/// </summary>
		public static bool isHandled;
		/// <summary>
		/// 受けたリンクの部屋
		/// </summary>
		public static string tap_mid = string.Empty;
		/// <summary>
		/// 自分が作った部屋
		/// </summary>
		public static string my_mid = string.Empty;

		public static bool isHost
		{
			get { return !string.IsNullOrEmpty(my_mid) && tap_mid == my_mid; }
		}

		/// <summary>
		/// 招待リンクを受けた
		/// </summary>
		public static void Handle(string mid)
		{
			tap_mid = mid;
			isHandled = true;
			if (restart)
			{
				Application.LoadLevel(0);
			}
		}

		/// <summary>
		/// デバッグメニュー：部屋IDを入れてリンクを受けたことにする
		/// </summary>
		public static SysDebugMenuWindow CreateDebugMenu()
		{
			SysDebugMenuWindow window = new SysDebugMenuWindow();
			SysDebugMenuInfo mid = window.AddText("mid", null, my_mid);
			window.AddButton("tap", info => Handle(mid.stringValue));
			return window;
		}
	}
}

/*
 * Turns scenario text into a table: segments split by "<BR>" or "<br>", empty segments dropped,
 * each split into comma fields.
 */
using UnityEngine;
using System;

namespace Simulation
{
	/// <summary>
	/// シナリオ解析
	/// </summary>
	public class SimScenarioParser
	{
		/// <summary>
		/// シナリオを解析する。
		/// </summary>
		/// <param name="scenario">シナリオ</param>
		public static SimScenarioData Parse(string scenario)
		{
			// Talkする場所ごとに文を分解する
			string[] dialogs = scenario.Split(new string[]{"<BR>", "<br>"},
			                                  StringSplitOptions.RemoveEmptyEntries);

			// カンマで分割して解析
			string[][] lines = new string[dialogs.Length][];
			// Empty fields are kept so field positions stay fixed; ",Hi" gives {"", "Hi"}.
			for (int i = 0; i < dialogs.Length; ++i) {
				lines[i] = dialogs[i].Split(new char[]{','}, StringSplitOptions.None);
			}

			return new SimScenarioData() {
				lines = lines,
			};
		}
	}
}

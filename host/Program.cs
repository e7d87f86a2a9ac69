// The start: `Host [scene] [frames]` loads a scene of the table (level 0 by default), runs that many frames
// (300 by default) and prints what is on screen at the end.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			string scene = args.Length > 0 ? args[0] : Player.sceneNames[0];
			int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
			// Level 0 (RpgBootstrap) reads the build setting before any other scene; a scene started by name reads it as that does.
			if (scene != Player.sceneNames[0] && !DRAROTEC.SysBuildSetting.isBuildSettingFileDisable) DRAROTEC.SysBuildSettingUtil.LoadBuildSetting();
			Player.LoadSceneNow(scene);
			for (int i = 0; i < frames && !Application.isQuitting; i++) Player.RunFrame();
			Console.WriteLine("scene: " + Player.loadedLevelName + ", frame " + Player.frameCount);
			foreach (string line in Screen()) Console.WriteLine(line);
			Player.Quit();
			return 0;
		}

		/// <summary>What is on screen: every shown window or view (an instantiated prefab, its art blank here) and the
		/// text of every active label, with the object that shows it; then what the last OnGUI pass showed.</summary>
		public static List<string> Screen()
		{
			var lines = new List<string>();
			foreach (GameObject go in Player.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (go.name.EndsWith("(Clone)")) lines.Add("shown: " + go.name.Substring(0, go.name.Length - "(Clone)".Length));
				foreach (Component c in go.GetComponents<Component>())
				{
					var b = c as Behaviour;
					if (b != null && !b.enabled) continue;
					PropertyInfo text = c.GetType().GetProperty("text", typeof(string));
					if (text == null || !text.CanRead) continue;
					string value = text.GetValue(c) as string;
					if (!string.IsNullOrEmpty(value)) lines.Add(go.name + ": " + value);
				}
			}
			foreach (string text in GUI.shown) lines.Add("gui: " + text);
			return lines;
		}
	}
}

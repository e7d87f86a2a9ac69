// The scene table: what each of the game's scenes holds at its root. Unity's scene files can't be had,
// so each scene is built here from the root behaviour and the singletons that scene carries.
using System;
using System.Linq;
using System.Reflection;
using DRAROTEC;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		// Scene name, then the types of the objects it holds (created in this order, each on its own object).
		// Types not in the build yet are skipped and named in the log.
		static readonly string[][] table =
		{
			new[] { "bootstrap", "Rpg.RpgBootstrap" },
			new[] { "Title", "DRAROTEC.SysResidentManager", "DRAROTEC.SysCommandManager", "DRAROTEC.SysThreadPool", "DRAROTEC.SysUIRoot",
				"DRAROTEC.SysUIPanelManager", "DRAROTEC.SysTextData", "Simulation.SimParamManager", "Simulation.SimSeqHttpRequestManager",
				"Simulation.SimLoading", "Simulation.SimUIManager", "Simulation.SimResourceLoadManager",
				"DRAROTEC.SysDebugDisplayManager", "DRAROTEC.SysDebugMenu", "DRAROTEC.SysDebugFlag", "DRAROTEC.SysDebugLog", "Rpg.RpgDebugFlag",
				"Rpg.RpgDebugMenu", "Simulation.SimDebugMenuSimParameter", "Simulation.SimDebugMenuLobiRec", "Simulation.SimDebugMenuSocialPlatform",
				"Simulation.SimDebugMenuAudioPlayer", "Simulation.SimDebugMenu", "Simulation.SimQuestMapMemorize", "Simulation.SimResourceManager",
				"DRAROTEC.SysLocationManager", "DRAROTEC.SysNativePlugin", "DRAROTEC.SysDownloadManager", "DRAROTEC.SysContentsManager", "Rpg.RpgNegotiator",
				"Simulation.SocialPlatformManagerPotato", "Simulation.InAppPurchaseControlPotato", "Simulation.InAppPurchaseInitMain",
				"Simulation.SimTitleRoot" },
			new[] { "SimRoot", "DRAROTEC.SysResidentManager", "DRAROTEC.SysCommandManager", "DRAROTEC.SysThreadPool", "DRAROTEC.SysUIRoot",
				"DRAROTEC.SysUIPanelManager", "DRAROTEC.SysTextData", "Simulation.SimParamManager", "Simulation.SimSeqHttpRequestManager",
				"Simulation.SimLoading", "Simulation.SimUIManager", "Simulation.SimResourceLoadManager", "UICamera",
				"DRAROTEC.SysDebugDisplayManager", "DRAROTEC.SysDebugMenu", "DRAROTEC.SysDebugFlag", "DRAROTEC.SysDebugLog", "Rpg.RpgDebugFlag",
				"Rpg.RpgDebugMenu", "Simulation.SimDebugMenuSimParameter", "Simulation.SimDebugMenuLobiRec", "Simulation.SimDebugMenuSocialPlatform",
				"Simulation.SimDebugMenuAudioPlayer", "Simulation.SimDebugMenu", "Simulation.SimQuestMapMemorize", "Simulation.SimResourceManager",
				"DRAROTEC.SysLocationManager", "DRAROTEC.SysNativePlugin", "DRAROTEC.SysDownloadManager", "DRAROTEC.SysContentsManager", "Rpg.RpgNegotiator",
				"Simulation.SocialPlatformManagerPotato", "Simulation.InAppPurchaseControlPotato", "Simulation.InAppPurchaseInitMain",
				"Simulation.SimRecoveryTimeManager", "Simulation.SimLobiSetting", "Simulation.SimObjectPool", "Simulation.SimRoot" },
			new[] { "BattleScene", "DRAROTEC.SysResidentManager", "DRAROTEC.SysCommandManager", "DRAROTEC.SysThreadPool", "DRAROTEC.SysUIRoot",
				"DRAROTEC.SysUIPanelManager", "DRAROTEC.SysTextData", "DRAROTEC.SysDebugDisplayManager", "Simulation.SimParamManager",
				"Rpg.RpgNegotiator", "Rpg.RpgUIManager", "Rpg.RpgResourceManager", "Rpg.RpgParamManager", "Rpg.RpgDebugFlag",
				"Rpg.Battle.TutorialFlag", "Rpg.Battle.TutorialButtonControl", "DRAROTEC.SysDebugMenu", "DRAROTEC.SysDebugFlag", "DRAROTEC.SysDebugLog", "Rpg.RpgDebugMenu",
				"Rpg.Battle.Debug.ComboSettingMenu", "Rpg.Battle.Debug.EffectSettingMenu", "Rpg.Battle.Debug.MonsterInfoMenu", "Rpg.Battle.Debug.DebugMenu",
				"MainCamera", "UICamera", "Rpg.RpgOperationRecognize", "DRAROTEC.SysCameraClip", "DRAROTEC.SysContentsManager", "Rpg.Battle.SeqBattleMain" },
			new[] { "Rpg", "DRAROTEC.SysCommandManager", "DRAROTEC.SysUIRoot", "DRAROTEC.SysUIPanelManager", "DRAROTEC.SysDebugDisplayManager", "Simulation.SimParamManager", "Simulation.SimLoading",
				"Sphingo", "Rpg.RpgSpLogin", "Rpg.RpgParamManager", "Rpg.RpgPrototypeParam", "Rpg.RpgResourceManager", "Rpg.RpgUIManager",
				"Rpg.RpgOperationRecognize", "Rpg.RpgDebugFlag", "Rpg.RpgModelPlacement", "Rpg.RpgBackgroundManager", "Rpg.RpgUnitManager",
				"Rpg.RpgNegotiator", "DRAROTEC.SysDebugMenu", "DRAROTEC.SysDebugFlag", "DRAROTEC.SysDebugLog", "Rpg.RpgDebugMenu", "MainCamera", "DRAROTEC.SysCameraClip", "Rpg.RpgRoot" },
			new[] { "TestHunterView", "viewer.TestHunterView" },
			new[] { "TestMonsterView", "TestMonsterView" },
			new[] { "TestResourceLoad", "Test.TestResourceLoad" },
			new[] { "TestSysDownloader", "DRAROTEC.SysCommandManager", "DRAROTEC.SysThreadPool", "DRAROTEC.SysDownloadManager", "TestSysDownloader" },
			new[] { "TestSysWWWProxy", "DRAROTEC.SysCommandManager", "DRAROTEC.SysWWWProxyManager", "TestSysWWWProxy" },
			new[] { "SampleSphingo", "Sphingo", "SampleSphingo" },
		};

		// What a scene wires to one of the project's assets (under Assets/): type, serialized field, asset path.
		static readonly string[][] assets =
		{
			new[] { "DRAROTEC.SysTextData", "_jsonText", "Assets/Text/ui_label.ja.txt" },
		};

		// What a scene holds disabled: the debug display stays hidden until shown (by the debug menu's touch or a logged error).
		static readonly string[] disabled = { "DRAROTEC.SysDebugDisplayManager" };

		// What a scene holds under its own root object, so it goes when the next scene loads (DontDestroyOnLoad keeps
		// root objects only): the UI manager, whose controllers SimSeqRoot releases before the battle and the next
		// SimRoot scene makes anew.
		static readonly string[] sceneHeld = { "Simulation.SimUIManager" };

		static bool added_;

		/// <summary>Fills the player's scene table once; level 0 is "bootstrap".</summary>
		public static void Register()
		{
			if (added_) return;
			added_ = true;
			Assembly game = typeof(SysSingletonBase<>).Assembly;
			foreach (string[] scene in table)
			{
				string[] types = scene;
				Player.AddScene(types[0], () =>
				{
					GameObject sceneRoot = null;
					for (int i = 1; i < types.Length; i++)
					{
						// The camera that the scene's code finds by its tag (Camera.main).
						if (types[i] == "MainCamera") { Create(typeof(Camera)).gameObject.tag = "MainCamera"; continue; }
						// The UI camera belongs to the UI root, which stays across scenes: the views it serves
						// (the battle's interface among them) keep it from one scene to the next.
						if (types[i] == "UICamera")
						{
							if (UnityEngine.Object.FindObjectOfType<UICamera>() == null) UnityEngine.Object.DontDestroyOnLoad(Create(typeof(UICamera)).gameObject);
							continue;
						}
						Type t = game.GetType(types[i]);
						if (t == null) { UnityEngine.Debug.LogWarning("scene " + types[0] + ": " + types[i] + " is not in the build"); continue; }
						// A sequence or command executer is no behaviour: the scene starts it, and it joins SysCommandManager.
						if (!typeof(Component).IsAssignableFrom(t)) { queue(Activator.CreateInstance(t)); continue; }
						if (Array.IndexOf(sceneHeld, types[i]) >= 0 && sceneRoot == null) sceneRoot = new GameObject(types[0]);
						Component c = Create(t, Array.IndexOf(sceneHeld, types[i]) >= 0 ? sceneRoot.transform : null);
						if (Array.IndexOf(disabled, types[i]) >= 0) ((Behaviour)c).enabled = false;
					}
				});
			}
		}

		// A plain command executer only registers itself: the scene queues its commands, in their order.
		static void queue(object o)
		{
			if (!(o is SysCommandExecuter) || o is SysSequenceBase) return;
			foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(m => m.MetadataToken))
				if (m.Name.StartsWith("cmd", StringComparison.Ordinal)) ((SysCommandExecuter)o).Command((Action)Delegate.CreateDelegate(typeof(Action), o, m));
		}

		/// <summary>One object of a scene. The references the scene wires (panels, cameras, ...) can't be had: the
		/// object is blank, its serialized references filled with blank objects, as a prefab without art is.</summary>
		public static Component Create(Type t, Transform parent = null)
		{
			var go = UnityEngine.Object.Instantiate(Player.Placeholder(t.Name));
			go.name = t.Name;
			go.transform.parent = parent;
			Component c = go.AddComponent(t);
			foreach (string[] asset in assets)
				if (asset[0] == t.FullName) t.GetField(asset[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, Resources.Load(asset[2]));
			return c;
		}
	}
}

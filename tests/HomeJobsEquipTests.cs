using System;
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// The equipment jobs of the equip menu's orb, soul and moncore menus.
	public partial class HomeJobsTests
	{
		// Equip, then the cell of that menu.
		static void EquipMenu(SimEquipCellType cell, Func<bool> arrived)
		{
			Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
			Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)cell).button, arrived);
		}

		static void Show() { Console.WriteLine("=====\n" + string.Join("\n", Host.Program.Screen().SkipWhile(l => !l.StartsWith("shown: SimMenuTitle")))); }

		[Fact]
		public void SoulsScratch()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[],'soul':[{'id':40000001,'num':" + (sent == null ? 3 : 1) + "},{'id':40000002,'num':5}]");
				Reply(server, "equip/SoulSell.do", f => { sent = "soulId=" + f["soulId"] + " num=" + f["num"]; return "'gold':200"; });
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.soulBase = new[] {
					new SimJsonSoulBaseData { id = 40000001, name = "Fire soul", rarity = 3, type = 1, price = 100 },
					new SimJsonSoulBaseData { id = 40000002, name = "Ice soul", rarity = 2, type = 2, price = 50 } };
				EquipMenu(SimEquipCellType.Soul_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + (int)SimSoulCelltype.Num);
				// The box lists both souls; a tap shows the soul's profile, OK closes it.
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimSoulCelltype.Soul_Box).button, () => Object.FindObjectOfType<SimUIIconGallerySoul>()?.FindIcon(1) != null);
				Assert.Contains("_labelNumber: ×3", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIIconGallerySoul>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulProfile>() != null);
				Console.WriteLine(string.Join("\n", Host.Program.Screen()));
				Tap(() => Object.FindObjectOfType<SimUISoulProfile>()?.okButton, () => Object.FindObjectOfType<SimUISoulProfile>() == null);

				// Back to the soul menu, delivery: a soul, two of it, then Deliver sends the sale.
				Tap(() => SimUIManager.menuTitle.buttonBack, () => Object.FindObjectOfType<SimUIIconGallerySoul>() == null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimSoulCelltype.Soul_Delivery).button, () => Object.FindObjectOfType<SimUIIconGallerySoul>()?.FindIcon(1) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGallerySoul>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();
				Tap(() => delivery.plusButton, () => delivery.selectNum == 2);
				Console.WriteLine(string.Join("\n", Host.Program.Screen()));
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() == null);
				Console.WriteLine(sent);
				Console.WriteLine(string.Join("\n", Host.Program.Screen()));
			}
		}

		[Fact]
		public void MoncoreScratch()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'moncoreLevel':1,'moncoreExp':0},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'gem':[{'id':2010000001,'num':" + (sent == null ? 3 : 1) + "},{'id':2010000002,'num':2}]");
				Reply(server, "equip/GearAndGemMerge.do", f => { sent = "target=" + f["target"] + " sacrifice=" + f["sacrifice"]; return "'gear':{'id':1010005001,'uniqueId':11,'level':5,'moncoreLevel':2,'moncoreExp':300000}"; });
				StartHome(server, 30000);
				SimParamManager.jsonGameBaseData.gemBase = new[] {
					new SimJsonGemBaseData { id = 2010000001, name = "Red gem", rarity = 3, type = 1, exp = 200000, price = 100 },
					new SimJsonGemBaseData { id = 2010000002, name = "Blue gem", rarity = 2, type = 1, exp = 100000, price = 50 } };
				SimParamManager.jsonGameBaseData.abilityMoncoreBase = new[] {
					new SimJsonAbilityMoncoreBaseData { monsterId = 1300000025, effect_type = 1, effect_id = 1, name = "Wolf core", level_max = 15, effect1_min = 1, effect1_max = 10 },
					new SimJsonAbilityMoncoreBaseData { monsterId = 1300000025, effect_type = 2, effect_id = 2, name = "Wolf fang", level_max = 15, effect1_min = 1, effect1_max = 10 } };
				EquipMenu(SimEquipCellType.Moncore, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + (int)SimMoncoreCelltype.Num);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimMoncoreCelltype.Gem_Box).button, () => Object.FindObjectOfType<SimUIIconGalleryGem>()?.FindIcon(1) != null);
				Console.WriteLine(string.Join("\n", Host.Program.Screen()));
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGem>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIMoncoreProfile>() != null);
				Tap(() => Object.FindObjectOfType<SimUIMoncoreProfile>()?.okButton, () => Object.FindObjectOfType<SimUIMoncoreProfile>() == null);
				Tap(() => SimUIManager.menuTitle.buttonBack, () => Object.FindObjectOfType<SimUIIconGalleryGem>() == null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimMoncoreCelltype.Moncore_Strength).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				Show();
				SimUIEquipMaterialGear strength = Object.FindObjectOfType<SimUIEquipMaterialGear>();
				Tap(() => strength.materialGearButton[0], () => Object.FindObjectOfType<SimUIIconGalleryGem>()?.FindIcon(1) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGem>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIMoncoreNumSelect>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIMoncoreNumSelect>().plusButton, () => Object.FindObjectOfType<SimUIMoncoreNumSelect>().selectNum == 2);
				Tap(() => Object.FindObjectOfType<SimUIMoncoreNumSelect>()?.okButton, () => Object.FindObjectOfType<SimUIMoncoreNumSelect>() == null && Object.FindObjectOfType<SimUIIconGalleryGem>() == null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => sent != null);
				for (int i = 0; i < 90; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		static SimJsonOrbBaseData Orb(int id, string name, int rarity, int evolvesTo)
		{
			return new SimJsonOrbBaseData { id = id, name = name, rarity = rarity, property = 1, category = 1, parts = 1, type = 1,
				level = Enumerable.Range(1, 5).Select(l => new SimJsonOrbLevelBaseData { level = l, gold = 100 * l, price = 50 * l, abilityName = name + " " + l }).ToArray(),
				evolution = new SimJsonOrbEvolutionBaseData { orbId = evolvesTo, gold = 300, needLevel = 3 } };
		}

		[Fact]
		public void OrbsScratch()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'orb':[{'id':30000001,'uniqueId':61,'level':1},{'id':30000001,'uniqueId':62,'level':1},{'id':30000002,'uniqueId':63,'level':3}" + (sent == null ? ",{'id':30000001,'uniqueId':64,'level':1}" : "") + "]");
				Reply(server, "equip/OrbSell.do", f => { sent = "orbId=" + f["orbId"] + " level=" + f["level"] + " num=" + f["num"]; return "'gold':100,'medal':0"; });
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length > 8); for (int i = 0; i < 60; i++) Player.RunFrame(); Show(); Console.WriteLine(Object.FindObjectsOfType<SimUICellText>().Length);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 6).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>() != null); for (int i = 0; i < 90; i++) Player.RunFrame(); Show();
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIOrbProfile>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIOrbProfile>()?.okButton, () => Object.FindObjectOfType<SimUIOrbProfile>() == null);
				Tap(() => SimUIManager.menuTitle.buttonBack, () => Object.FindObjectOfType<SimUIIconGalleryOrb>() == null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 4).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(2) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();
				Tap(() => delivery.plusButton, () => delivery.selectNum == 2);
				Show();
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() == null);
				for (int i = 0; i < 30; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch2()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'orb':[{'id':30000001,'uniqueId':61,'level':" + (sent == null ? 1 : 2) + "},{'id':30000002,'uniqueId':63,'level':3}]");
				Reply(server, "equip/OrbGrow.do", f => { sent = "uniqueId=" + f["uniqueId"] + " type=" + f["type"]; return "'res':0"; });
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + 7);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 2).button, () => Object.FindObjectsOfType<SimUICellText>().Length == 15 + 2);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimOrbStrCellType.Cell_Orb).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(1) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIOrbStrengthStatus>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => sent != null);
				for (int i = 0; i < 90; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch3()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'orb':[" + (sent == null ? "{'id':30000001,'uniqueId':61,'level':3},{'id':30000003,'uniqueId':65,'level':1}," : "{'id':30000002,'uniqueId':61,'level':1},") + "{'id':30000003,'uniqueId':66,'level':1}]");
				Reply(server, "equip/OrbEvolution.do", f => { sent = "uniqueId=" + f["uniqueId"] + " target=" + f["target"] + " type=" + f["type"]; return "'orb':{'id':30000002,'uniqueId':61,'level':1}"; });
				StartHome(server, 1000);
				SimJsonOrbBaseData fire = Orb(30000001, "Fire orb", 2, 30000002);
				fire.evolution.recipe = new[] { new SimJsonRecipeData { itemId = 30000003, num = 1, level = 1 } };
				SimParamManager.jsonGameBaseData.orbBase = new[] { fire, Orb(30000002, "Flame orb", 3, 0), Orb(30000003, "Spark orb", 1, 0) };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + 7);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 3).button, () => Object.FindObjectsOfType<SimUICellText>().Length == 15 + 2);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimOrbEvoCellType.Orb_Evo_Cell_Orb).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(0) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIOrbEvolutionMaterial>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIOrbEvolutionMaterial>().materialButton[0], () => Object.FindObjectsOfType<SimUIIconGalleryOrb>().Length == 2); for (int i = 0; i < 60; i++) Player.RunFrame(); Show();
				Show();
				Tap(() => Newest<SimUIIconGalleryOrb>().FindIcon(1).button, () => Newest<SimUIIconGalleryOrb>().FindIcon(1).orbIcon.selection > 0);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEvolutionSelect>()?.OkButton, () => Object.FindObjectsOfType<SimUIIconGalleryOrb>().Length == 1);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => sent != null);
				for (int i = 0; i < 90; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch4()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5}],'orbRecipe':[{'receiptId':60000001,'id':30000001,'num':2},{'receiptId':60000002,'id':30000002,'num':1}],"
					+ "'orb':[{'id':30000002,'uniqueId':63,'level':3}" + (sent == null ? "" : ",{'id':30000001,'uniqueId':64,'level':1}") + "]");
				Reply(server, "equip/OrbCreate.do", f => { sent = "orbId=" + f["orbId"] + " type=" + f["type"]; return "'res':0"; });
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + 7);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 0).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(1) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipOrbGenerate>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => sent != null);
				for (int i = 0; i < 90; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch5()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'orb':[{'id':0,'uniqueId':0,'slotLevel':3},{'id':0,'uniqueId':0,'slotLevel':3}]},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'orb':[{'id':30000001,'uniqueId':61,'level':1},{'id':30000002,'uniqueId':63,'level':3}]");
				// The gear as it would be with the orbs tried (its unique id, then a unique id a slot).
				Reply(server, "equip/OrbTryEquip.do", f => { Console.WriteLine("try " + f["equip"]); return "'gearData':{'id':1010005001,'uniqueId':11,'level':5,'orb':["
					+ string.Join(",", f["equip"].Split(',').Skip(1).Take(2).Select(u => u == "63" ? "{'id':30000002,'uniqueId':63,'level':3,'slotLevel':3}" : "{'id':0,'uniqueId':0,'slotLevel':3}")) + "]}"; });
				Reply(server, "equip/OrbEquip.do", f => { sent = "equip=" + f["equip"]; return "'res':0"; });
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				SimParamManager.jsonGameBaseData.gearBase[0].orbSlot = 2;
				SimParamManager.jsonGameBaseData.gearBase[0].startTime = 1;
				SimParamManager.jsonGameBaseData.gearBase[0].endTime = 4102444800;
				SimParamManager.jsonGameBaseData.gearBase[0].orbSlotInfo = Enumerable.Range(0, 8).Select(n => new SimJsonOrbSlotInfoBaseData { orbSlotRarity = n < 2 ? 3 : -1, orbSlotMaxRarity = 5 }).ToArray();
				SimParamManager.jsonGameBaseData.gearCategory = new[] { new SimJsonGearCategoryData { id = 0, name = "Sword" } };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + 7);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 1).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);
				foreach (var go in Player.Live()) foreach (var c in go.GetComponents<SimUIDetailGearProfile>()) { Console.WriteLine("GP " + go.name + " " + go.activeSelf + " " + go.activeInHierarchy); for (var t = go.transform.parent; t != null; t = t.parent) Console.WriteLine("  P " + t.name + " " + t.gameObject.activeSelf); }
				Show();
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbSlot, () => Object.FindObjectOfType<SimUIDetailOrbPlates>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIDetailOrbPlates>().orbPlates[0].buttonEquip, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(1) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(1).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>() == null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbOk, () => Object.FindObjectOfType<SimUIEquipGearChangeWindow>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIEquipGearChangeWindow>()?.buttonOk, () => sent != null);
				for (int i = 0; i < 90; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch6()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string orb = "{'id':30000001,'uniqueId':61,'level':1}";
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'orb':[" + orb + "]},{'id':1010005003,'uniqueId':13,'level':1,'orb':[{'id':30000002,'uniqueId':63,'level':3}]},{'id':1010005004,'uniqueId':14,'level':2,'orb':[" + orb.Replace("61", "62") + "]}],"
					+ "'orb':[" + orb + "," + orb.Replace("61", "62") + ",{'id':30000002,'uniqueId':63,'level':3}]");
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				EquipMenu(SimEquipCellType.Orb_Menu, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + 7);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == 5).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>()?.FindIcon(2) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryOrb>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(1) != null);
				Show();
			}
		}

		[Fact]
		public void OrbsScratch7()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'orb':[{'id':0,'uniqueId':0,'slotLevel':" + (sent == null ? 1 : 2) + "},{'id':0,'uniqueId':0,'slotLevel':1}]},{'id':1010005003,'uniqueId':13,'level':1},{'id':1010005004,'uniqueId':14,'level':1}],"
					+ "'orb':[{'id':30000001,'uniqueId':61,'level':1},{'id':30000002,'uniqueId':63,'level':3}]");
				Reply(server, "equip/OrbSlotGrow.do", f => { sent = "uniqueId=" + f["uniqueId"] + " slotNum=" + f["slotNum"] + " target=" + f["target"]; return "'res':0,'success':true,'gear':{'id':1010005001,'uniqueId':11,'level':5,'orb':[{'id':0,'uniqueId':0,'slotLevel':2},{'id':0,'uniqueId':0,'slotLevel':1}]}"; });
				StartHome(server, 5000);
				SimParamManager.jsonGameBaseData.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002), Orb(30000002, "Flame orb", 3, 0) };
				SimParamManager.jsonGameBaseData.gearBase[0].orbSlot = 2;
				SimParamManager.jsonGameBaseData.gearBase[0].startTime = 1;
				SimParamManager.jsonGameBaseData.gearBase[0].endTime = 4102444800;
				SimParamManager.jsonGameBaseData.gearBase[0].orbSlotStrRate = 50;
				SimParamManager.jsonGameBaseData.gearBase[0].orbSlotInfo = Enumerable.Range(0, 8).Select(n => new SimJsonOrbSlotInfoBaseData { orbSlotRarity = n < 2 ? 3 : -1, orbSlotMaxRarity = 5 }).ToArray();
				SimParamManager.jsonGameBaseData.gearCategory = new[] { new SimJsonGearCategoryData { id = 0, name = "Sword" } };
				SimParamManager.jsonGameBaseData.rarityData = Enumerable.Range(0, 5).Select(r => new SimJsonRarityData { lvup_slot_gold = 100 * r }).ToArray();
				foreach (SimJsonGearBaseData material in SimParamManager.jsonGameBaseData.gearBase.Skip(2)) material.orbSlotStrRate = material.orbSlotExRate = 10;
				SimParamManager.jsonGameBaseData.orbSlotLevelupBaseData = new[] { new SimJsonOrbSlotLevelupBaseData { id = 0, normalSlotRate = new[] { 50, 40, 30, 20, 10 }, extraSlotRate = new[] { 25, 20, 15, 10, 5 } } };
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Menu).button, () => Object.FindObjectsOfType<SimUICellText>().Length == 14);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)SimEquipGearCellType.Gear_OrbSlot).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbSlot, () => Object.FindObjectOfType<SimUIDetailOrbPlates>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIDetailOrbPlates>().orbPlates[0].buttonOrbGrow, () => Object.FindObjectOfType<SimUIOrbSlotMaterial>() != null);
				Show();
				Tap(() => Object.FindObjectOfType<SimUIOrbSlotMaterial>().materialButton[0], () => Object.FindObjectOfType<SimUIOrbSlotStrengthMaterial>() != null && Newest<SimUIIconGalleryGear>().FindIcon(1) != null);
				Show();
				Tap(() => Newest<SimUIIconGalleryGear>().FindIcon(1).button, () => SimOrbSlotWindow.orbSlotParam.selectCount == 1);
				Tap(() => Object.FindObjectOfType<SimUIOrbSlotStrengthMaterial>()?.OkButton, () => Object.FindObjectOfType<SimUIOrbSlotStrengthMaterial>() == null);
				Show(); Console.WriteLine("START " + Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton.isEnable + " " + SimOrbSlotWindow.orbSlotParam.selectCount);
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => sent != null);
				for (int i = 0; i < 120; i++) Player.RunFrame();
				Console.WriteLine(sent);
				Show();
			}
		}
	}
}

/*
 * Drives the equip menu's soul, moncore-gem and orb screens by tapping, against replies registered
 * on a local GameServer.Server. These tests are partial members of HomeJobsTests and use its
 * Reply, StartHome, Tap and RunUntil helpers. Each test registers the replies it needs, starts the
 * home, adds item base data, then walks screens by tapping buttons and waiting on conditions.
 * Request handlers record what the game sent in a captured string, and assertions compare that
 * string and the rendered screen text. The orb tests restart the home between sections through
 * OrbMenu, so each section starts from the same equipment reply and freshly applied orb base data.
 */
using System;
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// The equip menu's souls, moncores and gems, and orbs (item ids: orbs of kind 3, souls of kind 4, gems of kind 201).
	public partial class HomeJobsTests
	{
		// Equip, then the cell of that menu, until its own cells are there.
		static void EquipMenu(SimEquipCellType cell, int cells)
		{
			// Equip's own menu is open once exactly eight cell texts exist. Every submenu count
			// below adds to these eight.
			Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
			// First is enough here because only Equip's cells exist yet. The wait then needs
			// Equip's eight cells plus the submenu's, so cells must be the submenu's exact cell
			// count; otherwise the Tap fails once its frames run out.
			Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)cell).button, () => Object.FindObjectsOfType<SimUICellText>().Length == 8 + cells);
		}

		/// <summary>
		/// With a submenu open, Equip's cell and the submenu's cell can share a buttonNo, and Last
		/// picks the submenu's. Last throws when nothing matches, so Cell only belongs in a Tap
		/// delegate that runs after the cell exists.
		/// </summary>
		static SimUIButton Cell(int buttonNo) { return Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == buttonNo).button; }

		/// <summary>
		/// Taps the title bar's back button until the caller's condition holds.
		/// </summary>
		static void Back(Func<bool> arrived) { Tap(() => SimUIManager.menuTitle.buttonBack, arrived); }

		[Fact]
		public void SoulBoxShowsASoulsProfileAndDeliverySellsTheCountPicked()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				// The equipment reply reads sent on every request: before the sale it lists three
				// fire souls, after it one. The list's refresh after Deliver is therefore what
				// makes ×1 appear.
				Reply(server, "equip/GetEquipData.do", _ => "'soul':[{'id':40000001,'num':" + (sent == null ? 3 : 1) + "},{'id':40000002,'num':5}]");
				// Records the sale's fields and answers 200 gold, which the home adds to its 1000.
				Reply(server, "equip/SoulSell.do", f => { sent = "soulId=" + f["soulId"] + " num=" + f["num"]; return "'gold':200"; });
				StartHome(server, 1000);
				// Set after StartHome because StartHome replaces jsonGameBaseData with a fresh
				// parse. The screens read this data only when they open below.
				SimParamManager.jsonGameBaseData.soulBase = new[] { new SimJsonSoulBaseData { id = 40000001, name = "Fire soul", rarity = 3, price = 100 },
					new SimJsonSoulBaseData { id = 40000002, name = "Ice soul", rarity = 2, price = 50 } };

				// The box lists both souls; a tap shows the soul's profile, OK closes it.
				EquipMenu(SimEquipCellType.Soul_Menu, (int)SimSoulCelltype.Num);
				// Waiting for the second icon rather than the first makes sure both souls are
				// listed before their counts are checked.
				Tap(() => Cell((int)SimSoulCelltype.Soul_Box), () => Object.FindObjectOfType<SimUIIconGallerySoul>()?.FindIcon(1) != null);
				Assert.Contains("_labelNumber: ×3", Host.Program.Screen());
				Assert.Contains("_labelNumber: ×5", Host.Program.Screen());
				// Icon 0 is the fire soul, listed first as in the reply.
				Tap(() => Object.FindObjectOfType<SimUIIconGallerySoul>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulProfile>() != null);
				Assert.Contains("_nameLabel: Fire soul", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUISoulProfile>()?.okButton, () => Object.FindObjectOfType<SimUISoulProfile>() == null);

				// Delivery: the soul, two of it for twice its price; Deliver sends the sale, adds the gold and the list shows what is left.
				Back(() => Object.FindObjectOfType<SimUIIconGallerySoul>() == null);
				// The delivery cell opens the same soul gallery, here for choosing what to sell.
				Tap(() => Cell((int)SimSoulCelltype.Soul_Delivery), () => Object.FindObjectOfType<SimUIIconGallerySoul>()?.FindIcon(1) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGallerySoul>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				// Kept in a local so plusButton and selectNum refer to the same window instance
				// while it stays open.
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();
				// Tap presses plus every fifteen frames until the count reads 2, so the wait
				// decides how many presses happen, not a fixed number.
				Tap(() => delivery.plusButton, () => delivery.selectNum == 2);
				// Two souls at the fire soul's price of 100 give the 200 shown.
				Assert.Equal("200", delivery.totalGoldLabel.text);
				// The wait needs both the window to be gone and the refreshed list to show one
				// soul left (3 − 2).
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() == null && Host.Program.Screen().Contains("_labelNumber: ×1"));
				Assert.Equal("soulId=40000001 num=2", sent);
				// 1000 starting gold plus the reply's 200.
				Assert.Contains("_labelResourceGold: 1200", Host.Program.Screen());
			}
		}

		[Fact]
		public void ARefusedSoulSaleShowsItsMessageAndKeepsTheGoldAndTheDeliveryOpen()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Fixed reply: three fire souls and five ice souls, unchanged by the refused sale.
				Reply(server, "equip/GetEquipData.do", "'soul':[{'id':40000001,'num':3},{'id':40000002,'num':5}]");
				// Repeats res and msg after ok's zero res. The test expects the message to appear,
				// so the later res 1301 is the one the game acts on.
				Reply(server, "equip/SoulSell.do", "'res':1301,'msg':'The soul cannot be sold now'");
				StartHome(server, 1000);
				SimParamManager.jsonGameBaseData.soulBase = new[] { new SimJsonSoulBaseData { id = 40000001, name = "Fire soul", rarity = 3, price = 100 },
					new SimJsonSoulBaseData { id = 40000002, name = "Ice soul", rarity = 2, price = 50 } };
				EquipMenu(SimEquipCellType.Soul_Menu, (int)SimSoulCelltype.Num);
				Tap(() => Cell((int)SimSoulCelltype.Soul_Delivery), () => Object.FindObjectOfType<SimUIIconGallerySoul>()?.FindIcon(1) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGallerySoul>().FindIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();

				// The refusal's message shows; after it the delivery takes input again, and Cancel leaves with the gold unchanged.
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUIMessageDialog>() != null);
				// The screen's text is joined with newlines, so the message only has to appear
				// somewhere within it.
				Assert.Contains("The soul cannot be sold now", string.Join("\n", Host.Program.Screen()));
				// The ?. keeps the delegate from throwing on frames before the dialog's button
				// exists.
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>()?.button, () => Object.FindObjectOfType<SimUIMessageDialog>() == null);
				// Cancel is pressed on the window captured before the refusal, which shows that
				// the refusal left it open.
				Tap(() => delivery.cancelButton, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() == null);
				// Both the stored user gold and the shown label stay at the starting 1000.
				Assert.Equal(1000, SimParamManager.jsonHome.userParam.gold);
				Assert.Contains("_labelResourceGold: 1000", Host.Program.Screen());
			}
		}

		[Fact]
		public void GemBoxShowsAGemAndMoncoreStrengthenSendsTheGemsPickedAndShowsTheNewLevel()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null;
				// The sword 11 carries moncoreLevel 1 and the stone 13 none; the gems are three
				// red and two blue.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'moncoreLevel':1},{'id':1010005003,'uniqueId':13,'level':1}],"
					+ "'gem':[{'id':2010000001,'num':3},{'id':2010000002,'num':2}]");
				// Records target and sacrifice, and answers with the sword at moncore level 2.
				Reply(server, "equip/GearAndGemMerge.do", f =>
				{
					sent = "target=" + f["target"] + " sacrifice=" + f["sacrifice"];
					return "'gear':{'id':1010005001,'uniqueId':11,'level':5,'moncoreLevel':2,'moncoreExp':400000}";
				});
				// 30000 gold, enough for the 20000 that the two red gems cost.
				StartHome(server, 30000);
				// The red gem's exp of 200000, taken twice, gives the +400000 asserted below.
				SimParamManager.jsonGameBaseData.gemBase = new[] { new SimJsonGemBaseData { id = 2010000001, name = "Red gem", type = 1, rarity = 3, exp = 200000 },
					new SimJsonGemBaseData { id = 2010000002, name = "Blue gem", type = 1, rarity = 2, exp = 100000 } };
				// The sword's monster has moncore abilities: it is the moncore listed.
				SimParamManager.jsonGameBaseData.abilityMoncoreBase = new[] { 1, 2 }.Select(type => new SimJsonAbilityMoncoreBaseData { monsterId = 1300000025, effect_type = type, name = "Core " + type, level_max = 15 }).ToArray();

				// The gem box lists both gems; a tap shows the gem's detail.
				EquipMenu(SimEquipCellType.Moncore, (int)SimMoncoreCelltype.Num);
				// Icon 1 means both gem kinds are listed.
				Tap(() => Cell((int)SimMoncoreCelltype.Gem_Box), () => Object.FindObjectOfType<SimUIIconGalleryGem>()?.FindIcon(1) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGem>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIMoncoreProfile>() != null);
				Assert.Contains("_nameLabel: Red gem", Host.Program.Screen());
				// OK closes the gem's profile before Back leaves the box.
				Tap(() => Object.FindObjectOfType<SimUIMoncoreProfile>()?.okButton, () => Object.FindObjectOfType<SimUIMoncoreProfile>() == null);

				// Strengthen: the sword, then two red gems (400000 exp, 20000 gold); Start sends them and shows the level reached.
				Back(() => Object.FindObjectOfType<SimUIIconGalleryGem>() == null);
				// Waits for the first gear; the next assertion checks that no second gear follows,
				// so only the sword is offered.
				Tap(() => Cell((int)SimMoncoreCelltype.Moncore_Strength), () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Assert.Null(Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(1));
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				// The first material slot opens the gem gallery; icon 1 means both gems are
				// offered.
				Tap(() => Object.FindObjectOfType<SimUIEquipMaterialGear>().materialGearButton[0], () => Object.FindObjectOfType<SimUIIconGalleryGem>()?.FindIcon(1) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGem>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIMoncoreNumSelect>() != null);
				// The plus press repeats until two red gems are chosen.
				Tap(() => Object.FindObjectOfType<SimUIMoncoreNumSelect>().plusButton, () => Object.FindObjectOfType<SimUIMoncoreNumSelect>().selectNum == 2);
				// OK closes the gem gallery and returns to the strengthen screen, whose labels are
				// checked next.
				Tap(() => Object.FindObjectOfType<SimUIMoncoreNumSelect>()?.okButton, () => Object.FindObjectOfType<SimUIIconGalleryGem>() == null);
				Assert.Contains("_getExpLabel: +400000", Host.Program.Screen());
				Assert.Contains("_needGoldLabel: 20000", Host.Program.Screen());
				// Start waits for the strengthen result screen.
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => Host.Program.Screen().Contains("shown: composition_result_strengthen"));
				// "Lv 2" comes from the reply's moncoreLevel and "/15" from the abilities'
				// level_max.
				RunUntil(() => Host.Program.Screen().Contains("_labelWord: Lv 2/15"));
				// The sacrifice lists the gem id, then its count, each followed by a comma.
				Assert.Equal("target=11 sacrifice=2010000001,2,", sent);
			}
		}

		/// <summary>
		/// Builds one orb base row for the orb tests. Property, category, parts and type are fixed
		/// to 1. It has five level rows whose gold is 100 × level and price 50 × level. Its
		/// evolution goes into evolvesTo for 300 gold from level 1, using the recipe given. For
		/// example, level 2's row holds gold 200 and price 100.
		/// </summary>
		static SimJsonOrbBaseData Orb(int id, string name, int rarity, int evolvesTo, params SimJsonRecipeData[] recipe)
		{
			return new SimJsonOrbBaseData { id = id, name = name, rarity = rarity, property = 1, category = 1, parts = 1, type = 1,
				level = Enumerable.Range(1, 5).Select(l => new SimJsonOrbLevelBaseData { level = l, gold = 100 * l, price = 50 * l }).ToArray(),
				evolution = new SimJsonOrbEvolutionBaseData { orbId = evolvesTo, gold = 300, needLevel = 1, recipe = recipe } };
		}

		// The home, with the orbs' base data and the sword's two orb slots (its detail shows the free-removal period).
		static void StartOrbHome(GameServer.Server server)
		{
			// StartHome comes first because it replaces the base data with a fresh parse.
			// Everything below edits that copy and is lost at the next StartHome.
			StartHome(server, 5000);
			SimJsonGameBaseData data = SimParamManager.jsonGameBaseData;
			// The fire orb evolves into the flame orb with one level-1 spark orb, which the
			// evolution section picks as its material.
			data.orbBase = new[] { Orb(30000001, "Fire orb", 2, 30000002, new SimJsonRecipeData { itemId = 30000003, num = 1, level = 1 }), Orb(30000002, "Flame orb", 3, 0), Orb(30000003, "Spark orb", 1, 0) };
			// gearBase[0] is the sword, the first gear in the parsed base data.
			data.gearBase[0].orbSlot = 2;
			// Eight slot rows, matching the eight slot values of the equip request. The first two
			// have rarity 3 and the rest -1, in line with orbSlot 2.
			data.gearBase[0].orbSlotInfo = Enumerable.Range(0, 8).Select(n => new SimJsonOrbSlotInfoBaseData { orbSlotRarity = n < 2 ? 3 : -1, orbSlotMaxRarity = 5 }).ToArray();
			data.gearBase[0].startTime = 1;
			data.gearBase[0].endTime = 4102444800;
			// Skip(2) leaves out the sword and the great sword. Every other gear, including the
			// stone used as slot material, gets both rates of 10.
			foreach (SimJsonGearBaseData material in data.gearBase.Skip(2)) material.orbSlotStrRate = material.orbSlotExRate = 10;
			// Five rarity rows with lvup_slot_gold 0, 100, 200, 300 and 400.
			data.rarityData = Enumerable.Range(0, 5).Select(r => new SimJsonRarityData { lvup_slot_gold = 100 * r }).ToArray();
			data.orbSlotLevelupBaseData = new[] { new SimJsonOrbSlotLevelupBaseData { normalSlotRate = new[] { 50, 40, 30 }, extraSlotRate = new[] { 25, 20, 15 } } };
		}

		// The home again, then the orb menu's cell.
		static void OrbMenu(GameServer.Server server, int cell, Func<bool> arrived)
		{
			// Restarting the home closes whatever screen the previous section left open, so each
			// section starts from the same place.
			StartOrbHome(server);
			// The orb menu has seven cells, on top of Equip's eight.
			EquipMenu(SimEquipCellType.Orb_Menu, 7);
			Tap(() => Cell(cell), arrived);
		}

		[Fact]
		public void AHuntersGearWithFewerOrbsThanSlotsShowsTheSlotsClosed()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The deck's sword has two orb slots but comes without orbs.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5}]");
				// The orb base data gives the sword two slots, but this test's reply gives it no
				// orbs.
				StartOrbHome(server);
				// Goes straight to Equip's deck cell, not to the orb menu.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
				Tap(() => Cell((int)SimEquipCellType.Gear_Equip), () => Object.FindObjectOfType<SimUIEquipGearEdit>() != null);
				Tap(() => Object.FindObjectOfType<SimUIEquipGearEdit>().buttonEquipEdits[0], () => Object.FindObjectOfType<SimUIDetailEquipPlates>() != null);
				SimUIDetailEquipPlate sword = Object.FindObjectOfType<SimUIDetailEquipPlates>().equipPlates[0];
				// The first plate shows the deck's sword, unique id 11.
				Assert.Equal(11, sword.gearIcon.gearData?.uniqueId);
				// Both slots that the base data gives are shown but not enabled.
				Assert.All(sword.orbIcons.Take(2), slot => Assert.False(slot.enabled));
			}
		}

		/// <summary>
		/// Returns null when no orb gallery is open or the icon is absent, so wait conditions can
		/// call it before a gallery opens. With two galleries open, it reads the last one found.
		/// </summary>
		static SimUICommonIcon OrbIcon(int index) { return Object.FindObjectsOfType<SimUIIconGalleryOrb>().LastOrDefault()?.FindIcon(index); }

		[Fact]
		public void OrbScreensListTheOrbsAndSendGenerateStrengthEvolutionSaleChangeAndSlotStrength()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Fire orbs 61, 67 free, 62 on the rock, 64 on the stone; flame orbs 63 free, 66 on the stone; spark orb 65; a stone without orbs.
				Func<int, int, int, string> orb = (id, uniqueId, level) => "{'id':" + id + ",'uniqueId':" + uniqueId + ",'level':" + level + ",'slotLevel':3}";
				// The sword 11 has two empty slots at slotLevels 3 and 1. The stone 13 wears 64
				// and 66, and the rock 14 wears 62. Stone 15 wears nothing, which makes it the
				// slot-strength material. Orbs 61 and 67 are the fire orbs worn by no gear.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'orb':[" + orb(0, 0, 0) + "," + orb(0, 0, 0).Replace("'slotLevel':3", "'slotLevel':1") + "]},"
					+ "{'id':1010005003,'uniqueId':13,'level':1,'orb':[" + orb(30000001, 64, 1) + "," + orb(30000002, 66, 3) + "]},{'id':1010005004,'uniqueId':14,'level':1,'orb':[" + orb(30000001, 62, 1) + "]},{'id':1010005003,'uniqueId':15,'level':1}],"
					+ "'orb':[" + orb(30000001, 61, 1) + "," + orb(30000001, 62, 1) + "," + orb(30000002, 63, 3) + "," + orb(30000001, 64, 1) + "," + orb(30000003, 65, 1) + "," + orb(30000002, 66, 3) + "," + orb(30000001, 67, 1) + "],"
					+ "'orbRecipe':[{'receiptId':60000001,'id':30000001,'num':2},{'receiptId':60000002,'id':30000002,'num':1}]");
				string sent = null;
				// Registers a reply that overwrites sent with the path and the named request
				// fields as key=value, so after each section sent holds only its latest request.
				Action<string, Func<System.Collections.Generic.Dictionary<string, string>, string>, string[]> send = (path, result, fields) =>
					Reply(server, "equip/" + path, f => { sent = path + " " + string.Join(" ", fields.Select(k => k + "=" + f[k])); return result(f); });
				send("OrbCreate.do", _ => "'res':0", new[] { "orbId" });
				send("OrbGrow.do", _ => "'res':0", new[] { "uniqueId" });
				// The evolution answers with orb 61 turned into a flame orb.
				send("OrbEvolution.do", _ => "'orb':" + orb(30000002, 61, 1), new[] { "uniqueId", "target" });
				send("OrbSell.do", _ => "'gold':200", new[] { "orbId", "level", "num" });
				send("OrbEquip.do", _ => "'res':0", new[] { "equip" });
				send("OrbSlotGrow.do", _ => "'success':true", new[] { "uniqueId", "slotNum", "target" });
				// The sword as it would be with the orbs tried (its unique id, then an orb's a slot).
				Reply(server, "equip/OrbTryEquip.do", f => "'gearData':{'id':1010005001,'uniqueId':11,'level':5,'orb':["
					+ string.Join(",", f["equip"].Split(',').Skip(1).Take(2).Select(u => u == "61" ? orb(30000001, 61, 1) : orb(0, 0, 0))) + "]}");
				// Generation, strength and evolution each end when the item-get window appears.
				Func<bool> itemGet = () => Object.FindObjectOfType<SimUIItemGetWindow>() != null;

				// The box lists the fire and flame orbs held (the spark orb too); a tap shows the orb's profile.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Box, () => OrbIcon(4) != null);
				// Icon 2 is present too, so the box lists more than the fire orbs alone.
				Assert.NotNull(OrbIcon(2));
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIOrbProfile>() != null);
				Assert.Contains("_nameLabel: Fire orb", Host.Program.Screen());

				// Change: the sword's first slot takes a fire orb (tried with the server), then OK sends the orbs worn.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Equip, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(2) != null);
				// Icon 0 is the sword.
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbSlot, () => Object.FindObjectOfType<SimUIDetailOrbPlates>() != null);
				// The first slot plate's equip button opens the orb gallery.
				Tap(() => Object.FindObjectOfType<SimUIDetailOrbPlates>().orbPlates[0].buttonEquip, () => OrbIcon(0) != null);
				// Picking orb 61 closes the gallery; the try-equip reply then fills the slot.
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIIconGalleryOrb>() == null);
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbOk, () => Object.FindObjectOfType<SimUIEquipGearChangeWindow>() != null);
				// Waits only for a request, since OK's next screen is not checked.
				Tap(() => Object.FindObjectOfType<SimUIEquipGearChangeWindow>()?.buttonOk, () => sent != null);
				// The sword's unique id, then one value per base-data slot: 61 in the first and 0
				// in the other seven, each followed by a comma.
				Assert.Equal("OrbEquip.do equip=11,61,0,0,0,0,0,0,0,", sent);

				// Generate lists the two recipes; the first, Start and Yes: the request and the orb got.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Generation, () => OrbIcon(1) != null);
				// Icon 0 is the first recipe, 60000001.
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIEquipOrbGenerate>() != null);
				// Start opens a confirmation; SimRootRun.yes_ answers it.
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(itemGet);
				// Recipe 60000001 produces orb 30000001.
				Assert.Equal("OrbCreate.do orbId=30000001", sent);

				// Strength: the orbs, then a fire orb at level 1 → 2 for 200 gold.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Strength, () => Object.FindObjectsOfType<SimUICellText>().Length == 15 + 2);
				Tap(() => Cell((int)SimOrbStrCellType.Cell_Orb), () => OrbIcon(2) != null);
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIOrbStrengthStatus>() != null);
				// 200 matches the gold of the level-2 row that Orb builds (100 × 2) for a level-1
				// orb.
				Assert.Contains("_labelNeedGold: 200", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(itemGet);
				// Orb 61 is the first fire orb listed.
				Assert.Equal("OrbGrow.do uniqueId=61", sent);

				// Evolution: a fire orb into a flame orb with a spark orb picked as its material.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Evolution, () => Object.FindObjectsOfType<SimUICellText>().Length == 15 + 2);
				// Icon 0 is orb 61, the fire orb to evolve.
				Tap(() => Cell((int)SimOrbEvoCellType.Orb_Evo_Cell_Orb), () => OrbIcon(0) != null);
				// The material screen names the spark orb from the fire orb's recipe.
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIOrbEvolutionMaterial>() != null);
				Assert.Contains("_itemNameLabel: Spark orb", Host.Program.Screen());
				// The material gallery opens beside the orb gallery, so two galleries exist and
				// OrbIcon reads the newer one. Its icon 4 is the spark orb 65.
				Tap(() => Object.FindObjectOfType<SimUIOrbEvolutionMaterial>().materialButton[0], () => Object.FindObjectsOfType<SimUIIconGalleryOrb>().Length == 2 && OrbIcon(4) != null);
				// A positive selection marks the spark orb as chosen.
				Tap(() => OrbIcon(4).button, () => OrbIcon(4).orbIcon.selection > 0);
				// OK closes the material gallery, leaving one orb gallery.
				Tap(() => Object.FindObjectOfType<SimUIEvolutionSelect>()?.OkButton, () => Object.FindObjectsOfType<SimUIIconGalleryOrb>().Length == 1);
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(itemGet);
				// The target lists the spark orb's unique id, followed by a comma.
				Assert.Equal("OrbEvolution.do uniqueId=61 target=65,", sent);

				// Sale: the two free fire orbs for 50 gold each.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Delivery, () => OrbIcon(2) != null);
				// Icon 0 is the fire orbs held loose.
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();
				// Counts up to the two fire orbs that no gear wears (61 and 67).
				Tap(() => delivery.plusButton, () => delivery.selectNum == 2);
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() == null);
				// The sale names the orb kind and level with a count, not unique ids.
				Assert.Equal("OrbSell.do orbId=30000001 level=1 num=2", sent);
				// 5000 plus the reply's 200.
				Assert.Contains("_labelResourceGold: 5200", Host.Program.Screen());

				// Search lists the orbs worn, and a fire orb's wearers: the stone and the rock.
				OrbMenu(server, (int)SimOrbCelltype.Orb_Search, () => OrbIcon(2) != null);
				// Icon 0's wearers gallery needs two entries: the stone and the rock.
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(1) != null);
				Assert.NotNull(Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0));

				// Slot strength, from the gear menu: the sword's second slot with the stone without orbs as material, Start and Yes.
				StartOrbHome(server);
				// Eight Equip cells, as in EquipMenu.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
				// 14 is Equip's 8 plus the gear menu's 6.
				Tap(() => Cell((int)SimEquipCellType.Gear_Menu), () => Object.FindObjectsOfType<SimUICellText>().Length == 14);
				Tap(() => Cell((int)SimEquipGearCellType.Gear_OrbSlot), () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				// Kept so that materials can tell the material gallery apart from this one.
				SimUIIconGalleryGear gears = Object.FindObjectOfType<SimUIIconGalleryGear>();
				// The material gallery is any gear gallery other than the captured one; null until
				// it opens.
				Func<SimUIIconGalleryGear> materials = () => Object.FindObjectsOfType<SimUIIconGalleryGear>().FirstOrDefault(g => g != gears);
				Tap(() => gears.FindIcon(0).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);
				Tap(() => Object.FindObjectOfType<SimUIDetailGearProfile>().buttonOrbSlot, () => Object.FindObjectOfType<SimUIDetailOrbPlates>() != null);
				// orbPlates[1] is the sword's second slot, which the request reports as slotNum 2.
				Tap(() => Object.FindObjectOfType<SimUIDetailOrbPlates>().orbPlates[1].buttonOrbGrow, () => Object.FindObjectOfType<SimUIOrbSlotMaterial>() != null);
				// Icon 2 of the material gallery is stone 15, the gear without orbs.
				Tap(() => Object.FindObjectOfType<SimUIOrbSlotMaterial>().materialButton[0], () => materials()?.FindIcon(2) != null);
				// Waits until the slot window's parameters count one material chosen.
				Tap(() => materials().FindIcon(2).button, () => SimOrbSlotWindow.orbSlotParam.selectCount == 1);
				Tap(() => Object.FindObjectOfType<SimUIOrbSlotStrengthMaterial>()?.OkButton, () => Object.FindObjectOfType<SimUIOrbSlotStrengthMaterial>() == null);
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				// The slot result screen ends the section.
				RunUntil(() => Host.Program.Screen().Contains("shown: composition_result_slot"));
				// The sword 11, slot 2, and stone 15 followed by a comma.
				Assert.Equal("OrbSlotGrow.do uniqueId=11 slotNum=2 target=15,", sent);
			}
		}

		// Two orbs of rarity 4, sold through the confirmation: it shows the medals of both, and both are given.
		[Fact]
		public void ARareOrbSaleGivesTheMedalsOfEachOrbSold()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Two star orbs, 71 and 72, both at level 1.
				Reply(server, "equip/GetEquipData.do", "'orb':[{'id':30000004,'uniqueId':71,'level':1},{'id':30000004,'uniqueId':72,'level':1}]");
				Reply(server, "equip/OrbSell.do", "'gold':100");
				StartOrbHome(server);
				// Rarity 4, with a medal of 10 on every level.
				SimJsonOrbBaseData star = Orb(30000004, "Star orb", 4, 0);
				foreach (SimJsonOrbLevelBaseData level in star.level) level.medal = 10;
				// Appended after StartOrbHome, which would otherwise replace it with a fresh
				// parse.
				SimParamManager.jsonGameBaseData.orbBase = SimParamManager.jsonGameBaseData.orbBase.Concat(new[] { star }).ToArray();
				EquipMenu(SimEquipCellType.Orb_Menu, 7);
				Tap(() => Cell((int)SimOrbCelltype.Orb_Delivery), () => OrbIcon(0) != null);
				Tap(() => OrbIcon(0).button, () => Object.FindObjectOfType<SimUISoulDeliveryWindow>() != null);
				SimUISoulDeliveryWindow delivery = Object.FindObjectOfType<SimUISoulDeliveryWindow>();
				// Both star orbs are chosen.
				Tap(() => delivery.plusButton, () => delivery.selectNum == 2);
				// Waits until the confirmation's OK has a press handler, not just until the window
				// exists.
				Tap(() => delivery.deliveryButton, () => Object.FindObjectOfType<SimUIDeliveryWindow>()?.OkButton.onPressOn != null);
				// Two orbs at 10 medals each give 20.
				Assert.Equal("20", Object.FindObjectOfType<SimUIDeliveryWindow>().gainHunterMedalLabel.text);
				Tap(() => Object.FindObjectOfType<SimUIDeliveryWindow>()?.OkButton, () => Object.FindObjectOfType<SimUIItemGetWindow>() != null);
				// The user's coin takes the 20 medals.
				Assert.Equal(20, SimParamManager.jsonHome.userParam.coin);
			}
		}
	}
}

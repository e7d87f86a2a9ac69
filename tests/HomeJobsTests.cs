using System;
using System.Linq;
using System.Threading;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// The jobs behind the home, reached as a user does: SimRoot started as the title leaves it (login, base data,
	// callFrom Title), the server's replies registered on the game-server stand-in (made-up rows).
	[Collection("player")]
	public partial class HomeJobsTests
	{
		/// <summary>
		/// Every reply starts with these fields, so a test reply names only what its screen reads.
		/// A reply that sets 'res' itself, as the refusal tests do, repeats the key after this
		/// zero, and those tests expect the error it carries to show.
		/// </summary>
		const string ok = "'res':0,'msg':'','stat':0";

		/// <summary>
		/// Lets the JSON in this file be written with single quotes: each one becomes a double
		/// quote, so no name or text in a reply or in the base data may hold an apostrophe of its
		/// own.
		/// </summary>
		static string J(string text) { return text.Replace('\'', '"'); }

		// A reply of the server, given the request's fields.
		static void Reply(GameServer.Server server, string path, Func<System.Collections.Generic.Dictionary<string, string>, string> fields)
		{
			// The server finds a reply by the full request path, so registering a path again
			// replaces the earlier reply for every later request. The function gets the request's
			// form fields by name and runs once per request, which is how the tests capture what
			// was sent.
			server.replies["/socialsv/game/" + path] = f => J("{" + ok + "," + fields(f) + "}");
		}

		/// <summary>
		/// A fixed reply: the same fields for every request of that path, whatever was sent.
		/// </summary>
		static void Reply(GameServer.Server server, string path, string fields) { Reply(server, path, _ => fields); }

		// The base data the jobs read: the level tables, two monsters (and one not bred yet), a gear and two materials (ids of kind 101).
		static readonly string levelCalc = "[{'growth':0,'param':[1,1,0.1,0]},{'growth':1,'param':[1,1,0.2,0]}]";
		/// <summary>
		/// Built once and passed through J. monsterLevelExp3 comes out as 0, 100, … 3100,
		/// thirty-two steps of 100, and orbSlotInfo as eight identical slots. The sword's awake
		/// list starts with an empty step, then step one (400 gold, two wolf souls, one bird soul)
		/// and step two (2000 gold, one of each); the awakening test counts against these. The
		/// stone and rock carry a price of 150 each, which the delivery test sums, and the crab has
		/// no breedMonsterBaseData row.
		/// </summary>
		static readonly string baseData = J("{'levelBaseData':{'playerLevel':[0,100,200,400],'limitLevelMax3':[10,15,20],"
			+ "'gearLevel3':[0,100,200,300,400,500,600,700,800,900,1000],'gearExp3':[10,20,30,40,50,60,70,80,90,100],"
			+ "'monsterLevelExp3':[" + string.Join(",", Enumerable.Range(0, 32).Select(level => level * 100)) + "],"
			+ "'power':" + levelCalc + ",'critical':" + levelCalc + ",'hp':" + levelCalc + ",'attack':" + levelCalc + ",'defence':" + levelCalc + "},"
			+ "'monster':[{'monsterId':1300000025,'name':'Wolf','property':1},{'monsterId':1300000026,'name':'Bird','property':2},{'monsterId':1300000027,'name':'Crab','property':3}],"
			+ "'gearBase':[{'id':1010005001,'name':'Sword','rarity':3,'type':1,'exp':100,'monsterId':1300000025,'purpose':1,'categoryId':1,'gvgPotentialIds':[71,72],"
			+ "'orbSlotInfo':[" + string.Join(",", Enumerable.Repeat("{'orbSlotRarity':-1}", 8)) + "],"
			+ "'awake':[{},{'gold':400,'abilityName':'Keen edge','recipe':[{'itemId':1500000001,'num':2},{'itemId':1500000002,'num':1}]},"
			+ "{'gold':2000,'abilityName':'Keener edge','recipe':[{'itemId':1500000001,'num':1},{'itemId':1500000002,'num':1}]}],"
			+ "'evolution':[{'gearId':1010005002,'gold':500,'comment':['Sharper'],'iconId':[1],'recipe':[{'itemId':1010005003,'num':1},{'itemId':1010005004,'num':1}]}]},"
			+ "{'id':1010005002,'name':'Great sword','rarity':3,'type':1,'exp':100,'monsterId':1300000025},"
			+ "{'id':1010005003,'name':'Stone','rarity':3,'type':1,'exp':100,'price':150,'monsterId':1300000026},"
			+ "{'id':1010005004,'name':'Rock','rarity':3,'type':1,'exp':100,'price':150,'monsterId':1300000026},"
			+ "{'id':1020005001,'name':'Cap','rarity':3,'type':101,'monsterId':1300000025},{'id':1020005002,'name':'Hood','rarity':3,'type':101,'monsterId':1300000026},"
			+ "{'id':1030005001,'name':'Mail','rarity':3,'type':102,'monsterId':1300000025},{'id':1040005001,'name':'Glove','rarity':3,'type':103,'monsterId':1300000026}],"
			+ "'gearCategory':[{'id':1,'name':'Blade'},{'id':2,'name':'Guard'}],"
			+ "'gearPotentialBase':[{'id':71,'name':'Quick hands','detail':'Attacks faster','iconId':1},{'id':72,'name':'Iron skin','detail':'Takes less harm','iconId':2}],"
			+ "'soulBase':[{'id':1500000001,'name':'Wolf soul'},{'id':1500000002,'name':'Bird soul'}],"
			+ "'itemBase':[{'id':20000008,'name':'Key','info':'Opens a door','tab':1,'priority':1,'show':0},{'id':20000009,'name':'Ticket','info':'A ticket','tab':1,'priority':2,'show':2},"
			+ "{'id':20000010,'name':'Old ticket','tab':1,'priority':3,'show':2},{'id':10000001,'name':'Gold','tab':2,'priority':1}],"
			+ "'breedMonsterBaseData':[{'monsterId':1300000025,'rarity':3,'eggId':1400000025,'levelTblNo':1,'power':1,'critical':1,'hp':1,'attMag':1,'hpMag':1},"
			+ "{'monsterId':1300000026,'rarity':3,'eggId':1400000026,'levelTblNo':1,'power':1,'critical':1,'hp':1,'attMag':1,'hpMag':1}],"
			+ "'breedMonsterMaxLevelData':[{'rarity':3,'levelMax':30,'levelDefault':20,'maxLimitBreak':5}],"
			+ "'monsterSkill':[{'id':1,'name':'Bite','max':5},{'id':2,'name':'Howl','max':5}],'monsterSkillLvup':[{'rate':[50,40,30,20,10]}],"
			+ "'monsterLevelUpParamData':[" + string.Join(",", Enumerable.Repeat("{'initialValue':10,'ascendingCurve':1,'rateOfClimb':2,'monotonicIncrease':0}", 3)) + "],"
			+ "'breedMonsterLvupEffectInfo':[{'effectId':1,'attack':{'param1':1},'critical':{'param1':1},'hp':{'param1':1}}]}");

		// The gear box: the sword (of deck 1) at the level given, a stone and a rock.
		static void ReplyGears(GameServer.Server server, int swordLevel)
		{
			// In the galleries below, the box shows in this order: index 0 the sword (uniqueId
			// 11), 1 the stone (13), 2 the rock (14). The sword's level sets the strengthening
			// cost: at level 5, each level-1 material costs (5 + 1) * 100 = 600.
			Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':" + swordLevel + "},{'id':1010005003,'uniqueId':13,'level':1},{'id':1010005004,'uniqueId':14,'level':1}]");
		}

		/// <summary>
		/// Registers the home and deck replies before the scene loads, so its first requests find
		/// them. Then loads SimRoot, sets the static login data, base data and caller as the title
		/// leaves them, and runs frames until the quest home exists. The gold given goes into the
		/// user row, against which the screens check their costs.
		/// </summary>
		static void StartHome(GameServer.Server server, int gold)
		{
			// The login bonus sections are sent empty. The last test fills the rookie one and adds
			// events instead, and those then open their own screens before the home shows.
			Reply(server, "Home.do", "'userParam':{'userId':7,'level':3,'name':'Hunter','exp':150,'stamina':20,'staminaMax':30,'staminaStepTime':300,"
				+ "'license':5,'licenseMax':5,'licenseStepTime':600,'gold':" + gold + ",'gear':3,'gearMax':100,'deckNo':1},"
				+ "'loginBonus':{'normal':{},'rookie':{},'comeback':{},'continuation':{}},"
				+ "'friendList':[{'userId':7,'name':'Hunter','level':3},{'userId':8,'name':'Friend','level':4}]");
			// Deck 1's hunter wears the sword of uniqueId 11, matching the gear box; deck 2 has
			// one empty hunter. Tests that need full decks register GetDeckData.do again after
			// StartHome.
			Reply(server, "GetDeckData.do", "'mainDeckNo':1,'deckData':[{'deckId':1,'hunterData':[{'weapon':{'id':1010005001,'uniqueId':11,'level':5}}]},{'deckId':2,'hunterData':[{}]}]");
			// Each test starts its home from here. SimParamManager's fields are static and set
			// anew below, and the player collection keeps these tests from running side by side.
			SimRootRun.clearScenes_();
			Player.LoadSceneNow("SimRoot");
			// These static fields are set after the load but before the first RunFrame, so the
			// first frame of the scene already sees them.
			SimParamManager.jsonLoginData = new SimJsonLogin();
			// The base data goes through the same JSON reader a server reply would, from the
			// string built above.
			SimParamManager.jsonGameBaseData = SimJsonGameBaseDataSerializer.DeserializeJsonReader(new SysJsonReader(baseData));
			SimParamManager.callOtherScene.callFrom = SimCallFrom.Title;
			// Waits up to 300 frames for the quest home; RunUntil fails the test if it never
			// appears.
			RunUntil(() => Object.FindObjectOfType<SimUIMainHomeQuest>() != null);
		}

		/// <summary>
		/// Steps the player one frame at a time until done holds or the frame limit passes. It then
		/// asserts done, so a timeout fails at that point, and adds ten frames so what follows sees
		/// the screen some frames past its first appearance. With the default limit, a condition
		/// that never holds costs 300 frames and then fails.
		/// </summary>
		static void RunUntil(Func<bool> done, int frames = 300)
		{
			// done is checked before each frame, so a condition that already holds runs no frame
			// here.
			for (int i = 0; i < frames && !done(); i++) Player.RunFrame();
			Assert.True(done());
			for (int i = 0; i < 10; i++) Player.RunFrame();
		}

		// Taps the button, as a user taps again until the screen answers (a window takes no input while it opens),
		// until the next screen is there.
		static void Tap(Func<SimUIButton> button, Func<bool> arrived)
		{
			// Arrival is checked before every frame, so no tap goes out once the next screen is
			// there. Taps go out at i = 0, 15, 30 and so on, at most twenty in the 300 frames,
			// with frames between them for the screen to react.
			for (int i = 0; i < 300 && !arrived(); i++)
			{
				// The button is looked up afresh each frame. The lambda may return null while its
				// screen is still being built, and the tap is then skipped, or it may return a
				// button that was built anew.
				SimUIButton b = button();
				if (i % 15 == 0 && b != null) SimRootRun.tap_(b);
				Player.RunFrame();
			}
			// If 300 frames pass without arrival, RunUntil gives the screen up to 300 more frames
			// without tapping and then fails. On arrival it only adds its ten frames.
			RunUntil(arrived);
		}

		/// <summary>
		/// Takes the last object FindObjectsOfType returns; it is used where a material gallery is
		/// open over the strengthening one. Last throws when no such object exists.
		/// </summary>
		static T Newest<T>() where T : Object { return Object.FindObjectsOfType<T>().Last(); }

		// Equip, the gear menu (its six cells after the eight of Equip), then its cell given, until the box's gear of that
		// index is listed.
		static void ToGearMenu(SimEquipGearCellType cell, int gear)
		{
			// The equip menu counts as open once eight cell texts exist; its Gear_Menu cell then
			// brings the count to fourteen, the eight plus the gear menu's six.
			Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
			Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Menu).button, () => Object.FindObjectsOfType<SimUICellText>().Length == 14);
			// Last is used where the lookups above take First: the eight equip cells are still
			// found beside the six gear-menu cells, and both enums' numbers are compared as plain
			// ints. The arrival waits for the gallery icon of index gear, so callers pass the
			// highest index they need, 2 for a box of three.
			Tap(() => Object.FindObjectsOfType<SimUICellText>().Last(c => c.button.buttonNo == (int)cell).button, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(gear) != null);
		}

		[Fact]
		public void StrengthenShowsTheCostRefusesAShortfallSendsTheMergeAndShowsTheNewLevel()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Stays null unless a merge request reaches the server; the shortfall check below
				// relies on that.
				string sent = null;
				ReplyGears(server, 5);
				// Records target and sacrifice as sent and answers with the sword at level 7,
				// which the result screen must then show.
				Reply(server, "equip/GearMerge.do", f =>
				{
					sent = "target=" + f["target"] + " sacrifice=" + f["sacrifice"];
					return "'gear':{'id':1010005001,'uniqueId':11,'level':7}";
				});
				StartHome(server, 1000);

				// Equip, strengthen, the gear, then materials.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectOfType<SimUICellText>() != null);
				// The strengthening gallery counts as ready once its first icon, the sword,
				// exists.
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Strengs).button,
					() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				SimUIEquipMaterialGear strength = Object.FindObjectOfType<SimUIEquipMaterialGear>();
				// The material button opens a second gallery over the first. It is ready when the
				// picker exists and the newest gallery lists index 2, the rock.
				Tap(() => strength.materialGearButton[0], () => Object.FindObjectOfType<SimUIEquipStrengthMaterial>() != null && Newest<SimUIIconGalleryGear>().FindIcon(2) != null);
				SimUIIconGalleryGear materials = Newest<SimUIIconGalleryGear>();
				SimUIEquipStrengthMaterial picked = Object.FindObjectOfType<SimUIEquipStrengthMaterial>();
				// Each tap adds a level-1 material to the level-5 sword: 600 for the stone, 600
				// more for the rock. The picker therefore shows 600 and then 1200.
				Tap(() => materials.FindIcon(1).button, () => picked.needGoldLabel.text == "600");
				Tap(() => materials.FindIcon(2).button, () => picked.needGoldLabel.text == "1200");
				// OK carries the pick back to the strengthening screen, whose own label then shows
				// the same total.
				Tap(() => picked.OkButton, () => strength.needGoldLabel.text == "1200");

				// Two materials cost (5 + 1) * 100 each, more than the 1000 gold: the cost shows red and Start sends nothing.
				SimUIEquipStrengthBtn buttons = Object.FindObjectOfType<SimUIEquipStrengthBtn>();
				// 1200 is more than the 1000 gold held. A green channel under one half is read as
				// red, and above one half as the colour shown when the cost is met.
				Assert.True(strength.needGoldLabel.color.g < 0.5f);
				Assert.False(buttons.startButton.isEnable);
				// Tapped once directly rather than through Tap, because no screen is expected. The
				// thirty frames give a request time to reach the server before sent is checked.
				SimRootRun.tap_(buttons.startButton);
				for (int i = 0; i < 30; i++) Player.RunFrame();
				Assert.Null(sent);

				// One material less: 600, shown in gold; Start sends the merge, takes the cost and shows the new level.
				Tap(() => strength.materialGearButton[0], () => Object.FindObjectOfType<SimUIEquipStrengthMaterial>() != null && Newest<SimUIIconGalleryGear>().FindIcon(2) != null);
				// The picker was opened anew, so the gallery and picker held from before are
				// looked up again.
				materials = Newest<SimUIIconGalleryGear>();
				picked = Object.FindObjectOfType<SimUIEquipStrengthMaterial>();
				// Tapping the rock again takes it off and leaves the stone: 1200 − 600 = 600.
				Tap(() => materials.FindIcon(2).button, () => picked.needGoldLabel.text == "600");
				Tap(() => picked.OkButton, () => strength.needGoldLabel.text == "600");
				Assert.True(strength.needGoldLabel.color.g > 0.5f);
				// The merge goes out, its reply comes back, and the result screen shows.
				Tap(() => buttons.startButton, () => Host.Program.Screen().Contains("shown: composition_result_strengthen"));

				// Sacrifice lists unique ids, each followed by a comma; only the stone, 13, is
				// left, and target 11 is the sword.
				Assert.Equal("target=11 sacrifice=13,", sent);
				// 1000 − 600 = 400. The merge reply carries no gold, so the new total comes from
				// the cost shown.
				Assert.Contains("_labelResourceGold: 400", Host.Program.Screen());
				// The 7 is the level in the merge reply.
				Assert.Contains("_labelWord: Lv 7/10", Host.Program.Screen());
			}
		}

		[Fact]
		public void AStrengthenTheServerRefusesShowsItsMessageAndStartTakesPressesAgain()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Incremented atomically on each merge request; the last Tap waits for the count
				// to reach 2.
				int sent = 0;
				ReplyGears(server, 5);
				// Every merge is refused with a nonzero res and a message.
				Reply(server, "equip/GearMerge.do", f => { Interlocked.Increment(ref sent); return "'res':1201,'msg':'Not now'"; });
				StartHome(server, 1000);

				// Equip, strengthen, the sword, the stone as its material.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectOfType<SimUICellText>() != null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Strengs).button,
					() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				SimUIEquipMaterialGear strength = Object.FindObjectOfType<SimUIEquipMaterialGear>();
				Tap(() => strength.materialGearButton[0], () => Object.FindObjectOfType<SimUIEquipStrengthMaterial>() != null && Newest<SimUIIconGalleryGear>().FindIcon(2) != null);
				SimUIEquipStrengthMaterial picked = Object.FindObjectOfType<SimUIEquipStrengthMaterial>();
				// Index 1, the stone: (5 + 1) * 100 = 600.
				Tap(() => Newest<SimUIIconGalleryGear>().FindIcon(1).button, () => picked.needGoldLabel.text == "600");
				Tap(() => picked.OkButton, () => strength.needGoldLabel.text == "600");

				// Start: the refusal's message, closed with its button; Start sends the merge again.
				SimUIButton start = Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton;
				// The refusal's message shows in a message dialog, not on the result screen.
				Tap(() => start, () => Host.Program.Screen().Contains("_labelMessage: Not now"));
				// The ?. covers the frames before the dialog's button exists; the wait ends when
				// the dialog is gone.
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>()?.button, () => Object.FindObjectOfType<SimUIMessageDialog>() == null);
				// Start must still answer after a refusal: a second tap sends a second merge and
				// the count reaches 2. If Start stayed shut after the error, this wait would time
				// out.
				Tap(() => start, () => sent == 2);
			}
		}

		[Fact]
		public void AMaterialAtItsLevelCapGivesTheExpOfTheLastLevelInTheTable()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The Cap (a head gear) as material at level 10, its level cap, with no exp of its own: it gives the table's last exp, 100.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1020005001,'uniqueId':15,'level':10}]");
				StartHome(server, 1000);

				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectOfType<SimUICellText>() != null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Strengs).button,
					() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				Tap(() => Object.FindObjectOfType<SimUIEquipMaterialGear>().materialGearButton[0], () => Object.FindObjectOfType<SimUIEquipStrengthMaterial>() != null && Newest<SimUIIconGalleryGear>().FindIcon(1) != null);
				SimUIEquipStrengthMaterial picked = Object.FindObjectOfType<SimUIEquipStrengthMaterial>();
				// The cost follows the material's level the same way as for a level-1 material: (5
				// + 10) * 100 = 1500.
				Tap(() => Newest<SimUIIconGalleryGear>().FindIcon(1).button, () => picked.needGoldLabel.text == "1500");
				// gearExp3 runs from 10 to 100 in ten steps, and its last entry is the 100
				// expected here.
				Assert.Equal("100", picked.gainedExpLabel.text);
			}
		}

		[Fact]
		public void PresentsReceivedOneThenAllLeaveTheBoxEmptyAndTheirDialogsClose()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Present 31 is received alone first; rest holds 32 and 33, which the reply to 31
				// returns as the presents left.
				string present31 = "{'id':31,'text':'Login bonus','data':{'type':1,'id':10000001,'val':2}}";
				string rest = "{'id':32,'text':'Event reward','data':{'type':1,'id':10000002,'val':1}},{'id':33,'text':'Apology','data':{'type':1,'id':10000002,'val':3}}";
				Reply(server, "present/PresentList.do", "'list':[" + present31 + "," + rest + "],'itemNum':3,'page':1,'pageMax':1");
				string sent = null;
				// The reply depends on the ids sent. For "31" the list left holds the other two;
				// for anything else, here the get-all request, the list is empty. The count labels
				// below follow these replies.
				Reply(server, "present/PresentRecv.do", f =>
				{
					sent = f["id"];
					return sent == "31" ? "'list':[" + rest + "],'itemNum':2,'page':1,'pageMax':1" : "'list':[],'itemNum':0,'page':1,'pageMax':1";
				});
				StartHome(server, 1000);
				Tap(() => Object.FindObjectOfType<SimUITopButtons>().buttonPresent, () => Object.FindObjectOfType<SimUIPresentGetAll>() != null);
				// The itemNum of the list reply.
				Assert.Equal("3", Object.FindObjectOfType<SimUIPresentGetAll>().labelItemNum.text);

				// One present: its item-get dialog, closed by OK; the box keeps the other two.
				Tap(() => Object.FindObjectsOfType<SimPresentCellBar>().FirstOrDefault(c => c.presentID == 31)?.button, () => Object.FindObjectOfType<SimUIItemGetWindow>() != null);
				// A single receive sends just that present's id.
				Assert.Equal("31", sent);
				Tap(() => Object.FindObjectOfType<SimUIItemGetWindow>().OkButtonSingle, () => Object.FindObjectOfType<SimUIItemGetWindow>() == null);
				Assert.Equal("2", Object.FindObjectOfType<SimUIPresentGetAll>().labelItemNum.text);

				// All the rest: one request with both ids, the box is empty and its notice closes with its button.
				Tap(() => Object.FindObjectOfType<SimUIPresentGetAll>().buttonGetAll, () => Object.FindObjectOfType<SimUIDialogButton>() != null);
				// Get-all sends the remaining ids joined by commas, with no trailing comma, unlike
				// the gear requests.
				Assert.Equal("32,33", sent);
				// The count follows the empty list of the get-all reply.
				Assert.Equal("0", Object.FindObjectOfType<SimUIPresentGetAll>().labelItemNum.text);
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>().button, () => Object.FindObjectOfType<SimUIMessageDialog>() == null);
			}
		}

		[Fact]
		public void AGemPresentWhoseGemTheBaseDataLacksStillOpensADialogThatCloses()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Present 41's item id appears in no base data table; present 42 is gold.
				Reply(server, "present/PresentList.do", "'list':[{'id':41,'text':'Gift','data':{'type':9,'id':2010000009,'val':1}},{'id':42,'text':'Gift','data':{'type':1,'id':10000001,'val':2}}],'itemNum':2,'page':1,'pageMax':1");
				// Whichever id is sent, the reply leaves only 42, so the count drops to 1.
				Reply(server, "present/PresentRecv.do", "'list':[{'id':42,'text':'Gift','data':{'type':1,'id':10000001,'val':2}}],'itemNum':1,'page':1,'pageMax':1");
				StartHome(server, 1000);
				Tap(() => Object.FindObjectOfType<SimUITopButtons>().buttonPresent, () => Object.FindObjectOfType<SimUIPresentGetAll>() != null);

				// The gem is not in the base data: the dialog still finishes opening and its OK closes it.
				Tap(() => Object.FindObjectsOfType<SimPresentCellBar>().FirstOrDefault(c => c.presentID == 41)?.button, () => Object.FindObjectOfType<SimUIItemGetWindow>() != null);
				// The OK closing the window shows that the dialog finished opening without base
				// data for its item.
				Tap(() => Object.FindObjectOfType<SimUIItemGetWindow>().OkButtonSingle, () => Object.FindObjectOfType<SimUIItemGetWindow>() == null);
				Assert.Equal("1", Object.FindObjectOfType<SimUIPresentGetAll>().labelItemNum.text);
			}
		}

		[Fact]
		public void MissionsListTheirRepliesAndAClearedOneGivesItsReward()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// hunt is cleared, at 3 of 3; strengthen is still open, at 0 of 1. Each names its
				// reward item.
				string hunt = "{'missionId':41,'title':'Hunt three','isClear':true,'progress':3,'progressBase':3,'reward':{'itemId':10000001,'num':2}}";
				string strengthen = "{'missionId':42,'title':'Strengthen a gear','progress':0,'progressBase':1,'reward':{'itemId':10000002,'num':1}}";
				Reply(server, "mission/Mission.do", "'normalMission':{'mission':[" + hunt + "," + strengthen + "]}");
				string sent = null;
				Reply(server, "mission/NormalMissionRewardGet.do", f =>
				{
					sent = f["missionId"];
					// The reply marks hunt as taken by adding isGet after isClear, and leaves
					// strengthen as it was.
					return "'normalMission':{'mission':[" + hunt.Replace("'isClear':true", "'isClear':true,'isGet':true") + "," + strengthen + "]}";
				});
				StartHome(server, 1000);
				// The list counts as loaded once both mission cells exist.
				Tap(() => Object.FindObjectOfType<SimUILeadButtons>().buttonDailyMission, () => Object.FindObjectsOfType<SimUICellDailyMission>().Length == 2);
				// The titles show in the order of the reply.
				Assert.Equal(new[] { "Hunt three", "Strengthen a gear" }, Object.FindObjectsOfType<SimUICellDailyMission>().Select(c => c.labelMissionTitle.text));
				// One mission cleared of two gives 1/2.
				Assert.Contains("_labelProcess: 1/2", Host.Program.Screen());

				// The cleared one's reward: its request, then the item-get dialog, closed by OK.
				Tap(() => Object.FindObjectsOfType<SimUICellDailyMission>().First(c => c.labelMissionTitle.text == "Hunt three").buttonReceive,
					() => Object.FindObjectOfType<SimUIItemGetWindow>() != null);
				// The reward request carries the mission's id.
				Assert.Equal("41", sent);
				Tap(() => Object.FindObjectOfType<SimUIItemGetWindow>().OkButtonSingle, () => Object.FindObjectOfType<SimUIItemGetWindow>() == null);
			}
		}

		[Fact]
		public void AFailedMissionListIsAskedForAgainAfterItsDialogAndTheRetryIsListed()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				int asked = 0;
				string missions = "'normalMission':{'mission':[{'missionId':41,'title':'Hunt three','progress':1,'progressBase':3},{'missionId':42,'title':'Strengthen a gear','progress':0,'progressBase':1}]}";
				// Interlocked.Increment returns the new count. The first request, count 1, gets an
				// error reply; every later one gets the list.
				Reply(server, "mission/Mission.do", _ => System.Threading.Interlocked.Increment(ref asked) == 1 ? "'res':1,'msg':'Busy'" : missions);
				StartHome(server, 1000);
				// The wait ends on the error dialog, not on the list.
				Tap(() => Object.FindObjectOfType<SimUILeadButtons>().buttonDailyMission, () => Object.FindObjectOfType<SimUIMessageDialog>() != null);
				// Closing the error dialog asks for the list again; the wait ends on the two cells
				// of the second reply.
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>()?.button, () => Object.FindObjectsOfType<SimUICellDailyMission>().Length == 2);
				// Exactly two requests were made: no retry before the dialog closed, and none
				// after the list came.
				Assert.Equal(2, asked);
			}
		}

		[Fact]
		public void AlchemyTradesTheCountChosenForTheMaterialsPickedAndShowsWhatItGave()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Two recipe sets of two recipes each; a recipe has its six material slots, the first one stone.
				string slots = "{'itemId':[1010005003],'num':1,'name':'Stone'}" + string.Concat(Enumerable.Repeat(",{'itemId':[],'num':0}", 5));
				// ID is replaced below. Each trade costs 100 gold.
				string recipe = "{'alchemyId':ID,'itemType':1,'itemuId':1010005001,'name':'Sword ID','recipeData':[" + slots + "],'gold':100,'isInfinite':true}";
				// Each set holds two recipes whose ids become SET1 and SET2. Replacing SET with 5
				// and with 6 then yields recipes 51 and 52 in set 5 and 61 and 62 in set 6, named
				// Sword 51 and so on.
				string set = "{'alchemySetId':SET,'title':'Set SET','limit':'','itemData':[" + recipe.Replace("ID", "SET1") + "," + recipe.Replace("ID", "SET2") + "],'isInfinite':true}";
				Reply(server, "gacha/GachaLineup.do", "'alchemyListData':{'EventAlchemyList':[" + set.Replace("SET", "5") + "," + set.Replace("SET", "6") + "]},'items':[{'id':10000001,'num':1000}]");
				// Two stones, 13 and 14, so two trades can take one each.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1010005003,'uniqueId':13,'level':1},{'id':1010005003,'uniqueId':14,'level':1}]");
				string sent = null;
				Reply(server, "alchemy/AlchemyTrade.do", f =>
				{
					sent = "alchemyId=" + f["alchemyId"] + " count=" + f["count"] + " sacrifice1=" + f["sacrifice1"];
					return "'multiReward':[{'reward':[{'itemId':1010005001,'num':1}]}]";
				});
				// The 800 gold here is 1000 − 200, the cost of the two trades below.
				Reply(server, "ItemGet.do", "'items':[{'id':10000001,'num':800}]");
				StartHome(server, 1000);

				// The home's alchemy, a set, then its first recipe.
				Tap(() => Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMainAlchemy")), () => Object.FindObjectsOfType<SimUIAlchemyCell>().Length == 2);
				// The first set opens its two recipes.
				Tap(() => Object.FindObjectsOfType<SimUIAlchemyCell>().First().button, () => Object.FindObjectsOfType<SimUIAlchemyChangeCell>().Length == 2);
				// "Sword 52" is the second recipe's name, built by the replacements above.
				Assert.Contains("_labelTitle: Sword 52", Host.Program.Screen());
				Tap(() => Object.FindObjectsOfType<SimUIAlchemyChangeCell>()[0].buttonAlchemy, () => Object.FindObjectOfType<SimUIAlchemyMaterial>() != null);

				// The count dialog: two trades need two stones and twice the gold.
				Tap(() => Object.FindObjectOfType<SimUIAlchemyStatus>().countButton, () => Object.FindObjectOfType<SimUIAlchemyDialogWindow>() != null);
				SimUIAlchemyDialogWindow count = Object.FindObjectOfType<SimUIAlchemyDialogWindow>();
				// One press of plus raises the count from 1 to 2.
				Tap(() => count.plusButton, () => count.nowNumLabel.text == "2");
				Tap(() => count.okButton, () => Object.FindObjectOfType<SimUIAlchemyDialogWindow>() == null);
				// Two trades: 2 × 100 gold and 2 × 1 stone.
				Assert.Contains("_needGoldLabel: 200", Host.Program.Screen());
				Assert.Contains("_needNumLabel: 2", Host.Program.Screen());

				// The stones picked, then Start and Yes: the trade request, and the item-get dialog of its reward.
				Tap(() => Object.FindObjectOfType<SimUIAlchemyMaterial>().materialButton[0], () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(1) != null);
				SimUIIconGalleryGear stones = Object.FindObjectOfType<SimUIIconGalleryGear>();
				SimUIEvolutionSelect picked = Object.FindObjectOfType<SimUIEvolutionSelect>();
				// The select count rises by one with each stone tapped.
				Tap(() => stones.FindIcon(0).button, () => picked.selectNumber.text == "1");
				Tap(() => stones.FindIcon(1).button, () => picked.selectNumber.text == "2");
				Tap(() => picked.OkButton, () => Object.FindObjectOfType<SimUIEvolutionSelect>() == null);
				// Start asks for confirmation in a message dialog, and yes_ answers it.
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => Object.FindObjectOfType<SimUIItemGetWindow>() != null);
				// Recipe 51 is the first of set 5. sacrifice1 carries the first slot's stones, 13
				// and 14, each followed by a comma.
				Assert.Equal("alchemyId=51 count=2 sacrifice1=13,14,", sent);

				// OK: back to the recipes of the set.
				Tap(() => Object.FindObjectOfType<SimUIItemGetWindow>()?.OkButtonSingle, () => Object.FindObjectOfType<SimUIAlchemyMaterial>() == null);
				Assert.Equal(2, Object.FindObjectsOfType<SimUIAlchemyChangeCell>().Length);
			}
		}

		[Fact]
		public void BreedingFeedsTwoMaterialsToTheMainMonsterAndShowsItsNewLevel()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 5);
				// The main monster is the wolf, named Wolfy, at level 5; the bird, at level 3, has
				// no name.
				Reply(server, "breed/GetBreedMonsterData.do", "'mainId':1300000025,'breedData':[{'id':1300000025,'level':5,'exp':100,'name':'Wolfy'},{'id':1300000026,'level':3,'exp':10}],'exceedText':'','rewardText':''");
				string sent = null;
				Reply(server, "breed/BreedMonster.do", f =>
				{
					sent = "breedId=" + f["breedId"] + " sacrifice=" + f["sacrifice"];
					// The reply sets the main monster to level 7 with 300 exp.
					return "'breedData':{'id':1300000025,'level':7,'exp':300,'name':'Wolfy'}";
				});
				// 5000 gold, enough for the 1200 the two materials cost.
				StartHome(server, 5000);

				// The home's breeding shows the main monster; its strengthening, then two materials.
				Tap(() => Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMainBreed")), () => Object.FindObjectOfType<SimUIMonsterProfileBreed>() != null);
				Assert.Contains("label: Wolfy", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIMonsterProfileBreed>().buttonBreed, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				SimUIEquipMaterialGear strength = Object.FindObjectOfType<SimUIEquipMaterialGear>();
				Tap(() => strength.materialGearButton[0], () => Object.FindObjectOfType<SimUIEquipStrengthMaterial>() != null && Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(2) != null);
				SimUIIconGalleryGear materials = Object.FindObjectOfType<SimUIIconGalleryGear>();
				SimUIEquipStrengthMaterial picked = Object.FindObjectOfType<SimUIEquipStrengthMaterial>();
				// The rock is tapped first, then the stone: 600 each, 1200 together.
				Tap(() => materials.FindIcon(2).button, () => picked.needGoldLabel.text == "600");
				Tap(() => materials.FindIcon(1).button, () => picked.needGoldLabel.text == "1200");
				Tap(() => picked.OkButton, () => strength.needGoldLabel.text == "1200");

				// Start: the request with both materials, the cost taken, and the new level shown.
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton, () => Host.Program.Screen().Contains("shown: composition_result_strengthen"));
				// The new level from the reply shows after the result screen.
				RunUntil(() => Host.Program.Screen().Contains("_labelLevel: 7"));
				// breedId is the main monster's id. The sacrifice lists the rock before the stone,
				// in the order they were tapped.
				Assert.Equal("breedId=1300000025 sacrifice=14,13,", sent);
				// 5000 − 1200 = 3800.
				Assert.Contains("_labelResourceGold: 3800", Host.Program.Screen());
			}
		}

		[Fact]
		public void TrialBattleOfTheFirstDeckChoiceTakesTheTeamWithoutAskingAPosition()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 5);
				Reply(server, "breed/GetBreedMonsterData.do", "'mainId':1300000025,'breedData':[{'id':1300000025,'level':5,'exp':100,'name':'Wolfy'},{'id':1300000026,'level':3,'exp':10}],'exceedText':'','rewardText':''");
				StartHome(server, 5000);

				// The main monster's trial battle: the deck dialog's first choice (the team), as it opens, confirmed with OK.
				Tap(() => Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMainBreed")), () => Object.FindObjectOfType<SimUIMonsterProfileBreed>() != null);
				Tap(() => Object.FindObjectOfType<SimUIMonsterProfileBreed>().buttonTest, () => Object.FindObjectOfType<SimUIMonsterTrialDeckDialog>() != null);
				// The first _buttonOK with a click handler. The wait ends either when the caller
				// flag turns to BreedMonster or when the once dialog opens, so the assert below
				// decides which one happened.
				Tap(() => Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name == "_buttonOK" && b.onClick != null),
					() => SimParamManager.callOtherScene.callFrom == SimCallFrom.BreedMonster || Object.FindObjectOfType<SimUIMonsterTrialOnceDialog>() != null);
				Assert.Null(Object.FindObjectOfType<SimUIMonsterTrialOnceDialog>());
			}
		}

		[Fact]
		public void ExploreSendsTheMonstersPickedStartsAndShowsTheResultWhenItEnds()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// sent starts empty, not null, because the list reply calls Contains on it.
				string sent = "", area = "{'exploreId':ID,'bannerId':1,'title':'Area ID','limit':''}";
				string ended = "{'exploreId':71,'title':'Area 71','result':2,'exp':50,'monsters':[{'monsterId':1300000025,'monsterLv':5},{'monsterId':1300000026,'monsterLv':3}],"
					+ "'reward':{'iconId':10000001,'title':'Gold','detail':'Gold x100'}}";
				// Set inside the list reply's condition: (told = true) runs only once the start
				// was sent and told was still false, and it yields true. The result therefore goes
				// into exactly one list reply.
				bool told = false;
				// The list: its result once the exploring has started, given once.
				Reply(server, "explore/ExploreList.do", _ => "'list':[" + area.Replace("ID", "71") + "," + area.Replace("ID", "72") + "],'result':["
					+ (sent.Contains("start") && !told && (told = true) ? ended : "") + "]");
				// The area takes at most two monsters and starts with none set.
				Reply(server, "explore/ExploreInfo.do", "'data':{'exploreId':71,'title':'Area 71','needTime':3600,'monsterMax':2,'successRate':[0,0,0],'monsters':[]},'reward':[],'bonus':[]");
				// ID stands for both the entry's id and its monster's id.
				string monster = "{'id':ID,'level':5,'position':-1,'successRate':[10,20],'monster':{'monsterId':ID}}";
				// The crab, first, has no breeding data: it is not listed.
				Reply(server, "explore/ExploreMonsterList.do", "'monsters':[" + monster.Replace("ID", "1300000027") + "," + monster.Replace("ID", "1300000025") + "," + monster.Replace("ID", "1300000026") + "]");
				// The set replaces sent and the start appends to it; the monster ids are joined,
				// each with a trailing comma.
				Reply(server, "explore/ExploreMonsterSet.do", f => { sent = "set " + f["exploreId"] + " " + f["monsterIds"]; return "'res':0"; });
				Reply(server, "explore/ExploreStart.do", f => { sent += " start " + f["exploreId"]; return "'res':0"; });
				StartHome(server, 1000);

				// The home's explore lists the two areas; the first, then its monsters: both picked and set.
				Tap(() => Object.FindObjectOfType<SimUIExploreButtons>()?.button.FirstOrDefault(b => b.isDisplay), () => Object.FindObjectsOfType<SimUIExploreCell>().Length == 2);
				Tap(() => Object.FindObjectsOfType<SimUIExploreCell>()[0].button, () => Object.FindObjectOfType<SimUIExploreDetail>() != null);
				// Start stays shut while no monster is set.
				Assert.False(Object.FindObjectOfType<SimUIExploreDetail>().buttonStart.isEnable);
				Tap(() => Object.FindObjectOfType<SimUIExploreDetail>().buttonSelect, () => Object.FindObjectOfType<SimUIIconGalleryBreed>()?.FindIcon(1) != null);
				SimUIIconGalleryBreed monsters = Object.FindObjectOfType<SimUIIconGalleryBreed>();
				// The selection numbers count up in tap order: 1 for the wolf, then 2 for the
				// bird.
				Tap(() => monsters.FindIcon(0).button, () => monsters.FindIcon(0).gearIcon.selection == 1);
				Tap(() => monsters.FindIcon(1).button, () => monsters.FindIcon(1).gearIcon.selection == 2);
				// OK on the odds screen sends the set and closes the gallery.
				Tap(() => Object.FindObjectOfType<SimUIExplorePercent>()?.buttonOk, () => Object.FindObjectOfType<SimUIIconGalleryBreed>() == null);
				Assert.Equal("set 71 1300000025,1300000026,", sent);

				// With their odds the start is open: it sends the start, its notice closes and the list shows the result.
				Assert.True(Object.FindObjectOfType<SimUIExploreDetail>().buttonStart.isEnable);
				// The start is answered by a notice dialog.
				Tap(() => Object.FindObjectOfType<SimUIExploreDetail>().buttonStart, () => Object.FindObjectOfType<SimUIDialogButton>() != null);
				Assert.EndsWith("start 71", sent);
				// Closing the notice brings a list reply after the start. That reply carries the
				// ended area, and the result screen opens.
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>()?.button, () => Object.FindObjectOfType<SimUIExploreResult>() != null);
				Assert.Contains("_labelDetail: Gold x100", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIExploreResult>()?.GetComponentsInChildren<SimUIButton>().First(b => b.name == "_buttonClose"),
					() => Object.FindObjectOfType<SimUIExploreResult>() == null);
				// The two areas are listed again. told is now set, so the result does not come
				// back.
				Assert.Equal(2, Object.FindObjectsOfType<SimUIExploreCell>().Length);
			}
		}

		[Fact]
		public void AnErrorCodeOfPresentRecvShowsItsMessageInADialogThatClosesWithItsButton()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				Reply(server, "present/PresentList.do", "'list':[{'id':31,'text':'Login bonus','data':{'type':1,'id':10000001,'val':2}},"
					+ "{'id':32,'text':'Event reward','data':{'type':1,'id':10000002,'val':1}}],'itemNum':2,'page':1,'pageMax':1");
				// Every receive is refused with a nonzero res and this message.
				Reply(server, "present/PresentRecv.do", "'res':1201,'msg':'The box holds too much'");
				StartHome(server, 1000);
				Tap(() => Object.FindObjectOfType<SimUITopButtons>().buttonPresent, () => Object.FindObjectOfType<SimUIPresentGetAll>() != null);

				// The code's message shows in the error dialog, which its button closes.
				Tap(() => Object.FindObjectsOfType<SimPresentCellBar>().FirstOrDefault(c => c.presentID == 31)?.button, () => Object.FindObjectOfType<SimUIMessageDialog>() != null);
				// The screen's lines are joined, so the message is found wherever it falls.
				Assert.Contains("The box holds too much", string.Join("\n", Host.Program.Screen()));
				Tap(() => Object.FindObjectOfType<SimUIDialogButton>()?.button, () => Object.FindObjectOfType<SimUIMessageDialog>() == null);
			}
		}

		[Fact]
		public void DeliverySellsTheGearsPickedForTheirPriceAndTheBoxKeepsTheRest()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				string sent = null, sword = "{'id':1010005001,'uniqueId':11,'level':5}";
				// The box depends on sent: before the sale it holds the sword, the stone and the
				// rock; after the sale, the sword alone. The reloaded gallery then has no index 1.
				Reply(server, "equip/GetEquipData.do", _ => "'gear':[" + sword + (sent == null ? ",{'id':1010005003,'uniqueId':13,'level':1},{'id':1010005004,'uniqueId':14,'level':1}" : "") + "]");
				// The sale's reply grants 300 gold.
				Reply(server, "equip/GearSell.do", f => { sent = "target=" + f["target"]; return "'gold':300"; });
				StartHome(server, 1000);

				// Equip, the gear menu (its six cells after the eight of Equip), delivery.
				ToGearMenu(SimEquipGearCellType.Gear_Delivery, 2);

				// The two materials picked: their prices summed; OK, then the dialog's OK sends the sale.
				SimUIIconGalleryGear gears = Object.FindObjectOfType<SimUIIconGalleryGear>();
				SimUIDeliveryParam delivery = Object.FindObjectOfType<SimUIDeliveryParam>();
				// The rock, then the stone; the picked count rises from 1/10 to 2/10.
				Tap(() => gears.FindIcon(2).button, () => delivery.selectNumber.text == "1/10");
				Tap(() => gears.FindIcon(1).button, () => delivery.selectNumber.text == "2/10");
				// 150 + 150, the two prices in the base data.
				Assert.Equal("300", delivery.gainGoldLabel.text);
				Tap(() => delivery.OkButton, () => Object.FindObjectOfType<SimUIDeliveryWindow>() != null);
				// The wait ends only when the window is gone and the box has reloaded without the
				// materials.
				Tap(() => Object.FindObjectOfType<SimUIDeliveryWindow>()?.OkButton, () => Object.FindObjectOfType<SimUIDeliveryWindow>() == null && gears.FindIcon(1) == null);
				// The rock comes before the stone, in tap order.
				Assert.Equal("target=14,13,", sent);
				// 1000 + 300.
				Assert.Contains("_labelResourceGold: 1300", Host.Program.Screen());
				// After the sale the pick is cleared.
				Assert.Equal("0/10", delivery.selectNumber.text);
			}
		}

		[Fact]
		public void TheItemListShowsTheTabsItemsHeldAndAnItemsDetail()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Gold is of another tab; the old ticket, shown only when held, is not held.
				Reply(server, "ItemGet.do", "'items':[{'id':10000001,'num':1000},{'id':20000008,'num':3},{'id':20000009,'num':5},{'id':20000010,'num':0}]");
				StartHome(server, 1000);
				// The mini menu counts as open once more than three cell texts exist.
				Tap(() => Object.FindObjectOfType<SimUITopButtons>()?.buttonMiniMenu, () => Object.FindObjectsOfType<SimUICellText>().Length > 3);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimHomeOptionCellType.Item).button, () => Object.FindObjectOfType<SimUIItem>() != null);
				// Two items are listed: the key and the ticket.
				Assert.Equal(2, Object.FindObjectsOfType<SimUIItem>().Length);
				Assert.Contains("_labelName: Key", Host.Program.Screen());
				Assert.Contains("_labelNum: 5", Host.Program.Screen());

				// A tap shows the item's detail; OK closes it.
				Tap(() => Object.FindObjectsOfType<SimUIItem>().First().button, () => Object.FindObjectOfType<SimUIItemDetail>() != null);
				Assert.Contains("_labelText: Opens a door", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIItemDetail>()?.okButton, () => Object.FindObjectOfType<SimUIItemDetail>() == null);
			}
		}

		[Fact]
		public void EvolutionTakesTheRecipesMaterialsSendsTheEvolutionAndShowsTheNewForm()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The sword is at level 10 here, the level this test needs it at to evolve.
				ReplyGears(server, 10);
				string sent = null;
				Reply(server, "equip/GearEvolution.do", f =>
				{
					sent = "target=" + f["target"] + " sacrifice=" + f["sacrifice"];
					// The reply turns the sword into the great sword at level 1.
					return "'gear':{'id':1010005002,'uniqueId':11,'level':1}";
				});
				StartHome(server, 1000);

				// Equip, the gear menu, evolution, the sword at its level cap: its evolved form and the recipe's two materials.
				ToGearMenu(SimEquipGearCellType.Gear_Evolution, 0);
				// Index 0 is the sword.
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0).button, () => Object.FindObjectOfType<SimUIEvolutionMaterial>() != null);
				// The evolution row names the great sword as the new form; the recipe asks for the
				// stone and the rock.
				Assert.Contains("_nameLabel: Great sword", Host.Program.Screen());
				Assert.Contains("_itemNameLabel: Rock", Host.Program.Screen());

				// Start stays shut until the materials are taken (the auto pick), then sends the evolution.
				SimUIButton start = Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton;
				Assert.False(start.isEnable);
				// The auto pick takes both recipe materials, and Start opens.
				Tap(() => Object.FindObjectsOfType<SimUIButton>().First(b => b.name.StartsWith("SimEquipRandomButton")), () => start.isEnable);
				Tap(() => start, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => Host.Program.Screen().Contains("shown: composition_result_evolve"));
				// The sacrifice follows the recipe order: stone 13, then rock 14.
				Assert.Equal("target=11 sacrifice=13,14,", sent);
				Assert.Contains("_gearNameLabel: Great sword", Host.Program.Screen());
				// 1000 − 500.
				Assert.Contains("_labelResourceGold: 500", Host.Program.Screen());
			}
		}

		[Fact]
		public void EvolutionKeepsStartShutWhenTheGoldIsShortThoughTheMaterialsAreTaken()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 10);
				string sent = null;
				Reply(server, "equip/GearEvolution.do", f => { sent = f["target"]; return "'gear':{'id':1010005002,'uniqueId':11,'level':1}"; });
				// 400 gold is less than the 500 the evolution costs.
				StartHome(server, 400);

				// The sword's evolution costs 500 gold, shown red; with both materials taken Start stays shut and sends nothing.
				ToGearMenu(SimEquipGearCellType.Gear_Evolution, 0);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0).button, () => Object.FindObjectOfType<SimUIEvolutionMaterial>() != null);
				// The cost label is found by its name; a green channel under one half is read as
				// red.
				Assert.True(Object.FindObjectOfType<SimUIEvolutionMaterial>().GetComponentsInChildren<UILabel>().First(l => l.name == "_needGoldLabel").color.g < 0.5f);
				Tap(() => Object.FindObjectsOfType<SimUIButton>().First(b => b.name.StartsWith("SimEquipRandomButton")),
					() => SimParamManager.evolutionParameter.evolutionMaterial.All(m => m.selectCount == 1));
				// The auto pick has taken one of each recipe material, yet Start stays shut for
				// want of gold.
				SimUIButton start = Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton;
				Assert.False(start.isEnable);
				SimRootRun.tap_(start);
				for (int i = 0; i < 30; i++) Player.RunFrame();
				Assert.Null(sent);
				// No confirmation dialog opens either.
				Assert.Null(SimRootRun.shown_<SimUIMessageDialog>());
			}
		}

		[Fact]
		public void RandomStrengthPicksTheMaterialsOfTheRarityChosen()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 5);
				StartHome(server, 5000);
				// As a new user: no condition remembered.
				SimStrengthMemorize.Save(SimStrengthDialogCondition.None, false, false);

				// Strengthen, the sword, the random pick: its dialog, the rare ones chosen, Yes.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectOfType<SimUICellText>() != null);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Strengs).button,
					() => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(0) != null);
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => Object.FindObjectOfType<SimUIEquipMaterialGear>() != null);
				Tap(() => Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimEquipRandomButton")), () => Object.FindObjectOfType<SimUIStrengthDialog>() != null);
				SimUIStrengthDialog dialog = Object.FindObjectOfType<SimUIStrengthDialog>();
				// The condition button whose number is Rare; the wait ends once the dialog holds
				// that condition.
				Tap(() => dialog.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.buttonNo == (int)SimStrengthDialogCondition.Rare), () => dialog.strengthCondition == SimStrengthDialogCondition.Rare);
				Tap(() => dialog.GetComponentsInChildren<SimUIButton>().First(b => b.name == "_buttonYES"), () => Object.FindObjectOfType<SimUIStrengthDialog>() == null);

				// Both rare materials of the box are picked (not the sword itself): their exp and cost shown, Start open.
				RunUntil(() => Object.FindObjectOfType<SimUIEquipMaterialGear>().needGoldLabel.text == "1200");
				// The stone and the rock carry exp 100 each in the base data, so +200.
				Assert.Contains("_getExpLabel: +200", Host.Program.Screen());
				// The filled material slots hold 13 and 14, sorted, and not the sword's 11.
				Assert.Equal(new long[] { 13, 14 }, SimParamManager.strengthParameter.materialGear.Where(g => g != null).Select(g => g.uniqueId).OrderBy(id => id));
				Assert.True(Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton.isEnable);
			}
		}

		[Fact]
		public void TheGearBoxSortDialogFiltersByAttributeAndAGearShowsItsDetail()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 5);
				StartHome(server, 1000);
				// As a new user: no sort remembered.
				SimSortMemorize.Save(new SimSortInfo { occasion = SimSortOccasion.GearSelect });

				// The box, its sort dialog: water (the stone's and rock's monster) taken off the attributes leaves 1 of 3.
				ToGearMenu(SimEquipGearCellType.Gear_Box, 2);
				// The box's sort button opens the dialog.
				Tap(() => Object.FindObjectOfType<SimUISortButton>()?.button, () => Object.FindObjectOfType<SimUISortDialog>() != null);
				SimUISortDialog dialog = Object.FindObjectOfType<SimUISortDialog>();
				// Takes the last button with the Water number that has a click handler; the wait
				// ends when the search count reads 1 of 3.
				Tap(() => dialog.GetComponentsInChildren<SimUIButton>().LastOrDefault(b => b.buttonNo == (int)SimSortAttribute.Water && b.onClick != null),
					() => Host.Program.Screen().Contains("_labelSearch: 1/3"));

				// OK: the box lists the sword alone; its detail shows its rarity and category.
				Tap(() => dialog.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.name == "_buttonOK"), () => Object.FindObjectOfType<SimUISortDialog>() == null);
				SimUIIconGalleryGear box = Object.FindObjectOfType<SimUIIconGalleryGear>();
				// Only index 0, the sword, is left.
				Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => box.FindIcon(i) != null));
				Tap(() => box.FindIcon(0).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);
				// The sword's rarity 3 shows as ★3, and its category 1 shows as Blade.
				Assert.Contains("_labelRarity: ★3", Host.Program.Screen());
				Assert.Contains("_labelCategory: Blade", Host.Program.Screen());
			}
		}

		[Fact]
		public void AGearsDetailShowsTheBaseValueOfAStatWithoutAnOrbBonusInTheOrbStage()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The sword's power has an ability bonus only, its critical an orb bonus only.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5,'power':50,'critical':7,'powerPlus':5,'criticalPlusOrb':3},"
					+ "{'id':1010005003,'uniqueId':13,'level':1}]");
				StartHome(server, 1000);
				// No sort is remembered, as for a new user.
				SimSortMemorize.Save(new SimSortInfo { occasion = SimSortOccasion.GearSelect });
				ToGearMenu(SimEquipGearCellType.Gear_Box, 1);
				SimUIIconGalleryGear box = Object.FindObjectOfType<SimUIIconGalleryGear>();
				// Picks the icon whose gear has uniqueId 11, not a fixed index.
				Tap(() => Enumerable.Range(0, 2).Select(box.FindIcon).First(i => i.gearIcon.gearData.uniqueId == 11).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);

				// The stages cycle every two seconds: in the orb stage the power shows its base value again.
				RunUntil(() => Host.Program.Screen().Contains("_labelPower: +5"), 200);
				RunUntil(() => Host.Program.Screen().Contains("_labelCritical: +3"), 200);
				// The power has no orb bonus, so in the orb stage it shows its base 50.
				Assert.Contains("_labelPower: 50", Host.Program.Screen());
			}
		}

		[Fact]
		public void AGearsDetailWithOneAttributeAttackAndDefenceOfItsMoncoreRunsWithoutAnError()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				ReplyGears(server, 5);
				StartHome(server, 1000);
				// The sword's monster's moncore: its hunting skill, a fire attack and a fire defence, one of each, so no weaker one is
				// left to cycle.
				SimParamManager.jsonGameBaseData.abilityMoncoreBase = new[] { GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_ATTACK, GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_DEFENSE }
					.Select(effect => new SimJsonAbilityMoncoreBaseData { monsterId = 1300000025, effect_type = GameDef.MONCORE_EFFECT_BUFFSTATUS, effect_id = effect, level_max = 15 })
					.Append(new SimJsonAbilityMoncoreBaseData { monsterId = 1300000025, effect_type = GameDef.MONCORE_EFFECT_MONSTERBURST, name = "Howl", detail = "Roars", level_max = 15 }).ToArray();
				// No sort is remembered, as for a new user.
				SimSortMemorize.Save(new SimSortInfo { occasion = SimSortOccasion.GearSelect });
				ToGearMenu(SimEquipGearCellType.Gear_Box, 2);
				SimUIIconGalleryGear box = Object.FindObjectOfType<SimUIIconGalleryGear>();
				// Picks the icon whose gear has uniqueId 11.
				Tap(() => Enumerable.Range(0, 3).Select(box.FindIcon).First(i => i.gearIcon.gearData.uniqueId == 11).button, () => Object.FindObjectOfType<SimUIDetailGearProfile>() != null);

				// Past the icons' two seconds, no error is shown.
				float shown = Time.time;
				// Runs until more than three seconds of game time have passed since the detail
				// opened.
				RunUntil(() => Time.time > shown + 3);
				// The debug display's show flag stays off.
				Assert.False(SysDebugDisplayManager.show);
			}
		}

		[Fact]
		public void AwakeningRefusesTooLittleGoldOrSoulsSendsTheAwakeningAndShowsTheNewAbility()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Two swords, the second awakened once already; three wolf souls and one bird soul.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11,'level':5},{'id':1010005001,'uniqueId':12,'level':5,'awakeCount':1},"
					+ "{'id':1010005003,'uniqueId':13,'level':1}],'soul':[{'id':1500000001,'num':3},{'id':1500000002,'num':1}]");
				string sent = null;
				// The reply carries only res: no gear, soul or gold counts.
				Reply(server, "equip/GearAwake.do", f => { sent = "target=" + f["target"]; return "'res':0"; });
				StartHome(server, 1000);
				Func<SimUIArousalSoul> souls = () => Object.FindObjectOfType<SimUIArousalSoul>();
				// Looked up on each call, because the strengthening buttons are built anew with
				// each screen.
				Func<SimUIButton> start = () => Object.FindObjectOfType<SimUIEquipStrengthBtn>().startButton;
				// Whether the gold, the wolf souls and the bird souls held show red (the souls are checked first: gold is
				// checked only when they suffice).
				Func<bool[]> red = () => souls().GetComponentsInChildren<UILabel>().Where(l => l.text != "" && (l.name == "_labelNeedGold" || l.name == "_labelMySoul")).Select(l => l.color.g < 0.5f).ToArray();

				// Equip, the gear menu, awakening, the second sword: its next step's souls are held, its 2000 gold is not:
				// shown red, and Start sends nothing; Change goes back to the list.
				ToGearMenu(SimEquipGearCellType.Gear_Arousal, 1);
				// The second sword, index 1, has awakened once, so its next step is step two.
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(1).button, () => souls() != null);
				// Step two: 1 wolf of 3 held, 1 bird of 1 held, so the souls suffice and the gold
				// is checked; 2000 against 1000 shows red. The labels read gold, wolf, bird.
				Assert.Equal(new[] { true, false, false }, red());
				Assert.False(start().isEnable);
				SimRootRun.tap_(start());
				for (int i = 0; i < 30; i++) Player.RunFrame();
				Assert.Null(sent);
				// Change goes back to the gear list, and the soul screen goes away.
				Tap(() => Object.FindObjectOfType<SimUIEquipStrengthBtn>().changeButton, () => souls() == null);

				// The first sword: 400 gold, two wolf souls and one bird soul, all held; Start, Yes, the request, and the
				// result shows the ability awakened.
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(0).button, () => souls() != null);
				Assert.Contains("_labelNeedGold: 400", Host.Program.Screen());
				// 400 ≤ 1000 gold, 2 ≤ 3 wolf souls, 1 ≤ 1 bird soul: nothing shows red.
				Assert.Equal(new[] { false, false, false }, red());
				Tap(start, () => SimRootRun.shown_<SimUIMessageDialog>() != null);
				SimRootRun.yes_();
				RunUntil(() => Host.Program.Screen().Contains("shown: composition_result_ability"));
				// The awakening sends only the target.
				Assert.Equal("target=11", sent);
				Assert.Contains("_AbilityNameLabel: Keen edge", Host.Program.Screen());
				// 1000 − 400.
				Assert.Contains("_labelResourceGold: 600", Host.Program.Screen());

				// OK: the sword's next step, short of the bird soul spent.
				Tap(() => Object.FindObjectOfType<SimUIArousalAfterAbility>()?.okButton, () => Object.FindObjectOfType<SimUIArousalAfterAbility>() == null && souls() != null);
				Assert.Contains("_labelNeedGold: 2000", Host.Program.Screen());
				// Now 1 wolf and 0 bird souls remain against step two's one of each, so the bird
				// shows red. The gold, 2000 against 600, is not shown red, because the souls fall
				// short first.
				Assert.Equal(new[] { false, false, true }, red());
				Assert.False(start().isEnable);
			}
		}

		[Fact]
		public void EquippingAGearSendsTheDeckAndShowsTheHunterWearingIt()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Each deck's three hunters in a sword, cap, mail and glove (their unique ids N1 to N4); the box holds the
				// first hunter's and a hood.
				string worn = "{'weapon':{'id':1010005001,'uniqueId':N1},'helmet':{'id':1020005001,'uniqueId':N2},'armor':{'id':1030005001,'uniqueId':N3},'gauntlet':{'id':1040005001,'uniqueId':N4}}";
				Func<string, string> hunters = ns => "'hunterData':[" + string.Join(",", ns.Select(n => worn.Replace("N", n.ToString()))) + "]";
				// The box holds only the first hunter's four gears and the hood, 15.
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11},{'id':1020005001,'uniqueId':12},{'id':1030005001,'uniqueId':13},"
					+ "{'id':1040005001,'uniqueId':14},{'id':1020005002,'uniqueId':15}]");
				string sent = null;
				Reply(server, "equip/ChangeEquip.do", f =>
				{
					// Only deckNo and equip are recorded, joined in the order the form's fields
					// are enumerated.
					sent = string.Join(" ", f.Where(p => p.Key == "deckNo" || p.Key == "equip").Select(p => p.Key + "=" + p.Value));
					// The reply's deck 1 has the hood, 15, in place of the cap, 12.
					return "'deckData':[{'deckId':1," + hunters("123").Replace("{'id':1020005001,'uniqueId':12}", "{'id':1020005002,'uniqueId':15}") + "},{'deckId':2," + hunters("456") + "}]";
				});
				StartHome(server, 1000);
				// Registered after StartHome, so it replaces StartHome's deck reply for the
				// requests from here on.
				Reply(server, "GetDeckData.do", "'mainDeckNo':1,'deckData':[{'deckId':1," + hunters("123") + "},{'deckId':2," + hunters("456") + "}]");

				// Equip, its deck screen (leaving it for a hunter sends the deck as it is), the first hunter: the gear worn.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Equip).button, () => Object.FindObjectOfType<SimUIEquipGearEdit>() != null);
				// The first hunter's edit button opens its equip plates.
				Tap(() => Object.FindObjectOfType<SimUIEquipGearEdit>().buttonEquipEdits[0], () => Object.FindObjectOfType<SimUIDetailEquipPlates>() != null);
				Assert.Contains("_labelName: Cap", Host.Program.Screen());

				// Its potentials (the sword's two), the second's dialog, closed by OK.
				Tap(() => Object.FindObjectsOfType<SimUIPotentialButton>().FirstOrDefault(b => b.gameObject.activeInHierarchy)?.button, () => Object.FindObjectOfType<SimUIDetailParameter>().potentialPlate.gameObject.activeSelf);
				// The second potential is id 72, whose detail is the text checked below.
				Tap(() => Object.FindObjectOfType<SimUIDetailParameter>().potentialPlate.potentialInfos[1]._button, () => Object.FindObjectOfType<SimUIItemDetail>() != null);
				Assert.Contains("_labelText: Takes less harm", Host.Program.Screen());
				Tap(() => Object.FindObjectOfType<SimUIItemDetail>()?.okButton, () => Object.FindObjectOfType<SimUIItemDetail>() == null);

				// Its helmet lists the two helmets of the box.
				Tap(() => Object.FindObjectOfType<SimUIDetailEquipPlates>().equipPlates[1].buttonEquip, () => Object.FindObjectOfType<SimUIIconGalleryGear>()?.FindIcon(4) != null);
				// Only the helmets, the cap (1) and the hood (4), are listed; the other indexes
				// are empty.
				Assert.Equal(new[] { false, true, false, false, true }, Enumerable.Range(0, 5).Select(i => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(i) != null));

				// The hood, then OK: the deck goes out with the hood on the first hunter, and the hunter is shown wearing it.
				Tap(() => Object.FindObjectOfType<SimUIIconGalleryGear>().FindIcon(4).button, () => Object.FindObjectOfType<SimUIEquipGearChangeWindow>() != null);
				// The wait ends when the gallery is gone and the hood shows on the hunter.
				Tap(() => Object.FindObjectOfType<SimUIEquipGearChangeWindow>()?.buttonOk, () => Object.FindObjectOfType<SimUIIconGalleryGear>() == null && Host.Program.Screen().Contains("_labelName: Hood"));
				// The first hunter now sends 11, 15, 13, 14; the other hunters go out as they
				// were.
				Assert.Equal("equip=1,0,11,15,13,14,0,1,0,0,0,0,0,21,22,23,24,0,1,0,0,0,0,0,31,32,33,34,0,1,0,0,0,0, deckNo=1", sent);
				Assert.DoesNotContain("_labelName: Cap", Host.Program.Screen());
			}
		}

		[Fact]
		public void LeavingAHunterForHomeSendsARowForEachMoncoreSlotOfItsLongestGear()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Each deck's three hunters as above; the first one's sword holds one moncore, its cap two.
				string worn = "{'weapon':{'id':1010005001,'uniqueId':N1},'helmet':{'id':1020005001,'uniqueId':N2},'armor':{'id':1030005001,'uniqueId':N3},'gauntlet':{'id':1040005001,'uniqueId':N4}}";
				Func<string, string> hunters = ns => "'hunterData':[" + string.Join(",", ns.Select(n => worn.Replace("N", n.ToString()))) + "]";
				// The moncore rows go into the first hunter only: one for the sword, two for the
				// cap.
				string cores = ",'moncoreWeapon':[{'id':1010005001,'uniqueId':51}],'moncoreHelmet':[{'id':1020005001,'uniqueId':52},{'id':1020005002,'uniqueId':53}]}";
				// "'uniqueId':14}}" closes only the first hunter's gauntlet and the hunter itself.
				// The replacement keeps the gauntlet's brace, and cores closes the hunter.
				string decks = "'deckData':[{'deckId':1," + hunters("123").Replace("'uniqueId':14}}", "'uniqueId':14}" + cores) + "},{'deckId':2," + hunters("456") + "}]";
				Reply(server, "equip/GetEquipData.do", "'gear':[{'id':1010005001,'uniqueId':11},{'id':1020005001,'uniqueId':12},{'id':1030005001,'uniqueId':13},{'id':1040005001,'uniqueId':14}]");
				var sent = new System.Collections.Generic.List<string>();
				// The list is locked on each add, because the test reads it as well.
				Reply(server, "equip/ChangeEquip.do", f => { lock (sent) sent.Add(f["equip"]); return decks; });
				StartHome(server, 1000);
				Reply(server, "GetDeckData.do", "'mainDeckNo':1," + decks);

				// Equip, its deck screen, the first hunter, then Home: each deck sent holds that hunter's two moncore rows.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonEquip, () => Object.FindObjectsOfType<SimUICellText>().Length == 8);
				Tap(() => Object.FindObjectsOfType<SimUICellText>().First(c => c.button.buttonNo == (int)SimEquipCellType.Gear_Equip).button, () => Object.FindObjectOfType<SimUIEquipGearEdit>() != null);
				Tap(() => Object.FindObjectOfType<SimUIEquipGearEdit>().buttonEquipEdits[0], () => Object.FindObjectOfType<SimUIDetailEquipPlates>() != null);
				// Requests from before leaving the hunter don't count toward the wait below.
				int before = sent.Count;
				// Leaving for Home sends the deck. The wait needs the home and at least one new
				// request.
				Tap(() => Object.FindObjectOfType<SimUIMenuButtons>().buttonHome, () => Object.FindObjectOfType<SimUIMainHomeQuest>() != null && sent.Count > before);
				// Where a hunter without moncores sends a count of 1 and one row of zeros, as the
				// deck sent in the previous test shows, this one sends 2 and two rows: 51, 52, 0,
				// 0 and 0, 53, 0, 0.
				Assert.All(sent, equip => Assert.StartsWith("1,0,11,12,13,14,0,2,51,52,0,0,0,53,0,0,0,21,", equip));
			}
		}

		// An event bonus and a newcomer bonus whose prize of today was taken already (no day in the receive state): each
		// closes with a touch, and the home shows.
		[Fact]
		public void LoginBonusesWithTodaysPrizeTakenCloseWithATouch()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Two days, both with status 1, each with a gold reward.
				string days = "'days':2,'rewards':[{'day':1,'status':1,'rewards':[{'itemId':10000001,'num':100}]},{'day':2,'status':1,'rewards':[{'itemId':10000001,'num':200}]}]";
				// The search text is already in double quotes, since SimRootRun.home is plain
				// JSON; only the inserted text goes through J.
				server.replies["/socialsv/game/Home.do"] = _ => SimRootRun.home.Replace("\"rookie\":{}", J("'rookie':{" + days + ",'remain':5},'events':[{" + days + "}]"));
				server.replies["/socialsv/game/GetDeckData.do"] = _ => SimRootRun.decks;
				SimRootRun.startSimRoot_(0, SimCallFrom.Title);
				// The event bonus shows first.
				SimRootRun.until_(() => SimRootRun.shown_<SimUILoginBonusEvent>() != null);
				// A touch closes the event bonus, and the rookie bonus shows.
				SimRootRun.touchUntil_(() => SimRootRun.shown_<SimUILoginBonusRookie>() != null);
				// A second touch closes the rookie bonus, and the home's menu buttons show.
				SimRootRun.touchUntil_(() => SimRootRun.shown_<SimUILoginBonusRookie>() == null && SimUIManager.menuButtons.isDisplay);
			}
		}
	}
}

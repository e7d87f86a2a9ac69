using System;
using System.Collections.Generic;
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Gacha and shop from the home: SimRoot started as the title leaves it (QuestTests' start), the requests answered by
	// the game-server stand-in.
	[Collection("player")]
	public class GachaShopTests
	{
		const string home = """
			{"res":0,"msg":"","stat":0,
			"friendList":[{"userId":7,"name":"Rin","level":2},{"userId":8,"name":"Kai","level":3}],
			"userParam":{"userId":7,"deckNo":1,"name":"Rin","exp":150,"cp":50,"coin":30,"rainbowGearPaid":30,"rainbowGearFree":20,"stamina":30,"staminaMax":40,
				"staminaStepTime":300,"staminaNextTime":200,"license":3,"licenseMax":5,"licenseStepTime":600,"licenseNextTime":500}}
			""";
		const string decks = """
			{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[
				{"deckId":1,"name":"Deck 1","hunterData":[{"gender":1,"face":1,"totalPower":1200,"weapon":{"id":1110001}}]},
				{"deckId":2,"name":"Deck 2","hunterData":[{"gender":2,"face":2,"totalPower":900,"weapon":{"id":1120001}}]}]}
			""";

		// A premium gacha paid in rainbow gear (10000002): 5 a draw, 50 for ten.
		static string gacha_(int id, int banner, string title, bool paidOnly)
		{
			return "{\"gachaId\":" + id + ",\"gachaType\":2,\"bannerId\":" + banner + ",\"title\":\"" + title + "\",\"paidOnly\":" + (paidOnly ? "true" : "false")
				+ ",\"isSingle\":true,\"singleItemId\":10000002,\"singleItemNum\":5,\"isMulti\":true,\"multiItemId\":10000002,\"multiItemNum\":50,\"multiNum\":10,\"showLineup\":true,\"rate\":[80,15,5],"
				+ "\"feature\":[{\"cell\":2,\"title\":\"1/400\",\"gear\":[{\"id\":1110000001}]},{\"cell\":2,\"title\":\"1/200\",\"gear\":[{\"id\":1120000001}]}]}";
		}
		static readonly string lineup = "{\"res\":0,\"msg\":\"\",\"stat\":0,\"items\":[{\"id\":10000002,\"num\":50},{\"id\":10000004,\"num\":30}],"
			+ "\"gachaLineup\":[{\"lineupId\":1,\"isOpen\":true,\"title\":\"Premium\",\"gacha\":[" + gacha_(101, 1, "Rainbow", false) + "," + gacha_(102, 2, "Paid", true) + "]},"
			+ "{\"lineupId\":2,\"isOpen\":true,\"title\":\"Chapter\",\"gacha\":[" + gacha_(201, 1, "Chapter", false) + "]}],"
			// The medal trades: two pots for 10 medals, a key for 50.
			+ "\"tradeLineup\":[{\"lineupId\":1,\"trade\":[{\"tradeId\":11,\"medal\":10,\"cell\":3,\"itemId\":10000004,\"num\":2},{\"tradeId\":12,\"medal\":50,\"cell\":3,\"itemId\":10000005,\"num\":1}]}]}";
		// Ten capsules: gear and items by turns.
		static readonly string purchase = "{\"res\":0,\"msg\":\"\",\"stat\":0,\"capsule\":[" + string.Join(",", Enumerable.Range(1, 10).Select(n =>
			"{\"id\":" + (n % 2 == 0 ? "1110000001" : "1000000" + n) + ",\"num\":" + n + ",\"rarity\":" + (n % 3 + 3) + ",\"capsuleColor\":1}")) + "]}";

		const string shopList = """
			{"res":0,"msg":"","stat":0,"list":[
				{"goods_id":1,"category":1,"title":"Stamina pot","text":"Refills stamina","price":10,"limit":3,"start":0,"end":0,"item_list":[{"id":10000004,"val":1,"type":"item"}]},
				{"goods_id":2,"category":1,"title":"Box key","text":"Opens a box","price":80,"limit":0,"start":0,"end":0,"item_list":[{"id":10000005,"val":1,"type":"item"}]}]}
			""";

		// The box (goods 1000) costs 10 a time, stamina (goods 2000) 45; the box may grow to 100.
		const string boxAndStamina = """
			{"res":0,"msg":"","stat":0,"extendMax":100,"list":[
				{"goods_id":1000,"category":1,"title":"Box","price":10,"item_list":[]},{"goods_id":2000,"category":1,"title":"Stamina","price":45,"item_list":[]}]}
			""";

		static GameServer.Server server_(List<(string, Dictionary<string, string>)> sent)
		{
			var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			server.replies["/socialsv/game/gacha/GachaLineup.do"] = _ => lineup;
			server.replies["/socialsv/game/gacha/GachaPurchase.do"] = f => { lock (sent) sent.Add(("GachaPurchase", f)); return purchase; };
			SimRootRun.startSimRoot_(0, SimCallFrom.Title);
			// The drawn gear with its level table and the monster it is made from.
			SimJsonGameBaseData data = SimParamManager.jsonGameBaseData;
			data.gearBase = data.gearBase.Concat(new[] {
				new SimJsonGearBaseData { id = 1110000001, type = 111, rarity = 4, monsterId = 1300000001, awake = new[] { new SimJsonGearAwakeBaseData { abilityName = "Keen" } } },
				new SimJsonGearBaseData { id = 1120000001, type = 112, rarity = 3, monsterId = 1300000002, awake = new[] { new SimJsonGearAwakeBaseData { abilityName = "Tough" } } } }).ToArray();
			var calc = new[] { new SimJsonLevelCalcData { growth = 0, param = new float[] { 10, 1, 2, 1, 1 } }, new SimJsonLevelCalcData { growth = 1, param = new float[] { 20, 1, 3, 1, 1 } } };
			data.levelBaseData.power = data.levelBaseData.critical = data.levelBaseData.hp = data.levelBaseData.attack = data.levelBaseData.defence = calc;
			data.itemBase = new[] { new SimJsonItemBaseData { id = 10000004, name = "Pot" }, new SimJsonItemBaseData { id = 10000005, name = "Key" } };
			data.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1300000001, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 1300000002, name = "Boar" } };
			return server;
		}

		static SimUIDialogButton[] dialogButtons_()
		{
			return UnityEngine.Object.FindObjectsOfType<SimUIDialogButton>().Where(b => b.gameObject.activeInHierarchy).ToArray();
		}

		[Fact]
		public void TenDrawFromTheGachaTopShowsTheCapsules()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (server_(sent))
			{
				// The home's gacha button opens the top: the lineup's two premium gachas, each with its banner.
				Func<SimUIButton> gacha = () => SimRootRun.shown_<SimUIMenuButtons>()?.buttonGacha;
				SimRootRun.until_(() => gacha()?.onPressOn != null);
				SimRootRun.tap_(gacha());
				Func<int, SimUIButton> multi = id => UnityEngine.Object.FindObjectsOfType<SimUIGachaFrame>().FirstOrDefault(f => f.gachaData?.gachaId == id)?.buttonMultiGacha;
				SimRootRun.until_(() => multi(101)?.onClick != null);
				Assert.Equal(new[] { 101, 102 }, UnityEngine.Object.FindObjectsOfType<SimUIGachaFrame>().Select(f => f.gachaData.gachaId).OrderBy(i => i));
				Assert.Contains("shown: campaign_0002", Host.Program.Screen());

				// The paid-only gacha wants 50 paid gear of the 30 held: the shortage dialog (cancel, shop), nothing sent.
				SimRootRun.tap_(multi(102));
				SimRootRun.until_(() => dialogButtons_().Length == 2 && dialogButtons_()[0].button.onPressOn != null);
				Assert.Equal(new[] { SimDialogButtonColor.Red, SimDialogButtonColor.Green }, dialogButtons_().Select(b => b.color));
				SimRootRun.tap_(dialogButtons_()[0].button);
				SimRootRun.until_(() => dialogButtons_().Length == 0 && multi(101)?.onClick != null);
				Assert.Empty(sent);

				// Ten draws ask first, the yes button blue; nothing is sent before the answer.
				SimRootRun.tap_(multi(101));
				SimRootRun.until_(() => dialogButtons_().Length == 2 && dialogButtons_()[1].button.onPressOn != null);
				Assert.Contains("_labelTitle: Rainbow", Host.Program.Screen());
				Assert.Equal(new[] { SimDialogButtonColor.Red, SimDialogButtonColor.Blue }, dialogButtons_().Select(b => b.color));
				Assert.Empty(sent);
				SimRootRun.tap_(dialogButtons_()[1].button);

				// The purchase names the gacha and the ten; the draw window shows the reply's ten capsules, the gear paid.
				SimRootRun.until_(() => SimRootRun.shown_<SimUIGachaGearList>()?.gears.Count == 10);
				Assert.Equal(("GachaPurchase", "101", "1"), (sent.Single().Item1, sent[0].Item2["gachaId"], sent[0].Item2["multi"]));
				Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<SimUICapsuleIcon>().Count(c => c.gameObject.activeInHierarchy));
				Assert.Equal(0, SimParamManager.jsonItemGet.items.Single(i => i.id == 10000002).num);
			}
		}

		[Fact]
		public void ASingleDrawnItemIsShownThenTouchedAway()
		{
			using (GameServer.Server server = server_(new List<(string, Dictionary<string, string>)>()))
			{
				server.replies["/socialsv/game/gacha/GachaPurchase.do"] = _ => "{\"res\":0,\"msg\":\"\",\"stat\":0,\"capsule\":[{\"id\":10000004,\"num\":2,\"rarity\":3,\"capsuleColor\":1}]}";
				Func<SimUIButton> gacha = () => SimRootRun.shown_<SimUIMenuButtons>()?.buttonGacha;
				SimRootRun.until_(() => gacha()?.onPressOn != null);
				SimRootRun.tap_(gacha());
				Func<SimUIButton> single = () => UnityEngine.Object.FindObjectsOfType<SimUIGachaFrame>().FirstOrDefault(f => f.gachaData?.gachaId == 101)?.buttonSingleGacha;
				SimRootRun.until_(() => single()?.onClick != null);
				SimRootRun.tap_(single());
				SimRootRun.until_(() => dialogButtons_().Length == 2 && dialogButtons_()[1].button.onPressOn != null);
				SimRootRun.tap_(dialogButtons_()[1].button);

				// The draw shows the drawn item; touches take it to its end and back to the gachas.
				SimRootRun.touchUntil_(() => SimRootRun.shown_<SimUIGachaMain2>() != null);
				SimRootRun.touchUntil_(() => SimRootRun.shown_<SimUIGachaMain2>() == null && single()?.onClick != null);
			}
		}

		// The home's shop button, then the goods tab.
		static void goodsTab_()
		{
			Func<SimUIButton> shop = () => SimRootRun.shown_<SimUIMenuButtons>()?.buttonShop;
			SimRootRun.until_(() => shop()?.onPressOn != null);
			SimRootRun.tap_(shop());
			Func<SimUIButton> goodsTab = () => SimRootRun.shown_<SimUIShopTab2>()?.tabButton[2].button;
			SimRootRun.until_(() => goodsTab()?.onPressOn != null);
			UICamera.Press(goodsTab().eventListener.gameObject, true);
		}

		[Fact]
		public void ShopGoodsAreShownAndAPurchaseBeyondTheGearIsRefused()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/shop/ShopList.do"] = _ => shopList;
				server.replies["/socialsv/shop/ShopBuy.do"] = f => { lock (sent) sent.Add(("ShopBuy", f)); return """{"res":0,"msg":"","stat":0,"new_val":40}"""; };
				// The goods tab: the two goods of the list.
				goodsTab_();
				Func<SimUIItemCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIItemCell>().Where(c => c.gameObject.activeInHierarchy).ToArray();
				SimRootRun.until_(() => cells().Length == 2 && cells()[1].buttonPrice.onClick != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelItemName: Stamina pot", screen);
				Assert.Contains("_labelItemName: Box key", screen);

				// The key costs 80 gear of the 50 held: one notice, nothing sent, nothing spent.
				SimRootRun.tap_(cells()[1].buttonPrice);
				SimRootRun.until_(() => dialogButtons_().Length == 1 && dialogButtons_()[0].button.onPressOn != null);
				SimRootRun.tap_(dialogButtons_()[0].button);
				SimRootRun.until_(() => dialogButtons_().Length == 0 && cells()[0].buttonPrice.onClick != null);
				Assert.Empty(sent);
				Assert.Equal(50, SimParamManager.jsonHome.userParam.cp);

				// The pot (10) asks, and yes buys it: its goods id is sent.
				SimRootRun.tap_(cells()[0].buttonPrice);
				SimRootRun.until_(() => dialogButtons_().Length == 2 && dialogButtons_()[1].button.onPressOn != null);
				SimRootRun.tap_(dialogButtons_()[1].button);
				SimRootRun.until_(() => sent.Count == 1);
				Assert.Equal(("ShopBuy", "1", "1"), (sent[0].Item1, sent[0].Item2["id"], sent[0].Item2["count"]));
			}
		}

		[Fact]
		public void BoxExpansionAndStaminaSpendGearAndAreRefusedWhenShort()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent))
			{
				// 50 gear held, a box of 0.
				server.replies["/socialsv/shop/ShopList.do"] = _ => boxAndStamina;
				server.replies["/socialsv/shop/ShopBuy.do"] = f => { lock (sent) sent.Add(("ShopBuy", f)); return """{"res":0,"msg":"","stat":0,"new_val":40,"effect_msg":"done"}"""; };
				goodsTab_();
				Func<SimUIItemList> list = () => SimRootRun.shown_<SimUIItemList>();
				SimRootRun.until_(() => list()?.boxButton.onClick != null);
				// Yes to the ask: the goods and count are sent, the effect shown, the gear left as the shop counts it.
				Action<(string, string), int> bought_ = (goods, cp) =>
				{
					int count = sent.Count;
					SimRootRun.yes_();
					SimRootRun.until_(() => sent.Count == count + 1);
					Assert.Equal(goods, (sent[count].Item2["id"], sent[count].Item2["count"]));
					SimRootRun.dialogButton_(1);
					SimRootRun.until_(() => SimParamManager.jsonHome.userParam.cp == cp);
				};

				// The box: its dialog counts the gear to use (one, then up to two); OK asks again, and yes buys two expansions.
				SimRootRun.tap_(list().boxButton);
				Func<SimUIBoxExpansionDialog> box = () => SimRootRun.shown_<SimUIBoxExpansionDialog>();
				Func<int, SimUIButton> boxButton = no => box()?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.buttonNo == no);
				SimRootRun.until_(() => boxButton(4)?.onPressOn != null);
				SimRootRun.tap_(boxButton(4));
				Assert.Equal((2, 10), (box().useCount, box().afterGearBoxMax));
				SimRootRun.tap_(boxButton(2));
				SimRootRun.until_(() => box() == null);
				// The ask opens at once (its art has no opening); a player's tap comes a few frames later, once the shop waits on it.
				for (int frame = 0; frame < 3; frame++) Player.RunFrame();
				bought_(("1000", "2"), 48);
				Assert.Equal(10, SimParamManager.jsonHome.userParam.gearMax);

				// Stamina: yes buys it at 45, the stamina of the reply.
				SimRootRun.until_(() => list()?.staminaButton.onClick != null);
				SimRootRun.tap_(list().staminaButton);
				bought_(("2000", "1"), 3);
				Assert.Equal(40, SimParamManager.jsonHome.userParam.stamina);

				// Three gear left: the box is refused with one notice, nothing sent.
				SimRootRun.until_(() => list()?.boxButton.onClick != null);
				SimRootRun.tap_(list().boxButton);
				SimRootRun.dialogButton_(1);
				SimRootRun.until_(() => list()?.boxButton.onClick != null);
				Assert.Equal(2, sent.Count);
				Assert.Null(box());
			}
		}
	

		static SimUIGachaFrame frame_(int gachaId)
		{
			return UnityEngine.Object.FindObjectsOfType<SimUIGachaFrame>().FirstOrDefault(f => f.gameObject.activeInHierarchy && f.gachaData?.gachaId == gachaId);
		}

		static void gachaTop_()
		{
			Func<SimUIButton> gacha = () => SimRootRun.shown_<SimUIMenuButtons>()?.buttonGacha;
			SimRootRun.until_(() => gacha()?.onPressOn != null);
			SimRootRun.tap_(gacha());
			SimRootRun.until_(() => frame_(101)?.buttonLineup.onClick != null);
		}

		[Fact]
		public void TheLineupButtonListsTheGachasContents()
		{
			using (server_(new List<(string, Dictionary<string, string>)>()))
			{
				gachaTop_();
				SimRootRun.tap_(frame_(101).buttonLineup);
				Func<SimUIGachaSoubiList[]> rows = () => UnityEngine.Object.FindObjectsOfType<SimUIGachaSoubiList>().Where(r => r.gameObject.activeInHierarchy).ToArray();
				SimRootRun.until_(() => rows().Length == 2);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelTitle: 1/200", screen);
				Assert.Contains("_labelAbilityTitle: Tough", screen);
				Assert.Contains("_labelRateNormal: 15.00%", screen);
			}
		}

		[Fact]
		public void MedalExchangeTradesMedalsAndRefusesWhenShort()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/gacha/TradePurchase.do"] = f => { lock (sent) sent.Add(("TradePurchase", f)); return """{"res":0,"msg":"","stat":0}"""; };
				server.replies["/socialsv/game/Home.do"] = _ => sent.Count == 0 ? home : home.Replace("\"coin\":30", "\"coin\":20");
				// The top's second tab holds the medal exchange (beside the alchemy, of the same parts).
				gachaTop_();
				Func<SimUIButton> tab = () => SimRootRun.shown_<SimUIGachaTab>()?.icons.Single(i => i.lineupId == 2).button;
				SimRootRun.tap_(tab());
				Func<SimUIGachaMedalExchange> medals = () => UnityEngine.Object.FindObjectsOfType<SimUIGachaMedalExchange>().FirstOrDefault(m => m.gameObject.activeInHierarchy && m.name.StartsWith("SimGachaMedalExchangeScroll"));
				// The cell is made and its press handled in one frame; the button hears taps from its first frame on.
				SimRootRun.until_(() => medals()?.button.onClick != null && medals().button.eventListener.onClick != null);
				SimRootRun.tap_(medals().button);
				Func<SimUIMedalExchangeCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIMedalExchangeCell>().Where(c => c.gameObject.activeInHierarchy).OrderBy(c => c.button.buttonNo).ToArray();
				SimRootRun.until_(() => cells().Length == 2 && cells()[1].button.onClick != null && cells()[1].button.eventListener.onClick != null);
				Assert.Contains("_labelTitle: Potx2", Host.Program.Screen());

				// The key wants 50 of the 30 medals held: the shortage dialog (deliver, cancel); cancel, nothing sent.
				SimRootRun.tap_(cells()[1].button);
				SimRootRun.dialogButton_(2);
				SimRootRun.until_(() => cells().Length == 2 && cells()[0].button.onClick != null);
				Assert.Empty(sent);

				// The pots (10) ask; yes trades them, and the home's medals follow.
				SimRootRun.tap_(cells()[0].button);
				SimRootRun.yes_();
				SimRootRun.until_(() => sent.Count == 1);
				Assert.Equal("11", sent[0].Item2["tradeId"]);
				SimRootRun.until_(() => SimParamManager.jsonHome.userParam.coin == 20);
			}
		}
	

		[Fact]
		public void TheGachaQuestTopOpensAMonstersQuests()
		{
			using (GameServer.Server server = server_(new List<(string, Dictionary<string, string>)>()))
			{
				// The wolf's one quest, the boar's two; the boar's difficulties as the quest data list gives them.
				server.replies["/socialsv/game/quest/GachaQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"questData":[{"monsterId":1300000001,"questData":[{"questId":101}]},{"monsterId":1300000002,"questData":[{"questId":102},{"questId":103}]}]}
					""";
				server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => """{"res":0,"msg":"","stat":0,"quest":[{"questId":102,"stamina":5},{"questId":103,"stamina":10}]}""";
				Func<SimUIButton> gachaQuests = () => SimRootRun.shown_<SimUIMainHomeQuest>()?.buttonInfos.First(b => b._type == SimQuestType.Gacha)._button;
				SimRootRun.until_(() => gachaQuests()?.onPressOn != null);
				SimRootRun.tap_(gachaQuests());
				// The top's monster icons (data index 1: the boar), once the window takes presses.
				Func<int, SimUICommonIcon> icon = index => SimRootRun.shown_<SimUIIconGalleryMonster>()?.FindIcon(index);
				SimRootRun.until_(() => SimRootRun.shown_<SimUIIconGalleryMonster>()?.onClick != null && icon(1)?.button.eventListener.onClick != null);
				SimRootRun.tap_(icon(1).button);
				SimRootRun.until_(() => Host.Program.Screen().Contains("_labelStamina: 10"));
				Assert.Contains("_labelStamina: 5", Host.Program.Screen());
				Assert.Contains("/socialsv/game/quest/QuestDataList.do", server.asked);
			}
		}
	

		[Fact]
		public void AStaminaPurchaseTheServerRefusesShowsItsMessageAndSpendsNothing()
		{
			using (GameServer.Server server = server_(new List<(string, Dictionary<string, string>)>()))
			{
				server.replies["/socialsv/shop/ShopList.do"] = _ => boxAndStamina;
				server.replies["/socialsv/shop/ShopBuy.do"] = _ => """{"res":1301,"msg":"Sold out","stat":0}""";
				goodsTab_();
				Func<SimUIItemList> list = () => SimRootRun.shown_<SimUIItemList>();
				SimRootRun.until_(() => list()?.staminaButton.onClick != null && list().staminaButton.eventListener.onClick != null);
				SimRootRun.tap_(list().staminaButton);
				SimRootRun.yes_();
				SimRootRun.until_(() => string.Join("\n", Host.Program.Screen()).Contains("Sold out"));
				SimRootRun.dialogButton_(1);
				SimRootRun.until_(() => list()?.staminaButton.onClick != null);
				Assert.Equal((50, 30), (SimParamManager.jsonHome.userParam.cp, SimParamManager.jsonHome.userParam.stamina));
			}
		}
	

		[Fact]
		public void StaminaShortForAQuestIsRecoveredWithGearAndRefusedWhenNoneIsLeft()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent))
			{
				// 5 stamina for a quest of 8, one gear held: one recovery (UserRecoverAp.do paid in gear), then none.
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"cp\":50", "\"cp\":1").Replace("\"stamina\":30", "\"stamina\":5");
				server.replies["/socialsv/game/quest/QuestList.do"] = _ => SimRootRun.questList;
				server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => """{"res":0,"msg":"","stat":0,"quest":[{"questId":102,"stamina":8},{"questId":103,"stamina":12}]}""";
				server.replies["/socialsv/game/UserRecoverAp.do"] = f => { lock (sent) sent.Add(("UserRecoverAp", f)); return """{"res":0,"msg":"","stat":0,"old_val":5,"new_val":7}"""; };
				UICamera.Click(SimRootRun.toMap_()[1].button.eventListener.gameObject);
				Func<SimUIButton> solo = () => SimRootRun.shown_<SimUIQuestDetail>()?.buttonSolo;
				SimRootRun.until_(() => solo()?.onPressOn != null);
				SimRootRun.tap_(solo());
				SimRootRun.yes_();
				SimRootRun.until_(() => sent.Count == 1);
				Assert.Equal("0", sent[0].Item2["type"]);
				SimRootRun.dialogButton_(1);
				SimRootRun.until_(() => solo()?.onPressOn != null);
				Assert.Equal((0, 7), (SimParamManager.jsonHome.userParam.cp, SimParamManager.jsonHome.userParam.stamina));

				// Still short, no gear left: the dialog offers the shop (cancel, shop); cancel, nothing sent, no helper asked.
				SimRootRun.tap_(solo());
				SimRootRun.dialogButton_(1);
				SimRootRun.until_(() => solo()?.onPressOn != null);
				Assert.Single(sent);
				Assert.DoesNotContain("/socialsv/game/quest/QuestHelper.do", server.asked);
			}
		}
	}
}

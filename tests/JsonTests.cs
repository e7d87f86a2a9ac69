/*
 * Checks the generated JSON serializers directly, with no game running. A test reads text through
 * SysJsonReader into a SimJson object with DeserializeJsonReader, checks its fields, serializes
 * it, reads that text back and requires the two serializations to match. The readers write to one
 * SysJsonUtil error log for the whole process. So a test empties it with InitErrorLog before any
 * read whose errors it checks, and tests end by emptying it for the next one.
 */
using DRAROTEC;
using Simulation;
using Xunit;

namespace Game.Tests
{
	// SysJsonUtil's error log is one per process, as the responses share it.
	[Collection("player")]
	public class JsonTests
	{
		const string ShrineText = @"{
			""level"": 3, ""locked"": true,
			""building"": [
				{ ""fire"": 1, ""name"": ""Shrine \""A\"" \u795e"", ""futureKey"": { ""a"": [1, { ""b"": null }], ""c"": ""x"" }, ""level"": 2 },
				{ ""fire"": 2, ""affect"": ""atk"", ""locked"": true }
			],
			""unlockLevel"": 5
		}";

		[Fact]
		public void ShrineDataRoundTripsAndSkipsAnUnknownKey()
		{
			SysJsonUtil.InitErrorLog();
			SimJsonGuildShrineData data = SimJsonGuildShrineDataSerializer.DeserializeJsonReader(new SysJsonReader(ShrineText));

			Assert.Equal(3, data.level);
			Assert.Equal(5, data.unlockLevel);
			Assert.Equal(2, data.building.Length);
			Assert.Equal("Shrine \"A\" \u795e", data.building[0].name);
			Assert.Equal(2, data.building[0].level);
			Assert.Equal("atk", data.building[1].affect);
			Assert.True(data.building[1].locked);
			// The unknown key is logged, but the text is not broken.
			Assert.True(SysJsonUtil.IsError());
			Assert.Contains("futureKey", SysJsonUtil.GetErrorLog());
			Assert.False(SysJsonUtil.IsFatalError());

			string text = SimJsonGuildShrineDataSerializer.Serialize(data);
			// The log is emptied again because the unknown key was dropped on the first read, so
			// this second read must log nothing at all.
			SysJsonUtil.InitErrorLog();
			SimJsonGuildShrineData again = SimJsonGuildShrineDataSerializer.DeserializeJsonReader(new SysJsonReader(text));

			Assert.False(SysJsonUtil.IsError());
			Assert.Equal(text, SimJsonGuildShrineDataSerializer.Serialize(again));
			Assert.Equal("Shrine \"A\" \u795e", again.building[0].name);
			Assert.DoesNotContain("futureKey", text);
		}

		[Fact]
		public void BrokenTextIsAFatalErrorAndKeepsWhatWasRead()
		{
			SysJsonUtil.InitErrorLog();
			// The first building's level has no colon, so the text breaks inside the building
			// array.
			SimJsonGuildShrineData data = SimJsonGuildShrineDataSerializer.DeserializeJsonReader(
				new SysJsonReader(@"{ ""level"": 3, ""building"": [ { ""fire"": 1, ""level"" 2 } ], ""unlockLevel"": 5 }"));

			// SimSeqHttpRequestBase retries on IsFatalError.
			Assert.True(SysJsonUtil.IsFatalError());
			// Values read before the break are kept: level and the first building's fire are set.
			// unlockLevel comes after the break and keeps the default 0.
			Assert.Equal(3, data.level);
			Assert.Single(data.building);
			Assert.Equal(1, data.building[0].fire);
			Assert.Equal(0, data.unlockLevel);
			// Emptied here so the fatal error does not reach the next test that shares the log.
			SysJsonUtil.InitErrorLog();
		}

		[Fact]
		public void GuildLodgeInfoRoundTripsItsMembersWithTheirHunters()
		{
			// The second member has no degreeData and no orb list, so one round trip must carry
			// both a filled member and a bare one.
			SimJsonGuildLodgeInfo data = SimJsonGuildLodgeInfoSerializer.DeserializeJsonReader(new SysJsonReader(@"{
				""res"": 0, ""msg"": """", ""stat"": 0,
				""lodge"": { ""level"": 4, ""memberNum"": 2, ""memberMax"": 20, ""member"": [
					{ ""userId"": 11, ""name"": ""Aki"", ""degreeData"": { ""id"": 5, ""name"": ""Tamer"" },
						""hunter"": { ""weapon"": { ""id"": 1110001, ""orb"": [ { ""id"": 301 }, { ""id"": 302 } ] } } },
					{ ""userId"": 12, ""name"": ""Ben"", ""hunter"": { ""weapon"": { ""id"": 1120001 } } }
				] }
			}"));

			string text = SimJsonGuildLodgeInfoSerializer.Serialize(data);
			SimJsonGuildLodgeInfo again = SimJsonGuildLodgeInfoSerializer.DeserializeJsonReader(new SysJsonReader(text));

			// Comparing the two serializations checks that nothing nested is lost or reordered on
			// the way back.
			Assert.Equal(text, SimJsonGuildLodgeInfoSerializer.Serialize(again));
			Assert.Equal("Ben", again.lodge.member[1].name);
			Assert.Equal("Tamer", again.lodge.member[0].degreeData.name);
			Assert.Equal(302, again.lodge.member[0].hunter.weapon.orb[1].id);
			Assert.Equal(1120001, again.lodge.member[1].hunter.weapon.id);
			SysJsonUtil.InitErrorLog();
		}

		[Fact]
		public void SoloBattleResultRoundTripsItsQuestResultWithTheRewards()
		{
			// The rewards sit in two arrays, one inside bossReward. Beside them are a bool inside
			// supportItem and nextTutorialId at the top level, so each level of nesting is
			// round-tripped.
			SimJsonResultQuestSoloBattle data = SimJsonResultQuestSoloBattleSerializer.DeserializeJsonReader(new SysJsonReader(@"{
				""res"": 0, ""msg"": """", ""stat"": 0, ""nextTutorialId"": 3,
				""questResult"": { ""questId"": 1010101, ""gold"": 120,
					""bossReward"": { ""iconId"": 2, ""text"": ""Boss"", ""reward"": [ { ""itemId"": 10000004, ""num"": 2 }, { ""itemId"": 10000005, ""num"": 1 } ] },
					""dropItems"": [ { ""itemId"": 10000006, ""num"": 3 }, { ""itemId"": 10000007, ""num"": 4 } ],
					""supportItem"": { ""itemId"": 10000008, ""message"": ""Gold up"", ""isGoldUp"": true } }
			}"));

			string text = SimJsonResultQuestSoloBattleSerializer.Serialize(data);
			SimJsonResultQuestSoloBattle again = SimJsonResultQuestSoloBattleSerializer.DeserializeJsonReader(new SysJsonReader(text));

			Assert.Equal(text, SimJsonResultQuestSoloBattleSerializer.Serialize(again));
			Assert.Equal(1010101, again.questResult.questId);
			Assert.Equal(10000005, again.questResult.bossReward.reward[1].itemId);
			Assert.Equal(4, again.questResult.dropItems[1].num);
			Assert.Equal("Gold up", again.questResult.supportItem.message);
			Assert.Equal(3, again.nextTutorialId);
			SysJsonUtil.InitErrorLog();
		}
	}
}

// A day's dig and what happens in it, the ads after it, and the idle home; with the
// block rules (energy, drops, double coin) and the daily ad and reward counters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DigTests : GameTest
{
	/// <summary>
	/// The dwarf team manager; its characters array is the dwarves in their current order.
	/// </summary>
	static CharacterManager Dwarves { get { return CharacterManager.Instance; } }
	/// <summary>
	/// The dwarf at index 0, the one in front. The tests treat it as the one digging, so it changes
	/// as the dwarves swap places.
	/// </summary>
	static CharacterObject Front { get { return CharacterManager.Instance.characters[0]; } }
	static List<BlockObject> Blocks { get { return BlockManager.Instance.currentBlockList; } }
	static GameManager.PlayType Play { get { return GameManager.Instance.currentPlayType; } }

	// a save with the tutorial done at this stage, the dwarves' power as upgraded; the dig's dice, then the dig sign
	void Dig(int stage = 1, float power = 1, int seed = 7)
	{
		// tutCount 2 is set before StartGame so that the start sees the save's state; the dwarves'
		// power is set after it, on the dwarves it made.
		GameManager.tutCount = 2;
		GameManager.stage = stage;
		StartGame();
		foreach (CharacterObject dwarf in Dwarves.characters)
			dwarf.info.power = power;
		// The seed is set just before the tap, so the draws from the dig sign onward follow the
		// seed and one seed gives one dig.
		UnityEngine.Random.seed = seed;
		player.Tap("digSign");
	}

	/// <summary>
	/// Advances the game in 0.05 s steps until done holds or the time is spent. It then asserts
	/// done, so a timeout fails the test where it happened instead of letting the next assert fail
	/// somewhere less clear.
	/// </summary>
	void WaitUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.05f)
			player.Wait(0.05f);
		Assert.True(done());
	}

	/// <summary>
	/// Pools keep inactive objects for reuse, so only the Active ones count as coins or crystals on
	/// screen.
	/// </summary>
	static List<CoinObject> Live(List<CoinObject> pool)
	{
		return pool.Where(c => c.currentState == ObjectBase.ObjectState.Active).ToList();
	}

	static T Field<T>(object owner, string name)
	{
		// Reads a private instance field by reflection; if the field is renamed, GetField returns
		// null and GetValue throws.
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	/// <summary>
	/// The front dwarf's stamina; it changes hands when the dwarves rotate.
	/// </summary>
	static float Stamina { get { return Front.info.currentStamina; } }

	[Fact]
	public void ADigRunsUntilTheStaminaIsSpentThenTheDayIsCountedAndSaved()
	{
		// Power 10 with seed 18 gives a dig that breaks six blocks and one line before the stamina
		// runs out.
		Dig(power: 10, seed: 18);
		Assert.Equal(GameManager.PlayType.Dig, Play);
		Assert.Equal(67, Blocks.Count);	// ten rows of seven, less the three where the dwarves stand
		Assert.True(EngineHost.Find("pauseButton").activeSelf);

		// each block is broken by the dwarf of its kind, brought to the front
		var diggers = new List<string>();
		// The target is read before each frame, because a broken block leaves the list. Each break
		// is then logged with the kind of block it had and the dwarf in front at that moment.
		BlockManager.BlockType target = Blocks[0].currentType;
		int broken = 0, lines = 0;
		float deepest = 0;
		// Steps one frame at a time, so no break or line is missed, until the play type leaves
		// Dig.
		while (Play == GameManager.PlayType.Dig)
		{
			player.Wait(EngineHost.frameTime);
			if (Dwarves.breakBlockCount > broken)
			{
				broken = Dwarves.breakBlockCount;
				diggers.Add(target + ">" + Front.info.type);
			}
			if (Blocks.Count > 0)
				target = Blocks[0].currentType;
			lines = Dwarves.breakLineCount;
			// The camera's y goes below zero as it follows the dwarves down; deepest starts at 0
			// and keeps the lowest y seen.
			deepest = Math.Min(deepest, CameraManager.Instance.transform.localPosition.y);
		}
		// Six breaks, each by the matching tool (Earth by Shovel, Wood by Axe, Mineral by Pickax).
		// The same count is later saved as blockCounts[0].
		Assert.Equal(new[] { "Earth>Shovel", "Wood>Axe", "Earth>Shovel", "Wood>Axe", "Mineral>Pickax", "Wood>Axe" }, diggers);
		Assert.Equal(1, lines);
		Assert.Equal("Line 1", Find<TextMesh>("lineText").text);
		Assert.True(deepest < -5.1f - 0.768f);	// the camera went down with them
		Assert.Equal(0f, Stamina);

		// The day only ends once the play type returns to Home, which is allowed up to five
		// seconds after the dig.
		WaitUntil(() => Play == GameManager.PlayType.Home, 5f);
		Assert.Equal(2, GameManager.day);
		Assert.Equal("Day 2", IngameUIManager.Instance.dayText.textMesh.text);
		Assert.Equal(6d, GameManager.blockCounts[0]);
		Assert.Equal(1, GameManager.breakLine);
		// the dwarves walked home in their first order, rested
		Assert.Equal("CharacterWalkIn", Dwarves.animation.lastPlayed);
		Assert.Equal(new[] { "character1", "character2", "character3" }, Dwarves.characters.Select(c => c.name));
		Assert.All(Dwarves.characters, c => Assert.Equal(c.info.stamina, c.info.currentStamina));
		// The camera is back at its home height, to three decimals.
		Assert.Equal(-5.1f, CameraManager.Instance.transform.localPosition.y, 3);
		Assert.Empty(EngineHost.errors);

		// Launch reloads from the save, so the day and block count checked here are the persisted
		// ones, not the ones in memory.
		Launch();
		Assert.Equal(2, GameManager.day);
		Assert.Equal(6d, GameManager.blockCounts[0]);
	}

	[Fact]
	public void CoinsAndCrystalsAreTakenByATouchOrByThemselvesAndSaved()
	{
		Dig(stage: 2, seed: 21);
		WaitUntil(() => Live(CoinManager.Instance.coinObjects).Count > 0, 12f);
		List<CoinObject> coins = Live(CoinManager.Instance.coinObjects), crystals = Live(CrystalManager.Instance.crystalObjects);
		// A coin is worth 8, so a touch gives 8 and all three give 24.
		Assert.Equal(3, coins.Count);	// a mineral block at stage 2: three coins of 2 x 2 x level 2, and a crystal
		Assert.Single(crystals);
		player.Wait(0.3f);
		player.Tap(coins[0].gameObject);
		Assert.Equal(8, GameManager.coin);
		Assert.Equal("8", IngameUIManager.Instance.coinText.cachedTextMesh.text);
		player.Tap(crystals[0].gameObject);
		Assert.Equal(1, GameManager.crystal);
		// Four seconds are enough for the coins left untouched to fly to the purse: 8 + 8 + 8 =
		// 24.
		player.Wait(4f);	// the rest go to the purse by themselves
		Assert.Equal(24, GameManager.coin);

		WaitUntil(() => Play == GameManager.PlayType.Home, 20f);
		int coin = GameManager.coin;
		Assert.Empty(EngineHost.errors);
		Launch();
		Assert.Equal(coin, GameManager.coin);
		Assert.Equal(1, GameManager.crystal);
	}

	[Fact]
	public void FeverTapsFillTheGaugeAndAFullGaugesTapDigsWithoutStamina()
	{
		Dig(seed: 10);
		player.Wait(3f);
		UIButtonForFeverMode fever = UIButtonForFeverMode.Instance;
		SpriteRenderer button = Find<SpriteRenderer>("feverButton");
		int taps = 0;
		// Taps until the button shows fever[1], the full-gauge sprite. The cap of 30 ends the loop
		// if the gauge never fills, and the count check below then fails.
		while (button.sprite != fever.fever[1] && taps < 30)
		{
			player.Tap("feverButton");
			taps++;
		}
		Assert.Equal(20, taps);
		Assert.False(Front.isFeverMode);
		player.Tap("feverButton");
		// The digger is kept aside, since Front can change as the dwarves rotate during fever.
		CharacterObject digger = Front;
		Assert.True(digger.isFeverMode);
		Assert.Equal(1, GameManager.feverCount);
		Assert.Equal(0f, fever.currentFever.localScale.x);
		Assert.Equal(fever.fever[0], button.sprite);

		float stamina = digger.info.currentStamina;
		int broken = Dwarves.breakBlockCount;
		player.Wait(4f);
		// Four seconds of fever digging cost no stamina, yet blocks were still broken.
		Assert.Equal(stamina, digger.info.currentStamina);
		Assert.True(Dwarves.breakBlockCount > broken);
		// After 5.5 s in all, fever mode is over.
		player.Wait(1.5f);
		Assert.False(digger.isFeverMode);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheGenieTapsTheFeverButtonByItself()
	{
		GameManager.unlockedStages[1] = true;	// a save with stage 3 unlocked: the genie is theirs
		Dig(seed: 10);
		// By 1.1 s into the dig, the genie's hand is showing and playing its FeverClick animation.
		player.Wait(1.1f);
		Assert.True(Dwarves.genieHand.activeSelf);
		Assert.True(Dwarves.genieHand.animation.IsPlaying("FeverClick"));
		// No test tap happens here, so reaching one fever means the genie filled and used the
		// gauge by itself.
		WaitUntil(() => GameManager.feverCount == 1, 13f);
		Assert.Contains(Dwarves.characters, c => c.isFeverMode);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AMonsterTappedEnoughDiesForCoinsAndAWebSlowsTheDigger()
	{
		Dig(stage: 2, power: 10, seed: 5);
		// With stage 2 and seed 5, the fourth block is a Weak monster and the fifth a Slow web.
		BlockObject monster = Blocks[3], web = Blocks[4];
		Assert.Equal(BlockManager.HurdleType.Weak, monster.currentHurdleType);
		Assert.Equal(BlockManager.HurdleType.Slow, web.currentHurdleType);
		int taps = 0;
		while (monster.currentType != BlockManager.BlockType.DeadHurdle && taps < 20)
		{
			player.Tap(monster.gameObject);
			taps++;
		}
		Assert.Equal(8, taps);	// 5, the stage's 2 and a monster's 1
		Assert.Equal(1, GameManager.breakMonster);
		Assert.False(monster.hurdle.cachedSpriteRenderer.enabled);
		// The dead monster drops three coins; together they make 3, so each is worth 1.
		Assert.Equal(3, Live(CoinManager.Instance.coinObjects).Count);
		player.Wait(4f);	// they go to the purse by themselves
		Assert.Equal(3, GameManager.coin);

		WaitUntil(() => !Blocks.Contains(web), 15f);	// dug through the dead monster and the web
		// Passing the web has cut the front dwarf's speed from 1 by 30.
		Assert.Equal(1f - 30f, Front.info.speed);
		Assert.Equal(CharacterInfo.EquipmentType.Pickax, Front.info.type);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TreasureBoxTapsGiveCoinsAndTheLastOneCoinsAndCrystals()
	{
		Dig(stage: 2, power: 10, seed: 3);
		WaitUntil(() => BonusManager.Instance.bonusObjects.Any(b => b.currentState == ObjectBase.ObjectState.Active), 12f);
		BonusObject box = BonusManager.Instance.bonusObjects.First(b => b.currentState == ObjectBase.ObjectState.Active);
		// Each of the first three taps adds two live coins and replays the ClickTreasureBox
		// animation.
		for (int tap = 1; tap <= 3; tap++)
		{
			int coins = Live(CoinManager.Instance.coinObjects).Count;
			player.Tap(box.bonusBox.gameObject);
			Assert.Equal(coins + 2, Live(CoinManager.Instance.coinObjects).Count);
			Assert.Equal("ClickTreasureBox", box.bonusBox.cachedAnimation.lastPlayed);
		}
		int before = Live(CoinManager.Instance.coinObjects).Count;
		// The fourth tap adds two more coins and a crystal, then the box goes Inactive and counts
		// as one broken box.
		player.Tap(box.bonusBox.gameObject);
		Assert.Equal(before + 2, Live(CoinManager.Instance.coinObjects).Count);
		Assert.Single(Live(CrystalManager.Instance.crystalObjects));
		Assert.Equal(ObjectBase.ObjectState.Inactive, box.currentState);
		Assert.Equal(1, Dwarves.breakBoxCount);
		player.Wait(4f);
		Assert.Equal(1, GameManager.crystal);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void PauseHoldsTheDigAndATapResumesIt()
	{
		Dig(seed: 10);
		player.Wait(4f);
		player.Tap("pauseButton");
		// Pausing sets timeScale to 0, so neither Time.time nor stamina moves during the
		// three-second wait.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(EngineHost.Find("pauseScreen").activeSelf);
		Assert.Equal(Find<UIButtonForPause>("pauseButton").playBtn, Find<SpriteRenderer>("pauseButton").sprite);
		float stamina = Stamina, time = Time.time;
		player.Wait(3f);
		Assert.Equal(stamina, Stamina);
		Assert.Equal(time, Time.time);

		player.Tap("pauseButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.Instance.isPaused);
		Assert.False(EngineHost.Find("pauseScreen").activeSelf);
		player.Wait(2f);
		// After resuming, two seconds of digging cost stamina again.
		Assert.True(Stamina < stamina);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheBannerHidesWhileDiggingAndTheAdAfterTheDayRewardsCoins()
	{
		G.AdRuleCount = 1;	// the synced ad rule: an ad after every play
		Dig(seed: 10);
		BannerView banner = Field<BannerView>(GameManager.Instance, "bannerView");
		InterstitialAd ad = Field<InterstitialAd>(GameManager.Instance, "interstitialView");
		// The banner is hidden once the dig starts and shown again by the time the interstitial
		// has been shown.
		Assert.False(banner.isShown);
		WaitUntil(() => ad.showCount == 1, 20f);
		Assert.True(banner.isShown);
		int coin = GameManager.coin;
		WaitUntil(() => Play == GameManager.PlayType.Home, 5f);
		// Closing the ad after the day gives a 50-coin reward, shown as "x 50", and raises both
		// the daily and total ad counters to 1.
		Assert.Equal(coin + 50, GameManager.coin);
		Assert.Equal("x 50", IngameUIManager.Instance.thanksRewardCoinText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("DailyAdCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("AdsWatchCount"));
		player.Tap("digSign");	// the next day's ad: a new one, loaded after the first closed
		WaitUntil(() => ad.showCount == 2, 30f);
		WaitUntil(() => Play == GameManager.PlayType.Home, 5f);
		Assert.Equal(2, PlayerPrefs.GetInt("AdsWatchCount"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AtHomeTheDwarvesWanderAndSpeakTheStagesLinesInTheLanguage()
	{
		// The language is saved before StartAtHome, so the game starts in Japanese.
		PlayerPrefs.SetInt("Language", (int)I18NLanguage.Japanese);
		GameManager.stage = 2;
		StartAtHome();
		// Collects column 3 of the I18N rows with ids 301 to 317 (17 lines), with each ^ made a
		// line break, to match what a speech bubble shows.
		var lines = GameManager.Instance.I18NTSV.text.Split('\n').Select(l => l.Split('\t'))
			.Where(c => int.TryParse(c[0], out int id) && id >= 301 && id <= 317).Select(c => c[3].Replace("^", "\n")).ToList();
		Assert.Equal(17, lines.Count);
		WaitUntil(() => Dwarves.characters.Any(c => c.speechBubble.activeSelf), 6f);
		CharacterObject speaker = Dwarves.characters.First(c => c.speechBubble.activeSelf);
		Assert.Contains(speaker.speechText.text, lines);
		// Dwarf i stays within 0.31 of its home x, 0.768 × (1 − i): 0.768, 0 and −0.768.
		for (int i = 0; i < 3; i++)
			Assert.InRange(Dwarves.characters[i].transform.localPosition.x, 0.768f * (1 - i) - 0.31f, 0.768f * (1 - i) + 0.31f);
		// At least one dwarf is more than 0.01 from its home spot, so they did wander.
		Assert.Contains(Dwarves.characters, c => Math.Abs(c.transform.localPosition.x - 0.768f * (1 - Array.IndexOf(Dwarves.characters, c))) > 0.01f);
		// The bubble closes within a further 3.1 s.
		player.Wait(3.1f);
		Assert.False(speaker.speechBubble.activeSelf);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(BlockManager.BlockType.Earth, 1, 1, 0, false, 1.4f, 2, 4, 0, 0)]	// two coins of stage² x (level + 1)
	[InlineData(BlockManager.BlockType.Earth, 1, 1, 0, true, 1.4f, 4, 8, 0, 0)]	// double coin: twice as many
	[InlineData(BlockManager.BlockType.Wood, 2, 2, 0, false, 5.5f, 1, 12, 0, 0)]
	[InlineData(BlockManager.BlockType.Mineral, 3, 1, 0, false, 8f, 6, 108, 0, 0)]
	[InlineData(BlockManager.BlockType.Earth, 1, 1, 20, false, 1.4f, 0, 0, 0, 1)]	// the twentieth line's prize: a box at stage 1,
	[InlineData(BlockManager.BlockType.Wood, 2, 1, 20, false, 3.5f, 8, 64, 0, 0)]	// coins at stage 2,
	[InlineData(BlockManager.BlockType.Mineral, 3, 1, 20, true, 8f, 0, 0, 15, 0)]	// crystals at stage 3 (doubled: 15, not 5)
	public void ABlocksEnergyAndDropsGoByKindLevelStageAndDoubleCoin(BlockManager.BlockType type, int stage, int level, int line, bool doubled,
		float energy, int coins, int worth, int crystals, int boxes)
	{
		// Each block is set up straight from the pool at home, so no dig's random draws are
		// involved. The dig line count is set to 20 for the twentieth line's prize rows.
		StartAtHome();
		GameManager.stage = stage;
		GameManager.Instance.isDoubleCoin = doubled;
		Dwarves.breakLineCount = line;
		BlockObject block = BlockManager.Instance.GetBlock();
		block.SetState(ObjectBase.ObjectState.Active);
		block.SetBlock(Vector3.zero, type, level);
		// Energy goes by kind, level and stage. For example, Earth level 1 at stage 1 is 1.4, Wood
		// is 3.5 at level 1 and 5.5 at level 2 at stage 2, and Mineral level 1 at stage 3 is 8.
		Assert.Equal(energy, block.currentEnergy, 4);
		// Half the energy leaves the block standing with half left; a hit of the full energy then
		// breaks it and returns it to the pool as Inactive.
		Assert.False(block.Break(energy / 2, 1));
		Assert.Equal(energy / 2, block.currentEnergy, 4);
		Assert.True(block.Break(energy, 1));
		Assert.Equal(ObjectBase.ObjectState.Inactive, block.currentState);

		List<CoinObject> dropped = Live(CoinManager.Instance.coinObjects);
		Assert.Equal(coins, dropped.Count);
		// Every dropped coin is taken by hand. For example, Mineral at stage 3, level 1 drops six
		// coins of 9 × 2 = 18, for 108 in all.
		dropped.ForEach(c => c.Take());
		Assert.Equal(worth, GameManager.coin);
		Assert.Equal(crystals, Live(CrystalManager.Instance.crystalObjects).Count);
		Assert.Equal(boxes, BonusManager.Instance.bonusObjects.Count(b => b.currentState == ObjectBase.ObjectState.Active));
	}

	[Theory]
	[InlineData(2, false, 2, false, -1, 3, 1, 3, 3, 500, false)]	// an ad, its reward by stage
	[InlineData(5, false, 0, false, -1, 1, 0, 0, 0, 0, false)]		// the day's ads used up: none until tomorrow
	[InlineData(2, true, 0, false, -1, 1, 0, 2, 0, 0, false)]		// ... and none for the rest of today
	[InlineData(1, false, 3, false, -1, 1, 1, 2, 0, 0, true)]		// the rewards used up: the "no reward" note
	[InlineData(1, false, 1, true, -1, 1, 1, 2, 1, 0, false)]		// ... and no reward for the rest of today
	[InlineData(0, false, 0, false, (int)ShowResult.Finished, 4, 1, 1, 1, 1000, false)]	// a Unity Ads video watched to the end
	[InlineData(0, false, 0, false, (int)ShowResult.Skipped, 1, 1, 1, 0, 0, false)]
	[InlineData(0, false, 0, false, (int)ShowResult.Failed, 1, 1, 0, 0, 0, false)]
	public void TheDailyAdAndRewardCounters(int daily, bool adsDoneToday, int watched, bool rewardsDoneToday, int video, int stage,
		int shown, int dailyAfter, int watchedAfter, int reward, bool note)
	{
		GameManager.stage = stage;
		// Saved days are days of the year. TodayAdCount set to yesterday and Today set to 0 mean
		// no limit was reached today.
		int today = DateTime.Today.DayOfYear;
		PlayerPrefs.SetInt("DailyAdCount", daily);
		PlayerPrefs.SetInt("TodayAdCount", adsDoneToday ? today : today - 1);
		PlayerPrefs.SetInt("AdsWatchCount", watched);
		PlayerPrefs.SetInt("Today", rewardsDoneToday ? today : 0);
		// A negative video leaves Unity Ads unsupported, so the AdMob interstitial is used;
		// otherwise the Unity Ads video ends with the given result.
		Advertisement.testSupported = video >= 0;
		if (video >= 0)
			Advertisement.testResult = (ShowResult)video;
		StartAtHome();
		InterstitialAd ad = Field<InterstitialAd>(GameManager.Instance, "interstitialView");

		GameManager.Instance.ShowInterstitial();
		// The stubs count shows on both networks, so their sum is the number of ads seen: 0 when
		// the day's ads are used up.
		Assert.Equal(shown, ad.showCount + Advertisement.showCount);
		player.Wait(1f);
		Assert.Equal(note, IngameUIManager.Instance.noCoinText.activeSelf);
		player.Wait(2.5f);
		// After 3.5 s the reward has reached the purse. For example, 500 for an interstitial at
		// stage 3, 1000 for a finished video at stage 4, and nothing when the video is skipped or
		// fails.
		Assert.Equal(reward, GameManager.coin);
		Assert.Equal(dailyAfter, PlayerPrefs.GetInt("DailyAdCount"));
		Assert.Equal(watchedAfter, PlayerPrefs.GetInt("AdsWatchCount"));
		// A day that started at the daily ad limit is marked as done for today.
		if (daily >= G.AdRuleDailyCount)
			Assert.Equal(today, PlayerPrefs.GetInt("TodayAdCount"));
		if (note)
			Assert.Equal(today, PlayerPrefs.GetInt("Today"));
		Assert.Equal(GameManager.PlayType.Home, Play);
		Assert.Empty(EngineHost.errors);
	}
}

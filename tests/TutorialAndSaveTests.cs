// The tutorial, save and load, stage reset, analytics at a dig's start and the tutorial's end,
// and the rule test of the version-1 save's conversion.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// each test plays the game through player taps and waits on game time, then checks that
/// EngineHost.errors stayed empty, so any error logged along the way fails the test
/// </summary>
public class TutorialAndSaveTests : GameTest
{
	/// <summary>
	/// read from Tutorial.Instance on every use rather than kept in a field
	/// </summary>
	static Tutorial Tut { get { return Tutorial.Instance; } }

	static bool Shown(string name)
	{
		// activeInHierarchy is false when the object or any of its parents is inactive, so a
		// pointer under a hidden panel counts as not shown
		return EngineHost.Find(name).activeInHierarchy;
	}

	// lets game time pass until the game shows what the player waits for (at most `seconds`)
	void WaitFor(Func<bool> shown, float seconds = 10f)
	{
		// polls in steps of 0.1 s, so the default 10 s allows up to 100 waits and stops as soon as
		// the condition holds; the assert after the loop checks the condition once more and fails
		// on a timeout
		for (float t = 0; t < seconds && !shown(); t += 0.1f)
			player.Wait(0.1f);
		Assert.True(shown());
	}

	static string CoinText()
	{
		return IngameUIManager.Instance.coinText.cachedTextMesh.text;
	}

	static string[] Events()
	{
		// each event becomes "category/action", e.g. "GamePlay/startGame", so a test compares the
		// whole list in order and also checks that nothing else was sent
		return GameManager.Instance.googleanalystics.events.Select(e => e.category + "/" + e.action).ToArray();
	}

	// a new game up to the tutorial's first night: the dig sign, coins, fever, change of digger, hurdle, stamina, sleep
	void PlayTutorialDay()
	{
		// the new game must start in the tutorial with the dig sign pointed at
		StartGame();
		Assert.True(Tut.isPlay);
		Assert.True(Shown("digPointer"));
		player.Tap("digSign");

		WaitFor(() => Shown("coinPointer"));
		Assert.True(CharacterManager.Instance.isPaused);
		// the lowest block must sit at blockStartY - (currentVert - 1) * marginY, checked to 3
		// decimal places; e.g. with blockStartY 0, currentVert 4 and marginY 1.5 that is -4.5
		BlockManager blocks = BlockManager.Instance;	// rows laid down to the one above the next line's
		Assert.Equal(blocks.blockStartY - (blocks.currentVert - 1) * blocks.marginY, blocks.currentBlockList.Min(b => b.transform.localPosition.y), 3);
		// the first coin in the Active state is the one to tap; First throws if no coin is active
		CoinObject coin = CoinManager.Instance.coinObjects.First(c => c.currentState == ObjectBase.ObjectState.Active);
		player.Tap(coin.gameObject);
		Assert.True(GameManager.coin > 0);
		Assert.False(Shown("coinPointer"));
		Assert.False(CharacterManager.Instance.isPaused);

		WaitFor(() => Shown("feverText"));
		// up to 30 taps, stopping once the first fever has started; the asserts after the loop
		// catch a fever that never started
		for (int i = 0; i < 30 && !Tut.isFirstFeverActivated; i++)
			player.Tap("feverButton");
		Assert.False(Shown("feverPointer"));
		WaitFor(() => Shown("okButton"));
		Assert.True(Shown("feverExpText"));
		player.Tap("okButton");
		Assert.False(Shown("okButton"));
		Assert.True(CharacterManager.Instance.characters[0].isFeverMode);

		// the next block is wood: the axe dwarf comes to the front, and the lesson explains it
		WaitFor(() => Tut.isFirstChangedPosition);
		Assert.Equal("character2", CharacterManager.Instance.characters[0].name);
		// the half second lets the change panel start its open clip before lastPlayed is read
		player.Wait(0.5f);
		Assert.Equal("OpenInfo", EngineHost.Find("changeInfo").GetComponent<Animation>().lastPlayed);
		player.Tap("CloseChangeInfo");
		Assert.False(CharacterManager.Instance.isPaused);

		WaitFor(() => Shown("hurdlePointer"));
		// the reference is kept because the same block object turns to DeadHurdle when it is
		// killed
		BlockObject monster = BlockManager.Instance.currentBlockList.First(b => b.currentType == BlockManager.BlockType.Hurdle);
		// up to 20 taps, stopping once the block's type is no longer Hurdle
		for (int i = 0; i < 20 && monster.currentType == BlockManager.BlockType.Hurdle; i++)
			player.Tap(monster.gameObject);
		Assert.Equal(BlockManager.BlockType.DeadHurdle, monster.currentType);
		Assert.Equal("OpenHurdleInfo", EngineHost.Find("hurdleInfo").GetComponent<Animation>().lastPlayed);
		player.Tap("CloseHurdleInfo");
		Assert.True(Tut.isFirstHurdleRemoved);

		WaitFor(() => Shown("staminaOKButton"));
		Assert.True(Shown("staminaText"));
		player.Tap("staminaOKButton");
		Assert.False(Shown("staminaText"));

		// the dwarves sleep and walk home: day 2, and the upgrade lesson points at the upgrade button
		WaitFor(() => Shown("upgradePointer"));
		// the first tutorial day ends with tutCount 1 and day 2, back at home
		Assert.Equal(1, GameManager.tutCount);
		Assert.Equal(2, GameManager.day);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
	}

	[Fact]
	public void TutorialTeachesEachStepAndUnlocksTheButtons()
	{
		PlayTutorialDay();
		player.Tap("settingsButton");
		Assert.False(IngameUIManager.Instance.isSetting);	// locked during the tutorial

		// upgrade lesson: 30 coins, each of the six upgrades once, then close
		player.Tap("UpgradeButton");
		// the upgrade lesson must leave exactly 30 coins, and the six upgrade taps must spend all
		// of them
		Assert.Equal(30, GameManager.coin);
		player.Tap("CloseUpgradeInfo");
		player.Wait(0.5f);
		for (int i = 0; i < 6; i++)
			player.Tap("upgradeOptions" + i);
		Assert.Equal(0, GameManager.coin);
		// every dwarf ends with power 2 and stamina 2
		Assert.All(CharacterManager.Instance.characters, c => Assert.Equal(new[] { 2f, 2f }, new[] { c.info.power, c.info.stamina }));
		// the close pointer needs a short wait before it is shown
		player.Wait(0.1f);
		Assert.True(Shown("upgradeClosePointer"));
		player.Tap("closeButton");
		Assert.False(Shown("upgradeClosePointer"));

		WaitFor(() => Shown("quickOKButton"));
		Assert.True(Shown("quickText"));
		player.Tap("quickOKButton");
		Assert.False(Shown("quickText"));

		// the story, then the build lesson: 100 coins for the first floor
		Assert.True(Shown("storyText"));
		// the story stays up longer than the default 10 s wait allows, so this wait gets 20 s
		WaitFor(() => Shown("buildPointer"), 20f);
		Assert.False(Shown("storyText"));
		player.Tap("BuildHouse");
		Assert.Equal("OpenHouseInfo", EngineHost.Find("houseInfo").GetComponent<Animation>().lastPlayed);
		int coins = GameManager.coin;
		// closing the house info adds 100 coins, and building the first floor spends them again,
		// so the count is back to the value saved before
		player.Tap("CloseHouseInfo");
		Assert.Equal(coins + 100, GameManager.coin);
		player.Tap("buildButton");
		Assert.Equal(1, GameManager.currentFloor);
		Assert.Equal(coins, GameManager.coin);

		WaitFor(() => Shown("bonusPointer"));
		Assert.Equal("OpenBonusInfo", EngineHost.Find("bonusInfo").GetComponent<Animation>().lastPlayed);
		player.Tap("CloseBonusInfo");
		Assert.False(Shown("bonusPointer"));

		// the stage's reward item, then "good luck" and "let's dig"
		Assert.True(Shown("tutorialHelmet"));
		WaitFor(() => Shown("itemOKButton"));
		player.Tap("CloseRewardInfo");
		// the reward panel is closed with the clip named CloseHurdleInfo
		Assert.Equal("CloseHurdleInfo", EngineHost.Find("rewardInfo").GetComponent<Animation>().lastPlayed);
		player.Tap("itemOKButton");
		Assert.True(Shown("goodLuckText"));
		WaitFor(() => Shown("letsDigText"));
		// the tutorial is over once isPlay turns false
		WaitFor(() => !Tut.isPlay);

		Assert.Equal(2, GameManager.tutCount);
		Assert.False(Tut.isButtonLock || Tut.isDigLock || Tut.isUpgradeLock || Tut.isBuildLock);
		// tutorialEnd is the only event sent; the tutorial's dig sends no startGame
		Assert.Equal(new[] { "GamePlay/tutorialEnd" }, Events());
		player.Tap("settingsButton");
		Assert.True(IngameUIManager.Instance.isSetting);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void SecondRunContinuesAtHomeAfterTheTutorialsFirstDay()
	{
		PlayTutorialDay();
		int coins = GameManager.coin;
		Assert.True(coins > 0);
		Assert.Empty(EngineHost.errors);

		// relaunching must restore coins, day, stage and tutCount, and must not restart the
		// tutorial while tutCount is still 1
		Launch();
		StartGame();
		Assert.False(Tut.isPlay);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Equal(coins, GameManager.coin);
		Assert.Equal(coins.ToString(), CoinText());
		Assert.Equal(2, GameManager.day);
		Assert.Equal("Day 2", IngameUIManager.Instance.dayText.textMesh.text);
		Assert.Equal(1, GameManager.stage);
		Assert.Equal(1, GameManager.tutCount);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void StartOfADigIsAnAnalyticsEvent()
	{
		StartAtHome();
		// no event is sent before the first dig starts
		Assert.Empty(Events());
		player.Tap("digSign");
		Assert.Equal(new[] { "GamePlay/startGame" }, Events());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void StageResetStartsOverAtDayOne()
	{
		// day and the first stage's floors are set before the start; the two floors show up as
		// currentFloor 2
		GameManager.day = 6;
		GameManager.stageFloors[0] = 2;
		StartAtHome(900, 12);
		Assert.Equal(2, GameManager.currentFloor);

		player.Tap("StageReset");
		// the reset sets day and stage back to 1 and coins, crystals and tutCount to 0
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, new[] { GameManager.day, GameManager.stage, GameManager.coin, GameManager.crystal, GameManager.tutCount });
		// all four stages' floor counts are cleared
		Assert.Equal(new double[4], GameManager.stageFloors);
		Assert.Equal("0", CoinText());
		Assert.Equal("Day 1", IngameUIManager.Instance.dayText.textMesh.text);

		// the save is read back from PlayerPrefs as base64 of a serialized GameData2, so this
		// checks that the reset was written to the save and not only changed in memory
		GameData2 saved = (GameData2)Util.DeserializeFromStream(new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString("gamedata"))));
		// GameData2 holds doubles, so the expected values are doubles too
		Assert.Equal(new double[] { 1, 1, 0, 0, 0 }, new[] { saved.dayData, saved.currentStageData, saved.coinData, saved.crystalData, saved.tutCount });
		Assert.Empty(EngineHost.errors);
	}

	// version 1 kept floats; loading converts it to GameData2 (doubles) and an unset savings limit to 1000, and saves it
	[Theory]
	[InlineData(0f, 1000, false)]
	[InlineData(3000f, 3000, true)]
	public void VersionOneSaveIsConvertedOnLoad(float limit, int expectedLimit, bool doubleCoin)
	{
		// a version-1 save with float fields; the limit and the double-coin flag come from each
		// InlineData row
		GameData old = new GameData {
			coinData = 1234, crystalData = 56, dayData = 9, currentStageData = 2, savingCoin = 70, saveCoinLimitData = limit,
			breakBlock = 300, breakLine = 40, breakMonster = 5, breakBox = 6, changeSpeedData = 4.5f, moveSpeedData = 33,
			stageBonusData = new[] { 5f, 1f, 0f, 0f }, stageFloorLevel = new[] { 5f, 1f, 0f, 0f },
			unlockedStages = new[] { true, false, false }, blockCounts = new[] { 210f, 14f, 0f, 0f },
			tutCount = 2, feverCount = 11, digCount = 42, realEnd = doubleCoin, isDoubleCoin = doubleCoin,
		};
		// dwarf i gets type 2 - i and power 3 + i, so type 0 has power 5, type 1 power 4 and type
		// 2 power 3
		for (int i = 0; i < 3; i++)
			old.characterData[i] = new CharacterInfo { type = (CharacterInfo.EquipmentType)(2 - i), power = 3 + i, stamina = 2 };
		// stored the same way as a GameData2 save but marked as version "1", so loading has to
		// convert it
		PlayerPrefs.SetString("gamedata", Convert.ToBase64String(Util.SerializeToStream(old).ToArray()));
		PlayerPrefs.SetString("dataVersion", "1");

		for (int launch = 0; launch < 2; launch++)	// converted and saved by the first launch, loaded by the second
		{
			Launch();
			// the conversion marks the save as version "2"
			Assert.Equal("2", PlayerPrefs.GetString("dataVersion"));
			// values must survive the conversion exactly; only saveCoinLimit changes, from 0 to
			// 1000 in the first row, while 3000 stays 3000 in the second
			Assert.Equal(new[] { 1234, 56, 9, 2, 70, expectedLimit, 300, 40, 5, 6, 2, 11, 42 }, new[] { GameManager.coin, GameManager.crystal,
				GameManager.day, GameManager.stage, GameManager.savingCoin, GameManager.saveCoinLimit, GameManager.breakBlock,
				GameManager.breakLine, GameManager.breakMonster, GameManager.breakBox, GameManager.tutCount, GameManager.feverCount, GameManager.digCount });
			Assert.Equal(new double[] { 5, 1, 0, 0 }, GameManager.stageBonusTime);
			Assert.Equal(new double[] { 5, 1, 0, 0 }, GameManager.stageFloors);
			Assert.Equal(new double[] { 210, 14, 0, 0 }, GameManager.blockCounts);
			Assert.Equal(new[] { true, false, false }, GameManager.unlockedStages);
			Assert.Equal(new[] { doubleCoin, doubleCoin, doubleCoin, doubleCoin }, new[] { GameManager.realEnd, GameManager.Instance.isDoubleCoin,
				GameManager.Instance.isAdRemoved, UIButtonForDoubleCoin.Instance.mask.activeSelf });	// double coin removes the ads too
			CharacterManager dwarves = CharacterManager.Instance;
			Assert.Equal(new[] { 5f, 4f, 3f }, dwarves.characters.Select(c => c.info.power));	// sorted by type: shovel, axe, pickax
			Assert.Equal(new[] { 4.5f, 33f }, new[] { dwarves.changeSpeed, dwarves.moveSpeed });
		}
		// after both launches a game started from the converted save is at home, with its 1234
		// coins shown
		StartGame();
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Equal("1234", CoinText());
		Assert.Equal(1, GameManager.currentFloor);	// stage 2's one floor
		Assert.Empty(EngineHost.errors);
	}
}

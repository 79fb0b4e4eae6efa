// The house and the stages: upgrades (menu and quick), floors, stage bonus and savings, finishing a stage,
// the ending, the stage menu, item info and achievements, and the rules they rest on.
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through the tests' Player with taps and waits of game time, then checks
/// GameManager's statics, the UI managers' fields and shown texts, and Play Games achievement
/// steps. Each test begins from GameTest's fresh launch. Statics such as stage, stageFloors,
/// unlockedStages, day or savingCoin are set before StartAtHome so the scene reads them when it
/// starts. StartAtHome marks the tutorial done and sets the coins and crystals. Nearly every test
/// ends by asserting that EngineHost.errors is empty, so an error logged anywhere during the run
/// fails it.
/// </summary>
public class HouseAndStageTests : GameTest
{
	/// <summary>
	/// Read afresh on each use, so after the scene loads again (the ending test) it gives the new
	/// manager; a reference kept from before would still be the old one.
	/// </summary>
	static IngameUIManager UI { get { return IngameUIManager.Instance; } }

	static CharacterInfo Dwarf(int i)
	{
		return CharacterManager.Instance.characters[i].info;
	}

	// dwarves' levels as a save holds them: power and stamina of the shovel, axe and pickax dwarves
	static void Levels(int[] power, int[] stamina)
	{
		for (int i = 0; i < 3; i++)
		{
			Dwarf(i).power = power[i];
			Dwarf(i).stamina = stamina[i];
		}
	}

	static int Steps(string achievement)
	{
		int steps;
		// TryGetValue leaves steps at 0 when the achievement was never incremented, so a missing
		// key reads as zero steps instead of throwing.
		PlayGamesPlatform.Instance.achievementSteps.TryGetValue(achievement, out steps);
		return steps;
	}

	[Fact]
	public void UpgradeMenuBuysLevelsForCoinsAndSpeedsForCrystals()
	{
		// Level options cost 5 coins and speed options 5 crystals here, so 10 of each pays for
		// exactly two of each kind.
		StartAtHome(10, 10);
		player.Tap("UpgradeButton");
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.True(UI.powerOn[0] && UI.staminaOn[2] && UI.changeOn && UI.moveOn);
		Assert.True(UI.avilAlter.gameObject.activeSelf);

		player.Tap("upgradeOptions0");	// shovel dwarf's power, 5 coins
		player.Tap("upgradeOptions3");	// axe dwarf's stamina, 5 coins
		Assert.Equal(0, GameManager.coin);
		Assert.Equal(2f, Dwarf(0).power);
		Assert.Equal(2f, Dwarf(1).stamina);
		Assert.Equal("POW2 x20", UI.upgradeContents[0].powerText.text + " " + UI.upgradeContents[0].powerPriceText.text);
		Assert.Equal("STA2 x20", UI.upgradeContents[1].staminaText.text + " " + UI.upgradeContents[1].staminaPriceText.text);
		Assert.Equal("STA1", UI.upgradeContents[2].staminaText.text);
		Assert.Equal("0", UI.coinText.cachedTextMesh.text);
		// With 0 coins left, every option that costs coins is shown as off, and the axe dwarf's
		// power option gets its disable block.
		Assert.False(UI.powerOn[1] || UI.staminaOn[0]);
		Assert.True(UI.upgradeContents[1].powerDisableBlock.gameObject.activeSelf);

		player.Tap("ChangeSpeed");	// 5 crystals
		player.Tap("MoveSpeed");	// 5 crystals
		Assert.Equal(0, GameManager.crystal);
		Assert.Equal(4.5f, CharacterManager.Instance.changeSpeed);
		Assert.Equal(31, CharacterManager.Instance.moveSpeed);
		Assert.Equal("Change 2 x10", UI.upgradeSpeed.changeSpeedText.text + " " + UI.upgradeSpeed.changeSpeedPriceText.text);
		Assert.False(UI.changeOn || UI.moveOn);

		// Coins are now 0, so this tap must leave the shovel dwarf's stamina at level 1.
		player.Tap("upgradeOptions1");	// nothing left to pay with
		Assert.Equal(1f, Dwarf(0).stamina);
		player.Tap("closeButton");
		Assert.False(UI.isUpgrade);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void QuickUpgradeBuysTheOfferUntilNothingIsAffordable()
	{
		// 7 coins: the offer is the shovel dwarf's power for 5, leaving 2, which is below the next
		// cheapest price.
		StartAtHome(7);
		Assert.Equal("x5", UI.quickPriceText.text);
		player.Tap("quickButton");
		Assert.Equal(2, GameManager.coin);
		Assert.Equal(2f, Dwarf(0).power);
		// The mask is checked only after this wait, so the button has time to refresh for the new
		// coin count.
		player.Wait(0.3f);
		Assert.True(UI.quickButtonMask.gameObject.activeSelf);	// 2 coins buy nothing
		player.Tap("quickButton");
		Assert.Equal(2, GameManager.coin);
		Assert.Empty(EngineHost.errors);
	}

	// options: 0 shovel power, 1 shovel stamina, 2 axe power, 3 axe stamina, 4 pickax power, 5 pickax stamina
	[Theory]
	[InlineData(new[] { 2, 2, 2 }, new[] { 2, 2, 1 }, 5, 5, 0)]	// the one cheap option, then the first of equals
	[InlineData(new[] { 2, 1, 2 }, new[] { 2, 1, 2 }, 2, 5, 3)]	// a tie goes to the first; then the other
	[InlineData(new[] { 1, 4, 4 }, new[] { 4, 4, 4 }, 0, 5, 0)]	// still the cheapest after it is bought
	public void QuickUpgradeOffersTheCheapestOfTheSix(int[] power, int[] stamina, int first, int price, int next)
	{
		// 1000 coins make every option affordable, so only the levels decide the offer. Row one:
		// only the pickax dwarf's stamina is at level 1, so option 5 costs 5, and after it all six
		// tie and option 0 comes first. Row two: options 2 and 3 tie, 2 is taken, then 3.
		StartAtHome(1000);
		Levels(power, stamina);
		// Levels were changed after the start, so the offer is worked out again here from the new
		// levels.
		UI.SetQuickButton();
		Assert.Equal(first, UI.current);
		Assert.Equal("x" + price, UI.quickPriceText.text);
		player.Tap("quickButton");
		Assert.Equal(1000 - price, GameManager.coin);
		player.Wait(0.3f);
		Assert.Equal(next, UI.current);
	}

	[Fact]
	public void BuildingAFloorCostsCoinsAndStartsTheStageBonus()
	{
		// Set before the start, so that no review page opens after the floor is built.
		PlayerPrefs.SetInt("Review", 1);	// reviewed already: no review page after the floor
		// 150 coins minus the first floor's 100 leaves 50, which is below the second floor's price
		// of 200.
		StartAtHome(150);
		player.Tap("BuildHouse");
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.Equal("Build floor 1? x100", UIHouseMenu.Instance.floorText.text + " " + UIHouseMenu.Instance.floorPriceText.text);
		Assert.False(UIHouseMenu.Instance.disableBlock.gameObject.activeSelf);
		player.Tap("buildButton");
		Assert.Equal(50, GameManager.coin);
		Assert.Equal(1, GameManager.currentFloor);
		Assert.Equal(1.0, GameManager.stageFloors[0]);
		Assert.True(HouseManager.Instance.currentHouse.floorObjects[0].activeSelf);
		Assert.False(HouseManager.Instance.currentHouse.floorObjects[1].activeSelf);
		Assert.True(UI.stageBonus[0].isBonus);
		Assert.Equal("x10", UI.stageBonus[0].bonusValueText.text);
		// The floor label only moves on to floor 2 after this wait.
		player.Wait(1.1f);
		Assert.Equal("Build floor 2? x200", UIHouseMenu.Instance.floorText.text + " " + UIHouseMenu.Instance.floorPriceText.text);

		player.Wait(1f);
		player.Tap("BuildHouse");
		Assert.True(UIHouseMenu.Instance.disableBlock.gameObject.activeSelf);	// 50 coins: too few
		player.Tap("buildButton");
		Assert.Equal(1, GameManager.currentFloor);
		player.Tap("CloseHouseMenu");
		Assert.Equal("CloseHouseMenu", UI.houseMenu.animation.lastPlayed);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(3, 2, 72900)]
	[InlineData(1, 5, 600)]	// a finished house: no floor left to offer
	public void FloorPriceGrowsWithTheFloorAndTheStage(int stage, int floors, int price)
	{
		// Set before the start, so the price is computed from them as the scene begins. With five
		// floors the price is still computed (600 in the second row), but the label stays empty.
		GameManager.stage = stage;
		GameManager.stageFloors[stage - 1] = floors;
		StartAtHome();
		Assert.Equal(price, GameManager.nextFloorPrice);
		Assert.Equal(floors < 5 ? "x" + price : "", UIHouseMenu.Instance.floorPriceText.text);
	}

	[Fact]
	public void TheFifthFloorUnlocksTheNextStageAndItsItem()
	{
		// Four floors built and 500 coins, which is exactly the fifth floor's price, so the coin
		// count drops to 0.
		GameManager.stageFloors[0] = 4;
		StartAtHome(500);
		player.Tap("BuildHouse");
		player.Tap("buildButton");
		Assert.Equal(0, GameManager.coin);
		Assert.Equal(5, GameManager.currentFloor);
		// The waits follow the game's order of screens: the celebration and unlock, then the stage
		// item, then the unlocked screen.
		player.Wait(5f);
		Assert.True(GameManager.unlockedStages[0]);
		Assert.True(UI.celebrateHouses[0].gameObject.activeSelf);
		player.Wait(3f);
		Assert.True(UI.itemScreen.gameObject.activeSelf);
		Assert.Equal("Super Helmet", UI.itemScreen.itemName.text);
		Assert.Equal(1, Steps("SuperHelmet"));
		Assert.Contains(GameManager.Instance.googleanalystics.events, e => e.action == "stageUnlockDesert");
		player.Wait(5f);
		Assert.True(UI.unlockedScreen.gameObject.activeSelf);
		Assert.Equal("Stage 2 unlocked! Desert", UI.unlockedScreen.unlockedText.text + " " + UI.unlockedScreen.unlockedThemeText.text);

		player.Tap("EnterStage");
		player.Wait(2.6f);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Equal(2, GameManager.stage);
		// The new stage starts with no floors, so its next floor price is the stage 2 price for
		// floor 1.
		Assert.Equal(0, GameManager.currentFloor);
		Assert.Equal("Stage 2", Text("stageText"));
		Assert.Equal("SunSprite1", ThemeManager.Instance.Sun.sprite.name);
		Assert.True(EngineHost.Find("Items1").activeSelf);	// the genie waits in stage 2
		Assert.Equal(3200, GameManager.nextFloorPrice);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Stage4sFifthFloorSavesThePrincessAndEndsTheGame()
	{
		GameManager.stage = 4;
		// The first three stages are full and stage 4 has four floors, so this build is the game's
		// last floor.
		GameManager.stageFloors = new double[] { 5, 5, 5, 4 };
		GameManager.unlockedStages = new[] { true, true, true };
		GameManager.day = 12;
		GameManager.breakBlock = 340;
		StartAtHome(512000);
		player.Tap("BuildHouse");
		player.Tap("buildButton");
		player.Wait(2.1f);
		Assert.True(UI.princess.gameObject.activeSelf);
		player.Wait(4f);
		Assert.Equal(1, Steps("Princess"));
		Assert.Contains(GameManager.Instance.googleanalystics.events, e => e.action == "ending");
		// The summary takes the day and the broken block count set before the start. Boxes, lines
		// and monsters stay 0 because none were touched.
		Assert.Equal("Day : 12\nBox : 0\nBlock : 340\nLine : 0\nMonster : 0", UI.endScreenUI.summaryText.text);
		IngameUIManager ending = UI;
		// After the ending's wait the scene loads again, while the statics stay as they are, so
		// the fifth floor is still counted for stage 4.
		player.Wait(20.1f);
		Assert.NotSame(ending, UI);	// the scene was loaded again: the main screen
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.True(EngineHost.Find("StartButton").activeSelf);
		Assert.Equal(5.0, GameManager.stageFloors[3]);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void StageMenuGoesToAnUnlockedStageOnly()
	{
		GameManager.unlockedStages[0] = true;
		GameManager.stageFloors[1] = 2;
		GameManager.tutCount = 2;
		// Saved to the test's PlayerPrefs file and then launched again. Launch puts the statics
		// back to their first values, so the values here can only come from the save.
		GameManager.Instance.SaveData();	// as a player's earlier run saved them
		Launch();
		StartGame();
		player.Tap("stageButton");
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.False(UI.stageDisableBlocks[0].gameObject.activeSelf);
		Assert.True(UI.stageDisableBlocks[1].gameObject.activeSelf);
		// Stage 3 is locked, so this tap must leave the stage at 1.
		player.Tap("Stage3");
		player.Wait(1.1f);
		Assert.Equal(1, GameManager.stage);
		player.Tap("Stage2");
		player.Wait(1.1f);
		Assert.Equal(2, GameManager.stage);
		Assert.Equal(2, GameManager.currentFloor);
		Assert.True(HouseManager.Instance.currentHouse.floorObjects[1].activeSelf);
		Assert.Equal("Stage 2", Text("stageText"));
		player.Tap("CloseStage");
		player.Wait(1.1f);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void BuiltFloorsSaveCoinsToCollectAndCrystalsRaiseTheLimit()
	{
		GameManager.stageFloors[0] = 1;
		// One floor built and 10 crystals, which is exactly the price of the first savings limit
		// upgrade (1000 to 1500).
		StartAtHome(0, 10);
		player.Wait(7.1f);	// ten seconds after the start
		Assert.Equal(10, GameManager.savingCoin);
		player.Tap("bonusCoinUI");
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.Equal("10/1000", UIDisplaySavingCoin.Instance.savingCoinText.text);
		player.Tap("CoinCollection");
		Assert.Equal(10, GameManager.coin);
		Assert.Equal(0, GameManager.savingCoin);
		player.Tap("SaveCoinUpgrade");
		Assert.Equal(0, GameManager.crystal);
		Assert.Equal(1500, GameManager.saveCoinLimit);
		// After the upgrade, the next raise of the limit is shown at 15.
		Assert.Equal("0/1500 x 15", UIDisplaySavingCoin.Instance.savingCoinText.text + " " + UIDisplaySavingCoin.Instance.saveCoinLimitUpgradeText.text);
		player.Tap("CloseSaveCoin");
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(1, 2, 0, 50)]
	[InlineData(3, 0, 980, 1000)]	// full: held at the limit
	public void SavingsGrowByTheBuiltFloorsUpToTheLimit(int stage1Floors, int stage2Floors, int saved, int expected)
	{
		// Row one starts from zero savings. Row two starts at 980, where the growth would pass
		// 1000, so the savings stop at the limit.
		GameManager.stageFloors = new double[] { stage1Floors, stage2Floors, 0, 0 };
		GameManager.unlockedStages[0] = true;
		GameManager.savingCoin = saved;
		StartAtHome();
		player.Wait(7.1f);
		Assert.Equal(expected, GameManager.savingCoin);
	}

	[Fact]
	public void ItemInfoOpensAndCloses()
	{
		StartAtHome();
		GameObject helmet = EngineHost.Find("Items0");
		Assert.True(helmet.activeSelf);
		// The same item is tapped twice: the first tap opens its info and the second closes it,
		// putting the play type back to Home.
		player.Tap(helmet);
		Assert.True(UI.isItemInfoOpen);
		Assert.Equal(GameManager.PlayType.UI, GameManager.Instance.currentPlayType);
		Assert.Equal("OpenItemInfo", UI.itemInfos[0].animation.lastPlayed);
		player.Tap(helmet);
		Assert.False(UI.isItemInfoOpen);
		Assert.Equal("CloseItemInfo", UI.itemInfos[0].animation.lastPlayed);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AchievementsAreCountedAndShownOnTheButton()
	{
		StartAtHome(405);
		// The pickax dwarf is the one below 10 power, so a single upgrade brings all three to 10
		// and adds one step to Power10.
		Levels(new[] { 10, 10, 9 }, new[] { 1, 1, 1 });
		player.Tap("UpgradeButton");
		player.Tap("upgradeOptions4");	// the pickax dwarf's power to 10: all three at 10
		Assert.Equal(1, Steps("Power10"));
		player.Tap("closeButton");
		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter();
		// The achievement button writes its list to the console, so the output is caught in a
		// StringWriter.
		Console.SetOut(shown);
		try
		{
			player.Tap("achievementButton");
		}
		finally
		{
			// Restored in finally, so that even if the tap throws, later code does not keep
			// writing into the StringWriter.
			Console.SetOut(console);
		}
		Assert.Contains("achievements: Power10 1", shown.ToString());
		Assert.Empty(EngineHost.errors);
	}
}

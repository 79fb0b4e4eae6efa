// Settings, language, shop, review, back key, push, tips, screen helpers;
// and the I18N rules (the four columns, `^` line breaks, the language chosen by PlayerPrefs "Language").
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static IngameUIManager UI { get { return IngameUIManager.Instance; } }
	/// <summary>
	/// The current play type; UI means a page holds the input, Home the home screen.
	/// </summary>
	static GameManager.PlayType Play { get { return GameManager.Instance.currentPlayType; } }
	/// <summary>
	/// The name of the last clip played on the object tells an opening from a closing.
	/// </summary>
	static string Clip(string name) { return EngineHost.Find(name).animation.lastPlayed; }
	static float Volume(AudioObject audio) { return audio.source.volume; }

	[Fact]
	public void SettingsTurnSoundAndMusicOffKeptForTheNextLaunchAndShowTheCredits()
	{
		StartAtHome();
		player.Tap("settingsButton");
		Assert.True(UI.isSetting);
		Assert.Equal("OpenSettings", Clip("settings"));
		// Each tap toggles the setting, so one tap each turns sound and music off.
		player.Tap("Sound");
		player.Tap("Music");
		Assert.Equal(0f, Volume(AudioManager.Instance.sfxObjectList[0]));
		Assert.False(AudioManager.Instance.ingameBgmObject.IsPlaying);
		Assert.True(Find<TextMesh>("soundOffText").renderer.enabled);
		Assert.True(Find<TextMesh>("musicOffText").renderer.enabled);
		player.Tap("Credit");
		Assert.Equal("OpenCredit", Clip("creditObject"));
		player.Tap("CloseCredit");
		Assert.Equal("CloseCredit", Clip("creditObject"));
		player.Tap("CloseSettings");
		Assert.False(UI.isSetting);
		Assert.Equal("CloseSettings", Clip("settings"));

		// Only saved settings survive Launch, so this save is what the next checks rely on.
		GameManager.Instance.SaveData();	// saved, as after a day or a purchase
		Launch();
		player.Wait(2f);
		Assert.Equal(0f, Volume(AudioManager.Instance.sfxObjectList[0]));
		Assert.Equal(0f, Volume(AudioManager.Instance.ingameBgmObject));
		Assert.True(Find<TextMesh>("soundOffText").renderer.enabled);
		// settings on the main screen: music back on, and the start button still acts after them
		player.Tap("settingsButton");
		player.Tap("Music");
		player.Tap("CloseSettings");
		// In this pref 0 means on: music was just turned back on and plays.
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(AudioManager.Instance.ingameBgmObject.IsPlaying);
		player.Tap("StartButton");
		player.Wait(3f);
		Assert.Equal(GameManager.PlayType.Home, Play);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(0, 1, "Settings", "Quit", "Build floor 1?")]
	[InlineData(1, 2, "설정", "게임 종료", "1층을 지을까요?")]
	[InlineData(2, 3, "設定", "終了", "1階を建てますか？")]
	[InlineData(3, 4, "设置", "退出", "要建造第1层吗？")]
	public void TheLanguagePageSwitchesEveryTextAndTheChoiceIsKept(int button, int language, string settings, string quit, string floor)
	{
		StartAtHome();
		player.Tap("settingsButton");
		player.Tap("Language");	// a plain UIButton: its click sends OpenLanguageSetter
		Assert.True(UI.isLanguageSetter);
		Assert.Equal("OpenLanguageSetter", Clip("languageSetter"));
		player.Tap("Sound");	// the settings under the page do not act
		// Sound left at 0 means it is still on: the tap went to the language page, not the
		// settings.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 0));
		// Buttons Language0-3 store languages 1-4.
		player.Tap("Language" + button);
		Assert.Equal(language, PlayerPrefs.GetInt("Language"));
		Assert.Equal(new[] { settings, quit, floor }, new[] { Text("settingsTitle"), Text("quitTitleText"), UIHouseMenu.Instance.floorText.text });
		// The back key closes only the language page, so the settings stay open.
		player.Key(KeyCode.Escape);
		Assert.False(UI.isLanguageSetter);
		Assert.True(UI.isSetting);
		Assert.Equal("CloseLanguageSetter", Clip("languageSetter"));

		GameManager.Instance.SaveData();
		// The device language differs from the saved choice, so the settings title shows which one
		// wins.
		Launch(SystemLanguage.Korean);	// a save's language wins over the device's
		player.Wait(2f);
		Assert.Equal(settings, Text("settingsTitle"));
		Assert.Empty(EngineHost.errors);
	}

	// I18N: a first start (no save) takes the device's language; each language reads its own column, `^` breaks lines
	[Theory]
	[InlineData(SystemLanguage.Korean, 2, "설정", "광고는 게임 제작에 큰 힘이 돼요.\n감사합니다!")]
	[InlineData(SystemLanguage.Japanese, 3, "設定", "広告がゲーム開発を支えています。\nありがとう！")]
	[InlineData(SystemLanguage.Chinese, 4, "设置", "广告支持我们制作游戏。\n谢谢！")]
	[InlineData(SystemLanguage.French, 1, "Settings", "Ads help us make games.\nThank you!")]
	public void AFirstStartShowsTheTextFileInTheDevicesLanguage(SystemLanguage system, int language, string settings, string ads)
	{
		// No save exists, so the device language chooses; French has no column and ends up on
		// language 1.
		Launch(system);
		player.Wait(2f);
		Assert.Equal(language, PlayerPrefs.GetInt("Language"));
		Assert.Equal(settings, Text("settingsTitle"));
		Assert.Equal(ads, Text("adsInfoSupportOn"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ATextFileEndingWithANewLineLoadsEveryText()
	{
		int texts = I18NCSVParser.LanguageBag.Count;
		// The same text with one more newline at the end must give the same number of entries.
		I18NCSVParser.SetCSV(GameManager.Instance.I18NTSV.text + "\n");
		I18NCSVParser.Instance.Load();
		Assert.Equal(texts, I18NCSVParser.LanguageBag.Count);
		// Applied again so the screen shows the reloaded texts.
		LanguageSetter.Instance.SetLanguage();
		Assert.Equal("Settings", Text("settingsTitle"));
	}

	[Fact]
	public void TheShopsPurchasesAreAnsweredUnpaidRestoreFindsNothingAndTheExchangeGives()
	{
		// 50 coins and 0 crystals, so the exchange's effect can be read off exactly.
		StartAtHome(50, 0);
		player.Tap("shopButton");
		Assert.True(UI.isShop);
		Assert.Equal("OpenShop", Clip("shopSupportOn"));
		player.Tap("Purchase0");
		player.Tap("DoubleCoin");
		// Billing is unavailable here, so both purchases fail with the same message and grant
		// nothing.
		Assert.Equal(Enumerable.Repeat("Product Purchase Failed: 3 Billing unavailable", 2), AndroidMessage.shown);
		Assert.Equal(50, GameManager.coin);
		Assert.False(GameManager.Instance.isDoubleCoin);
		player.Tap("restoreButton");
		Assert.Equal("Restore Purchases: No purchases to restore.", AndroidMessage.shown.Last());
		player.Tap("PurchaseWindow");	// a plain UIButton: its click sends OpenPurchaseWindow
		Assert.Equal("OpenPurchaseWindow", Clip("purchaseWindow"));
		player.Tap("ClosePurchase");
		Assert.Equal("ClosePurchaseWindow", Clip("purchaseWindow"));
		player.Tap("BuyGold");
		Assert.Equal(100050, GameManager.coin);
		Assert.Equal(100, GameManager.crystal);
		Assert.Equal("100050", UI.coinText.cachedTextMesh.text);
		Assert.Contains(GameManager.Instance.googleanalystics.events, e => e.action == "coinExchange");
		// The exchange saves the game at once.
		Assert.NotEqual("", PlayerPrefs.GetString("gamedata"));
		player.Tap("CloseShop");
		Assert.False(UI.isShop);
		Assert.Equal("CloseShop", Clip("shopSupportOn"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void APurchaseTheStoreConfirmsIsCreditedAndRestored()
	{
		StartAtHome();
		AndroidInAppPurchaseManager.testPurchaseSucceeds = true;	// the test's own switch: the store says paid
		player.Tap("shopButton");
		player.Tap("Purchase3");	// 1500 crystals, consumed
		Assert.Equal(1500, GameManager.crystal);
		Assert.Equal("1500", UI.crystalText.cachedTextMesh.text);
		player.Tap("DoubleCoin");
		Assert.True(GameManager.Instance.isDoubleCoin);
		// Double coin also removes the ads.
		Assert.True(GameManager.Instance.isAdRemoved);
		Assert.True(UIButtonForDoubleCoin.Instance.mask.activeSelf);
		Assert.Equal(new[] { "crystalPurchase1500", "coindouble" }, GameManager.Instance.googleanalystics.events.Where(e => e.category == "IAP").Select(e => e.action));
		player.Tap("restoreButton");
		// The only message is the restore's; neither purchase showed a failure.
		Assert.Equal(new[] { "Restore Purchases: Your purchases have been restored." }, AndroidMessage.shown);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheOfferwallsRewardIsGivenOnceAndThePromotionOpensTheMarket()
	{
		PlayerPrefs.SetInt("Review", 1);	// asked for a review before
		StartAtHome(10);
		player.Tap("shopButton");
		IgaworksUnityPluginAOS.OfferWall.TestAddPendingReward("coins", 300);	// earned on the offerwall
		player.Tap("FreeCoins");	// the shop closes for the reward
		Assert.False(UI.isShop);
		player.Wait(3f);
		// 10 coins plus the 300 reward, paid once the shop is closed and a few seconds have
		// passed.
		Assert.Equal(310, GameManager.coin);
		Assert.Equal("Thanks for your support!", Text("watchingAdsText"));
		Assert.Equal(GameManager.PlayType.Home, Play);
		player.Tap("shopButton");
		player.Tap("FreeCoins");
		player.Wait(3f);
		// A pending reward is paid once; collecting again gives nothing.
		Assert.Equal(310, GameManager.coin);
		player.Tap("OpenPromotion");
		Assert.True(UI.isPromotion);
		Assert.Equal("OpenHurdleInfo", Clip("promotionPage"));
		player.Tap("Promotion1");
		Assert.Equal(new[] { "market://details?id=com.calnotix.spaceshipv" }, EngineHost.openedUrls);
		// Opening the market link closes the promotion and returns to the home screen.
		Assert.False(UI.isPromotion);
		Assert.Equal(GameManager.PlayType.Home, Play);
		player.Tap("shopButton");
		player.Tap("OpenPromotion");
		player.Wait(1f);	// the shop's closing Invoke is due before the promotion's own wait
		Assert.Equal(GameManager.PlayType.UI, Play);
		// With the promotion open, the back key must not open the quit page.
		player.Key(KeyCode.Escape);
		Assert.False(UI.isQuit);
		Assert.Empty(EngineHost.errors);
	}

	// stars 0-1: thanks only; from the third star: the rating page and coins by stars
	[Theory]
	[InlineData("Star1", null, "nonReviewUI", "CloseReviewUI2", 0)]
	[InlineData("Star3", "X 700", "ReviewUI", "CloseReviewUI0", 700)]
	public void AfterTheFirstFloorTheReviewAsksForStarsAndRewardsTheRating(string star, string offer, string page, string close, int coins)
	{
		// 100 coins pay exactly for the first floor, so any coins afterward come from the review
		// reward.
		StartAtHome(100);
		player.Tap("BuildHouse");
		player.Tap("buildButton");
		player.Wait(3f);
		Assert.Equal(1, GameManager.currentFloor);
		Assert.Equal("ReviewOpen", Clip("review"));
		// Review is set once the page has asked, which is why other tests set it first to keep the
		// page away.
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
		// Pressed on the first star and lifted on the chosen one, which picks that rating.
		player.Swipe("Star0", star, star);
		player.Tap("OpenReviewUI");
		Assert.Equal("ReviewUIOpen", Clip(page));
		if (offer != null)
		{
			Assert.Equal(offer, ReviewManager.Instance.coinText.text);
			Assert.All(Find<ReviewUI>("ReviewUI").rewardObjects, reward => Assert.True(reward.activeSelf));
		}
		player.Tap(close);
		Assert.Equal("ReviewUIClose", Clip(page));
		Assert.Equal(coins, GameManager.coin);
		Assert.Equal(coins > 0 ? new[] { "market://details?id=com.calnotix.thedigger" } : new string[0], EngineHost.openedUrls);
		Assert.Equal(GameManager.PlayType.Home, Play);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheBackKeyClosesTheOpenPageAndAtHomeOpensTheQuitPage()
	{
		PlayerPrefs.SetInt("Review", 1);
		StartAtHome();
		// Nothing is open, so the back key opens the quit page.
		player.Key(KeyCode.Escape);
		Assert.True(UI.isQuit);
		Assert.Equal("OpenQuit", Clip("quitPopup"));
		player.Key(KeyCode.Escape);
		Assert.False(UI.isQuit);
		Assert.Equal("CloseQuit", Clip("quitPopup"));
		Assert.Equal(GameManager.PlayType.Home, Play);
		player.Tap("settingsButton");
		player.Tap("Credit");
		// The back key closes only the top page each time.
		player.Key(KeyCode.Escape);	// the credits first, then the settings
		Assert.False(UI.isCredit);
		Assert.True(UI.isSetting);
		player.Key(KeyCode.Escape);
		Assert.False(UI.isSetting);
		Assert.Equal("CloseSettings", Clip("settings"));
		player.Wait(1.5f);
		player.Key(KeyCode.Escape);
		Assert.True(UI.isQuit);
		player.Tap("CloseQuit");
		Assert.False(UI.isQuit);
		Assert.Equal(GameManager.PlayType.Home, Play);
		player.Key(KeyCode.Escape);
		player.Tap("Quit");
		player.Wait(0.5f);
		Assert.True(EngineHost.quitRequested);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void APushWithARewardGivesItsCoinsOnceTheHomeScreenShows()
	{
		PlayerPrefs.SetInt("Review", 1);
		StartAtHome(10);
		player.Tap("settingsButton");
		// A reward push that arrives while a page is open waits until the home screen shows.
		player.Push("{\"reward\":\"100\"}");
		player.Wait(3f);
		Assert.Equal(10, GameManager.coin);	// not while a page is open
		player.Tap("CloseSettings");
		player.Wait(4f);
		Assert.Equal(110, GameManager.coin);
		Assert.Equal("A gift for you!", Text("watchingAdsText"));
		Assert.Equal(GameManager.PlayType.Home, Play);
		// A push with a link opens it and gives no coins.
		player.Push("{\"url\":\"http://calnotix.com/news\"}");
		player.Wait(3f);
		Assert.Equal(110, GameManager.coin);
		Assert.Equal(new[] { "http://calnotix.com/news" }, EngineHost.openedUrls);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ASavedGamesLaunchRegistersForPushes()
	{
		// The singleton's static instance is cleared so an earlier test's registration flag cannot
		// carry over.
		typeof(SA_Singleton<GoogleCloudMessageService>).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		StartAtHome();
		// A first start without a save does not register.
		Assert.False(SA_Singleton<GoogleCloudMessageService>.instance.registerRequested);
		GameManager.Instance.SaveData();	// saved, as after a day or a purchase
		Launch();
		player.Wait(2f);
		Assert.True(SA_Singleton<GoogleCloudMessageService>.instance.registerRequested);
		Assert.Empty(EngineHost.errors);
	}

	// a tip comes one time in eleven (Util.Rand(0, 10) > 9)
	[Fact]
	public void TipsShowTheGoldAndTheTiredTexts()
	{
		StartAtHome();
		// At one in eleven per try, 60 tries all miss with odds of about 0.3%.
		for (int i = 0; i < 60 && !UI.isTip; i++)
		{
			player.Tap("UpgradeButton");
			player.Tap("closeButton");	// nothing affordable: now and then the gold tip
		}
		Assert.True(UI.isTip);
		Assert.Equal("Tip: Need more coins?", Text("tipTitleText"));
		Assert.Contains(Text("tipTexts0"), new[] { "Build more floors.", "Smash treasure boxes!", "Use Fever mode!" });
		Assert.Equal(GameManager.PlayType.UI, Play);
		player.Tap("CloseTip");
		Assert.False(UI.isTip);
		Assert.Equal("TipClose", Clip("tipInfo"));
		Assert.Equal(GameManager.PlayType.Home, Play);

		Random.seed = 7;	// dice under which this day ends with the tip
		player.Tap("digSign");
		for (int i = 0; i < 60 && !UI.isTip; i++)
			player.Wait(0.5f);
		Assert.True(UI.isTip);
		Assert.Equal("Tip: Tired dwarves?", Text("tipTitleText"));	// the stamina ran out: the tired tip
		Assert.Contains(Text("tipTexts0"), new[] { "Upgrade stamina.", "Upgrade power.", "Use Fever mode often." });
		Assert.Equal(1, GameManager.day);
		player.Tap("CloseTip");	// the day ends after the tip
		player.Wait(4f);
		Assert.Equal(2, GameManager.day);
		Assert.Equal(GameManager.PlayType.Home, Play);
		Assert.Empty(EngineHost.errors);
	}

	// UIText/SpriteTextObject and Log.watch: nothing in the game's code or the scene reaches them
	[Fact]
	public void ScreenHelpersRouteTouchesAnchorTheCornerAndShowTheDay()
	{
		GameManager.day = 3;
		StartAtHome();
		UIDisplayDay day = UI.dayText;
		Assert.Equal("Day 3", day.textMesh.text);
		// The day text starts faint and reaches full alpha by 1.5 seconds.
		Assert.True(day.textMesh.color.a < 0.5f);	// fading in
		player.Wait(1.5f);
		Assert.Equal(1f, day.textMesh.color.a);
		Assert.Equal("UI", day.textMesh.renderer.sortingLayerName);	// its UISorter applied the layer, then rests
		Assert.Equal(10, day.textMesh.renderer.sortingOrder);
		Assert.False(day.textMesh.GetComponent<UISorter>().enabled);

		player.Tap("settingsButton");
		player.Swipe("Language", "Sound");	// pressed on one button, lifted on another: neither acts
		Assert.False(UI.isLanguageSetter);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 0));
		// -1 means the button holds no touch.
		Assert.Equal(-1, Find<UIButton>("Language").touchId);
		// a tap so quick that its touch is first seen lifted: a click, and the button is free again
		EngineHost.Touch(0, Player.ScreenPoint(EngineHost.Find("Language")), TouchPhase.Ended);
		EngineHost.Frame();
		Assert.True(UI.isLanguageSetter);
		Assert.Equal(-1, Find<UIButton>("Language").touchId);
		player.Key(KeyCode.Escape);

		// a sensor set to three layers, awoken with them as a scene's is: a button on the middle one is hit
		GameObject camera = GameScene.uiCamera.gameObject;
		// The camera is turned off before AddComponent so the new sensor wakes on SetActive(true)
		// with its mask and layers already set.
		camera.GetComponent<UI2DTouchSensor>().enabled = false;
		camera.SetActive(false);
		UI2DTouchSensor masked = camera.AddComponent<UI2DTouchSensor>();
		masked.isMask = true;
		masked.layerMaskArr = new[] { 8, 9, 10 };
		camera.SetActive(true);
		// Layer 9 is the middle of the three masked layers.
		EngineHost.Find("Credit").layer = 9;
		player.Tap("Credit");
		Assert.Equal("OpenCredit", Clip("creditObject"));

		Transform corner = EngineHost.Find("TopRight").transform;
		// The screen is 720 by 1280 until the width changes below.
		Vector3 topRight = GameScene.uiCamera.ScreenToWorldPoint(new Vector3(720, 1280, 0));
		Assert.Equal(new Vector2(topRight.x, topRight.y), new Vector2(corner.localPosition.x, corner.localPosition.y));
		Screen.width = 800;
		// The corner follows the new width on the next frame.
		EngineHost.Frame();
		topRight = GameScene.uiCamera.ScreenToWorldPoint(new Vector3(800, 1280, 0));
		Assert.Equal(new Vector2(topRight.x, topRight.y), new Vector2(corner.localPosition.x, corner.localPosition.y));
		Assert.Empty(EngineHost.errors);
	}
}

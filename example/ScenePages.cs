// The scene's UI pages and their buttons, named as the fields that reach them (or as the button's class),
// and the scene values that the code needs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class GameScene
{
	// the pages that their clips open and close: closed until an opening clip plays
	public static List<GameObject> clipPages;
	/// <summary>
	/// SceneValues splits this list on spaces and looks up each name with EngineHost.Find to fill
	/// clipPages, so every name must be the name of a built object. "ReviewUI" is the page Build
	/// renames. Names such as itemInfos0 come from wiring, which names each array element as the
	/// field name plus its index.
	/// </summary>
	const string ClipPages = "tipInfo quitPopup settings creditObject languageSetter shopSupportOn shopSupportOff purchaseWindow promotionPage "
		+ "savingCoin review ReviewUI nonReviewUI upgradeMenu houseMenu stageMenu changeInfo hurdleInfo upgradeInfo houseInfo bonusInfo rewardInfo "
		+ "itemInfos0 itemInfos1 itemInfos2 storyAlpha";
	// the page that holds each of the language setter's texts (a page's name, then its texts, by name or by field)
	static readonly string[] TextPages = { "settings settingsMenu", "upgradeMenu upgradeButtons", "stageMenu stageNames", "houseMenu coinBonusLabel",
		"itemScreen itemCongrats itemHelmetWin itemGenieWin itemBootsWin", "itemInfos0 itemInfoHelmet", "itemInfos1 itemInfoGenie",
		"itemInfos2 itemInfoBoots", "unlockedScreen enterStageText stage2Unlcoked stage3Unlcoked stage4Unlcoked",
		"shopSupportOn adsInfoSupportOn restoreText freeGameBtnText", "shopSupportOff adsInfoSupportOff", "digPointer digPointerText",
		"coinPointer coinSwipeTutorial", "feverText feverPressTutorial", "feverExpText feverModeTutorial feverOKText", "changeInfo typesTutorial",
		"hurdlePointer tapText", "hurdleInfo hurdleTutorial", "staminaText staminaTutorial staminaOKText", "upgradePointer upgradePointerText",
		"upgradeInfo upgradeTutorial", "quickText quickUpgradeTutorial quickOKText", "buildPointer buildPointerText", "houseInfo buildTutorial",
		"bonusInfo bonusCoinTutorial", "itemText itemTutorial itemOKText", "letsDigText endingTutorial1", "goodLuckText endingTutorial",
		"rewardInfo rewardTitleText rewardItemsText", "tipInfo tipTitleText tipTexts", "storyAlpha storyText", "review review",
		"ReviewUI reviewUI reviewYesText reviewNoText", "nonReviewUI nonReviewUI", "quitPopup quitTitleText quitText quitYesText quitNoText",
		"thanksAdsText watchingAdsText watchingRewardText", "thanksCalnotix thanksCalnotixText thanksCalnotixRewardText",
		"noCoinText noCoinTitleText noCoinThanksText", "savingCoin coinSaveText" };

	// on the screen: no page that holds it is closed
	public static bool OnScreen(Transform t)
	{
		// Walks from t up through every parent. The first ancestor that is a clip page and has
		// played no clip yet, or whose last clip name contains "Close" or "Hide", hides t. For
		// example, a label under settings counts as off screen until an opening clip plays on
		// settings.
		for (; t != null; t = t.parent)
		{
			// Obj gives every object it makes an Animation, so this holds for all objects built
			// here; lastPlayed stays null until a clip plays.
			string clip = t.animation.lastPlayed;
			if (clipPages.Contains(t.gameObject) && (clip == null || clip.Contains("Close") || clip.Contains("Hide")))
				return false;
		}
		// Reached the root without a closed page; objects outside every clip page count as shown.
		return true;
	}

	/// <summary>
	/// Registering the page in m_named lets Resolve hand it to any field with the same name, and
	/// lets later steps look it up. It gets a TextMesh when its name contains "text" in any case,
	/// so "feverText" is a text and "feverPointer" a sprite.
	/// </summary>
	static GameObject Page(string name, Transform parent, bool active = true)
	{
		GameObject go = Named(Visual(name, parent, name.ToLower().Contains("text")));
		// Pages passed false stay hidden until the game's code turns them on.
		go.SetActive(active);
		return go;
	}

	static TextMesh Label(string name, Transform parent)
	{
		// Labels are not added to m_named, so wiring never reuses them by name; the caller keeps
		// the returned TextMesh.
		return Visual(name, parent, true).GetComponent<TextMesh>();
	}

	/// <summary>
	/// Touchable moves the button to its own slot on the grid away from the dig, whatever its
	/// parent, so the touch sensor can hit each button alone.
	/// </summary>
	static T Button<T>(string name, Transform parent, bool active = true) where T : UIButton
	{
		GameObject go = Named(Visual(name, parent, false));
		Touchable(go, 0.5f);
		T button = go.AddComponent<T>();
		// Activation comes after the component is added, so inactive buttons still carry their
		// script and collider.
		go.SetActive(active);
		return button;
	}

	// a plain UIButton that sends its receiver a message when clicked
	static void Sender(string name, Transform parent, GameObject receiver, string method)
	{
		// A plain UIButton with no subclass, so Wire skips its receiver fields and only these two
		// settings route the click.
		UIButton button = Button<UIButton>(name, parent);
		button.eventReceiver = receiver;
		button.eventMethodName = method;
	}

	static void Pages(Transform ui)
	{
		// Named before Build's Manager<IngameUIManager> call, which finds it in m_named and adds
		// the manager to this same object, so Sender receivers and the manager share one
		// GameObject.
		GameObject manager = Named(Visual("IngameUIManager", ui, false));
		// Build must have registered the LanguageSetter before calling Pages, or this lookup
		// throws.
		LanguageSetter texts = (LanguageSetter)m_singletons[typeof(LanguageSetter)];
		Transform home = Page("Home", ui).transform;

		// main screen: random background and the start button
		Transform main = Page("mainScreenUI", ui).transform;
		Named(main.gameObject);
		MainScreenBg bg = Visual("MainScreenBg", main, false).AddComponent<MainScreenBg>();
		Visual("Sky", bg.transform, false);
		Visual("Environments", bg.transform, false);
		UIButtonForGameStart start = Button<UIButtonForGameStart>("StartButton", main, false);
		start.mainScreen = main;
		UISplash splash = Visual("Splash", ui, false).AddComponent<UISplash>();
		splash.audioSource = splash.gameObject.AddComponent<AudioSource>();
		// Visual with isText false already added this SpriteRenderer.
		splash.spriteRenderer = splash.GetComponent<SpriteRenderer>();

		// home screen buttons
		Button<UIButtonForStartDig>("digSign", home);
		GameObject fever = Page("UIFever", home, false);
		Button<UIButtonForFeverMode>("feverButton", fever.transform);
		Page("genieHand", fever.transform, false);
		// An alias, so a field named parentObject is wired to the fever page.
		m_named["parentObject"] = fever;
		Button<UIButtonForUpgrade>("UpgradeButton", home);
		Button<UIButtonForQuickUpgrade>("quickButton", home);
		Button<UIButtonForBuildHouse>("BuildHouse", home);
		Button<UIButtonForStageMenu>("stageButton", home);
		Button<UIButtonForSettings>("settingsButton", home);
		Button<UIButtonForOpenShop>("shopButton", home);
		Button<UIButtonForAchievement>("achievementButton", home);
		Button<UIButtonForPause>("pauseButton", home, false);
		Button<BonusCoinStore>("bonusCoinUI", home);
		Button<UIButtonForStageReset>("StageReset", home);
		for (int i = 0; i < 3; i++)
		{
			UIButtonForItemInfo item = Button<UIButtonForItemInfo>("Items" + i, home, false);
			// Items0 to Items2 carry ids 0 to 2, and the three aliases below let fields named
			// itemHelmet, itemGenie and itemBoots resolve to those same buttons.
			item.itemId = i;
		}
		m_named["itemHelmet"] = m_named["Items0"];
		m_named["itemGenie"] = m_named["Items1"];
		m_named["itemBoots"] = m_named["Items2"];

		// tutorial pages: each info page carries its close button
		Button<UIButtonForOKButton>("okButton", home, false);
		Button<UIButtonForOKButton>("staminaOKButton", home, false);
		Button<UIButtonForOKButton>("quickOKButton", home, false);
		Button<UIButtonForOKButton>("itemOKButton", home, false);
		// The info page is made inline and becomes the close button's parent, so closing acts on
		// the button's own page.
		Button<UIButtonForCloseInfo>("CloseChangeInfo", Page("changeInfo", home).transform);
		Button<UIButtonForCloseHurdleInfo>("CloseHurdleInfo", Page("hurdleInfo", home).transform);
		UIButtonForCloseUpgradeInfo closeUpgradeInfo = Button<UIButtonForCloseUpgradeInfo>("CloseUpgradeInfo", Page("upgradeInfo", home).transform);
		// The lookup works because Page registered upgradeInfo in the call just before.
		closeUpgradeInfo.upgradeInfo = m_named["upgradeInfo"].transform;
		Button<UIButtonForCloseHouseInfo>("CloseHouseInfo", Page("houseInfo", home).transform);
		Button<UIButtonForCloseBonusInfo>("CloseBonusInfo", Page("bonusInfo", home).transform);
		Button<UIButtonCloseRewardInfoButton>("CloseRewardInfo", Page("rewardInfo", home).transform);
		foreach (string hidden in new[] { "feverText", "feverExpText", "staminaText", "quickText", "itemText", "goodLuckText",
			"letsDigText", "coinPointer", "feverPointer", "hurdlePointer", "upgradePointer", "buildPointer", "digPointer",
			"upgradeClosePointer", "bonusPointer", "tutorialHelmet", "character", "tutorialMask", "welcomeText", "mask" })
			Page(hidden, home, false);
		// This must follow the loop above, which creates feverExpText.
		m_named["okButton"].transform.parent = m_named["feverExpText"].transform;	// the fever lesson's OK goes with its text

		// pages opened from home
		Transform tip = Page("tipInfo", ui).transform;
		Button<UIButtonCloseTipButton>("CloseTip", tip);
		Transform quit = Page("quitPopup", ui).transform;
		Button<UIButtonForQuit>("Quit", quit);
		Button<UIButtonForCloseQuit>("CloseQuit", quit);
		Transform settings = Page("settings", ui).transform;
		// one text where the game has one: the page's title and switch labels are the language setter's first five
		SettingsManager labels = (SettingsManager)m_singletons[typeof(SettingsManager)];
		// Each chained assignment fills a SettingsManager field and an array slot with one label.
		// Wiring later pads the array to the scene's length of ten: it keeps these five first and
		// adds settingsMenu5 to settingsMenu9.
		texts.settingsMenu = new[] { labels.settingsTitle = Label("settingsTitle", settings), labels.soundOnText = Label("soundOnText", settings),
			labels.soundOffText = Label("soundOffText", settings), labels.musicOnText = Label("musicOnText", settings), labels.musicOffText = Label("musicOffText", settings) };
		Button<UIButtonForCloseSettings>("CloseSettings", settings);
		Button<UIButtonForSound>("Sound", settings);
		Button<UIButtonForMusic>("Music", settings);
		Button<UIButtonForCredit>("Credit", settings);
		// The click sends OpenLanguageSetter to the IngameUIManager object made at the top.
		Sender("Language", settings, manager, "OpenLanguageSetter");
		Button<UIButtonForCloseCredit>("CloseCredit", Page("creditObject", ui).transform);
		Transform language = Page("languageSetter", ui).transform;
		for (int i = 0; i < 4; i++)
		{
			UIButtonForLanageChange change = Button<UIButtonForLanageChange>("Language" + i, language);
			change.id = i;
		}
		foreach (string shopName in new[] { "shopSupportOn", "shopSupportOff" })
		{
			Transform shop = Page(shopName, ui).transform;
			// The suffix keeps names unique in m_named, where a repeated name would overwrite the
			// first, giving for example CloseShop and CloseShopOff, Purchase2 and Purchase2Off.
			string suffix = shopName == "shopSupportOn" ? "" : "Off";
			Button<UIButtonForCloseShop>("CloseShop" + suffix, shop);
			for (int i = 0; i < 5; i++)
			{
				UIButtonForPurchase purchase = Button<UIButtonForPurchase>("Purchase" + i + suffix, shop);
				purchase.Index = i;
			}
			Button<UIButtonForBuyGold>("BuyGold" + suffix, shop);
			Button<UIButtonForFreeCoins>("FreeCoins" + suffix, shop);
			Button<UIBUttonForOpenPromotion>("OpenPromotion" + suffix, shop);
			Sender("PurchaseWindow" + suffix, shop, manager, "OpenPurchaseWindow");
		}
		// Only the supported shop page gets the double-coin and restore buttons.
		UIButtonForDoubleCoin doubleCoin = Button<UIButtonForDoubleCoin>("DoubleCoin", m_named["shopSupportOn"].transform);
		doubleCoin.mask = Visual("DoubleCoinMask", doubleCoin.transform, false);
		doubleCoin.mask.SetActive(false);
		Button<UIButtonForRestoreButton>("restoreButton", m_named["shopSupportOn"].transform);
		Button<UIButtonForClosePurchase>("ClosePurchase", Page("purchaseWindow", ui).transform);
		Transform promotion = Page("promotionPage", ui).transform;
		for (int i = 1; i <= 2; i++)
		{
			UIBUttonForPromotionPage page = Button<UIBUttonForPromotionPage>("Promotion" + i, promotion);
			page.Id = i;
		}
		Button<UIBUttonForClosePromotion>("ClosePromotion", promotion);
		Page("thanksCalnotix", promotion, false);
		Transform saving = Page("savingCoin", ui).transform;
		UIDisplaySavingCoin display = saving.gameObject.AddComponent<UIDisplaySavingCoin>();
		// Registered as the one UIDisplaySavingCoin, so wired fields of that type get this page's
		// component.
		Singleton(display);
		Button<UIButtonForCoinCollection>("CoinCollection", saving);
		Button<UIButtonForSaveCoinUpgrade>("SaveCoinUpgrade", saving);
		Button<UIButtonForCloseSaveCoin>("CloseSaveCoin", saving);

		// review: stars choose the reward, then the review page or the other one
		Transform review = Page("review", ui).transform;
		List<UIButtonForStarButton> stars = new List<UIButtonForStarButton>();
		for (int i = 0; i < 5; i++)
		{
			UIButtonForStarButton star = Button<UIButtonForStarButton>("Star" + i, review);
			star.Id = i;
			stars.Add(star);
		}
		((ReviewManager)m_singletons[typeof(ReviewManager)]).starUIButton = stars.ToArray();
		// Build later moves this page under Center and renames it "ReviewUI", the name ClipPages
		// and TextPages use; its m_named key stays "reviewUI".
		GameObject reviewUI = Page("reviewUI", ui);
		Transform rewards = Visual("Rewards", reviewUI.transform, false).transform;
		Visual("Coin", rewards, false);
		Visual("CoinText", rewards, true);
		reviewUI.AddComponent<ReviewUI>();
		GameObject nonReviewUI = Page("nonReviewUI", ui);
		UIButtonForOpenReviewUI open = Button<UIButtonForOpenReviewUI>("OpenReviewUI", review);
		for (int i = 0; i < 3; i++)
		{
			// Ids 0 and 1 sit on the review page with reviewOn true; id 2 sits on the other page
			// with reviewOn false.
			UIButtonForCloseReviewUI close = Button<UIButtonForCloseReviewUI>("CloseReviewUI" + i, (i < 2 ? reviewUI : nonReviewUI).transform);
			close.Id = i;
			close.reviewOn = i < 2;
			close.reviewUI = reviewUI;
			close.nonReviewUI = nonReviewUI;
		}
		open.reviewUI = reviewUI;
		open.nonReviewUI = nonReviewUI;

		// upgrade menu, house menu, stage menu, unlocked screen
		UIUpgradeMenu upgrade = Page("upgradeMenu", ui).AddComponent<UIUpgradeMenu>();
		Singleton(upgrade);
		upgrade.contentUI = new UIUpgradeContent[3];
		for (int i = 0; i < 3; i++)
		{
			upgrade.contentUI[i] = Visual("upgradeContents" + i, upgrade.transform, false).AddComponent<UIUpgradeContent>();
			// a text of its own: the wiring would hand every content the tutorial's "staminaText" page
			upgrade.contentUI[i].staminaText = Visual("staminaLevelText", upgrade.contentUI[i].transform, true).GetComponent<TextMesh>();
		}
		upgrade.speedUI = Visual("upgradeSpeed", upgrade.transform, false).AddComponent<UIUpgradeSpeed>();
		Singleton(upgrade.speedUI);
		for (int i = 0; i < 6; i++)
		{
			UIButtonForUpgradeOption option = Button<UIButtonForUpgradeOption>("upgradeOptions" + i, upgrade.transform);
			// Two options per dwarf: i = 5 gives characterType 2, propertyType 1. Their pointer
			// pages are named upgradePointers0 to upgradePointers5, so wiring an upgradePointers
			// array of length six finds these same objects by name.
			option.characterType = i / 2;
			option.propertyType = i % 2;
			option.number = i;
			option.pointer = Page("upgradePointers" + i, upgrade.transform, false).transform;
		}
		Button<UIButtonForUpgradeChangeSpeed>("ChangeSpeed", upgrade.transform);
		Button<UIButtonForUpgradeMoveSpeed>("MoveSpeed", upgrade.transform);
		Button<UIButtonForCloseUpgrade>("closeButton", upgrade.transform, false);
		// An alias so a field named upgradeMenuCloseButton gets the close button.
		m_named["upgradeMenuCloseButton"] = m_named["closeButton"];

		UIHouseMenu house = Page("houseMenu", ui).AddComponent<UIHouseMenu>();
		// The language setter's buildMessage and the menu's floorText are one and the same label.
		texts.buildMessage = house.floorText = Label("floorText", house.transform);
		Singleton(house);
		Button<UIButtonForBuildFloor>("buildButton", house.transform);
		Button<UIButtonForCloseHouseMenu>("CloseHouseMenu", house.transform);

		UIStageMenu stage = Page("stageMenu", ui).AddComponent<UIStageMenu>();
		Singleton(stage);
		for (int i = 1; i <= 4; i++)
		{
			UIButtonForChangeStage change = Button<UIButtonForChangeStage>("Stage" + i, stage.transform);
			// Stage buttons count from 1, matching the four stages.
			change.stage = i;
		}
		Button<UIButtonForCloseStage>("CloseStage", stage.transform);
		UIUnlockedScreen unlocked = Page("unlockedScreen", ui, false).AddComponent<UIUnlockedScreen>();
		Singleton(unlocked);
		Button<UIButtonForEnterStage>("EnterStage", unlocked.transform);

		// one anchored corner, as the UI's corners are
		UIAnchor anchor = Page("TopRight", ui).AddComponent<UIAnchor>();
		anchor.uiCamera = uiCamera;
		anchor.position = UIAnchor.Position.TopRight;
		// celebrateHouses0 to celebrateHouses3 match the scene length of four for celebrateHouses,
		// so wiring picks these objects by name.
		foreach (string hidden in new[] { "blackScreen", "blackScreen2", "blackScreen3", "noCoinText", "thanksAdsText", "rewardCoin", "pauseScreen",
			"celebrateHouses0", "celebrateHouses1", "celebrateHouses2", "celebrateHouses3", "quickButtonMask" })
			Page(hidden, ui, false);
	}

	// references and values the scene sets itself, before the rest is wired
	static void SceneReferences(IngameUIManager manager, GameManager game)
	{
		// The game starts in the UI play type, which Player.Show reports.
		game.currentPlayType = GameManager.PlayType.UI;
		game.gameCamera = gameCamera;
		game.uiCamera = uiCamera;
		// The table is a resource embedded in the game's assembly; if it is missing the stream is
		// null and StreamReader throws.
		using (StreamReader table = new StreamReader(typeof(GameManager).Assembly.GetManifestResourceStream("I18N.tsv")))
			game.I18NTSV = new TextAsset(table.ReadToEnd());
		// Pages must have run, since the contents come from the upgrade menu it registered.
		manager.upgradeContents = ((UIUpgradeMenu)m_singletons[typeof(UIUpgradeMenu)]).contentUI;
	}

	// values the scene gives the wired objects
	static void SceneValues(IngameUIManager manager)
	{
		for (int i = 0; i < GameManager.maxStages; i++)
			manager.stageBonus[i].bonusStage = i + 1;
		foreach (GameObject go in EngineHost.sceneObjects)
		{
			if (go.GetComponent<SleepEffectObject>() != null)
				go.GetComponent<SleepEffectObject>().baseScale = Vector3.one;
			if (go.GetComponent<UIDisplayDay>() != null)
				go.GetComponent<UIDisplayDay>().baseColor = Color.white;
		}
		foreach (CharacterObject character in ((CharacterManager)m_singletons[typeof(CharacterManager)]).characters)
		{
			// Wiring made the speech text and bubble as separate children of the dwarf; parenting
			// the text to the bubble lets hiding the bubble hide the text.
			character.speechText.transform.parent = character.speechBubble.transform;
			character.speechBubble.SetActive(false);
		}
		UISorter sorter = manager.dayText.textMesh.gameObject.AddComponent<UISorter>();	// the day label sorts above the dig
		sorter.cachedRenderer = manager.dayText.textMesh.renderer;
		sorter.sortingLayer = "UI";
		sorter.orderInLayer = 10;
		// Six fresh entries, one per quick upgrade.
		manager.quickInfos = new IngameUIManager.QuickInfo[6];
		for (int i = 0; i < 6; i++)
			manager.quickInfos[i] = new IngameUIManager.QuickInfo();
		// the item and unlocked screens show the texts that the language setter fills
		LanguageSetter texts = (LanguageSetter)m_singletons[typeof(LanguageSetter)];
		UIItemScreen item = manager.itemScreen;
		item.gameObject.SetActive(false);	// shown when a stage is finished
		// Each win array holds four texts in order: name, target, effect, second effect.
		TextMesh[][] wins = { texts.itemHelmetWin, texts.itemGenieWin, texts.itemBootsWin };
		item.itemNameHelmet = wins[0][0]; item.itemTargetHelmet = wins[0][1]; item.itemEffectHelmet = wins[0][2]; item.itemEffcet2Helmet = wins[0][3];
		item.itemNameGenie = wins[1][0]; item.itemTargetGenie = wins[1][1]; item.itemEffectGenie = wins[1][2]; item.itemEffcet2Genie = wins[1][3];
		item.itemNameBoots = wins[2][0]; item.itemTargetBoots = wins[2][1]; item.itemEffectBoots = wins[2][2]; item.itemEffcet2Boots = wins[2][3];
		UIUnlockedScreen unlocked = manager.unlockedScreen;
		// Index 0 is the unlock text and index 1 the theme text; stage 4's third text is not used
		// here.
		unlocked.unlockedText2 = texts.stage2Unlcoked[0]; unlocked.unlockedThemeText2 = texts.stage2Unlcoked[1];
		unlocked.unlockedText3 = texts.stage3Unlcoked[0]; unlocked.unlockedThemeText3 = texts.stage3Unlcoked[1];
		unlocked.unlockedText4 = texts.stage4Unlcoked[0]; unlocked.unlockedThemeText4 = texts.stage4Unlcoked[1];
		// the pages, and the language setter's texts on the pages that hold them
		clipPages = ClipPages.Split(' ').Select(EngineHost.Find).ToList();
		// A direct child of the language setter moves under the group's first object when its
		// name, or its name with trailing digits trimmed, is in the group. For example, tipTexts2
		// trims to tipTexts and moves under tipInfo, and review0 matches the group "review
		// review".
		foreach (string[] group in TextPages.Select(g => g.Split(' ')))
			foreach (Transform text in texts.transform)
				if (group.Contains(text.name) || group.Contains(text.name.TrimEnd("0123456789".ToCharArray())))
					text.parent = EngineHost.Find(group[0]).transform;
	}
}

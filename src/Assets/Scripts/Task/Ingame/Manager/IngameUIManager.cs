/*
 * Runs the in-game interface as a scene-wide singleton. It opens and closes popups by playing
 * their animations, toggling a dimming overlay and switching GameManager.currentPlayType. The
 * per-panel flags and the play type are read back by Update's Escape handling and by the reward
 * coroutines to decide what to close. It also drives the quick-upgrade button, which offers the
 * cheapest of six character upgrades and applies it through UpgradeProperty. It chains the timed
 * coroutines for changing stage, finishing a house, celebrating, unlocking the next stage, the
 * ending and entering a new stage. Reward sequences add coins and set isReward so that closing
 * handlers leave the play type for the sequence to restore.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class IngameUIManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake and exposed through Instance; Instance returns null to any caller that
	/// runs before this component's Awake.
	/// </summary>
	static IngameUIManager		m_instance;

	/* NEW */
	public Transform 			stageButton;
	/// <summary>
	/// ObjectBase wrappers whose cachedTextMesh and animation are used directly; SetCoin writes
	/// coinText and SetCrystal writes crystalText.
	/// </summary>
	public ObjectBase 			coinText, bonusCoinText;
	public Animation 			gameEndMask;
	public UIDisplayDay 		dayText;
	public SleepEffectObject	sleepEffect;
	
	/// <summary>
	/// IsFinished pushes coinUI and stageBonusUI to z 10 when a house is completed, and EnterStage
	/// puts them back at z 0.
	/// </summary>
	public Transform 			coinUI, gemUI, stageUI, bonusCoinUI, stageBonusUI;
	public Transform 			background, sun, anvil, digSign, stagePanel, day, tutorial;
	/// <summary>
	/// Read in parallel with GameManager.unlockedStages by SetStageMenuDisableBlock, so block i
	/// hides when entry i is unlocked.
	/// </summary>
	public Transform[] 			stageDisableBlocks;
	/// <summary>
	/// checkUpgradeCoin reads the first three entries, one per character, each holding a power and
	/// a stamina price plus their disable block and alert objects.
	/// </summary>
	public UIUpgradeContent[] 	upgradeContents;
	public UIUpgradeSpeed 		upgradeSpeed;

	public Transform[] 			characterStaminas;
	public Transform 			quickSummary;
	public TextMesh[] 			quickUpgradeTexts;

	/// <summary>
	/// avilAlter is the badge that checkAvilAlter shows whenever any upgrade flag is true.
	/// </summary>
	public Transform 			itemObject, itemHelmet, itemGenie, itemBoots, avilAlter;

	/// <summary>
	/// Celebrate activates celebrateHouses[stage - 1] for stages 1 to 3, and StageUnlocked turns
	/// off four entries. quickStats is indexed by the quick option index 0 to 5.
	/// </summary>
	public Transform[] 			celebrateHouses, quickStats;

	public GameObject 			achievementButton, settingsButton, shopButton, settings, shopSupportOn, shopSupportOff, purchaseWindow;
	public GameObject			StartButton, rewardCoin, stageTopUI, pauseButton, noAdsText, tipInfo, languageSetter, storyInfo;
	public GameObject 			review, restoreButton, quitPopup, promotionPage, savingCoin;
	/// <summary>
	/// CloseItemInfo indexes Items with itemInfoNum, not with its own argument, to restore the
	/// item's sorting order and float animation.
	/// </summary>
	public GameObject[] 		Items;
	public Tutorial 			m_TutorialInstance;
	public CharacterManager 	m_CharacterInstance;
	public GameManager 			m_GameManager;
	/// <summary>
	/// Update's Escape handler and the Reward and NoReward coroutines check these flags in a fixed
	/// order (settings, stage, house, shop, upgrade, tip, item info, quit, promotion, saving page)
	/// and close only the first one found true.
	/// </summary>
	public bool 				isStartNext, isSetting, isStageMenu, isBuildHouse;
	public bool 				isShop, isUpgrade, isTip, isCredit;
	public bool 				isLanguageSetter, isDeathTip, isSplashOn;
	/// <summary>
	/// isReward is true while a reward sequence runs. The close methods check it so they neither
	/// restore Home nor schedule MakeHome, and the sequence sets Home itself when it ends.
	/// </summary>
	public bool 				isQuit, isPromotion, isReward, isSavingPage;
	public GameObject 			noCoinText, thanksAdsText, blackScreen, blackScreen2, blackScreen3;
	public TextMesh 			thanksRewardCoinText;

	/// <summary>
	/// Index of the open item panel; the Escape path and the reward coroutines reset it to 0 after
	/// CloseItemInfo has used it.
	/// </summary>
	public int					itemInfoNum;


	/// <summary>
	/// Pairs an upgrade option index with its price so SetQuickButton can sort by price and still
	/// recover which option each price belongs to.
	/// </summary>
	[System.Serializable]	public class QuickInfo {
		public int id, price;
	}

	/// <summary>
	/// The sort in SetQuickButton indexes entries 0 to 5, so this array needs at least six
	/// elements.
	/// </summary>
	public QuickInfo[] quickInfos;

	public static IngameUIManager Instance{
		get{
			return m_instance;
		}
	}

	public ObjectBase 			crystalText;
	public UIUpgradeMenu 		upgradeMenu;

	/* UPGRADE */
	public bool[]				powerOn, staminaOn;
	/// <summary>
	/// Set by checkUpgradeCrystal when the crystal balance covers the change-speed and move-speed
	/// prices; checkAvilAlter and CloseUpgrade read them with powerOn and staminaOn.
	/// </summary>
	public bool					changeOn, moveOn;
	/// <summary>
	/// Six options whose positions match the switches in QuickUpgrade and SetQuickButton: 0 and 1
	/// are character 0 power and stamina, 2 and 3 are character 1, and 4 and 5 are character 2.
	/// </summary>
	public UIButtonForUpgradeOption[] upgradeOptions;

	public GameObject 			quickButton;
	public SpriteRenderer 		quickCharRenderer;
	public Sprite[] 			quickCharSprites;
	public SpriteRenderer 		quickTypeRenderer;
	public Sprite[] 			quickTypeSprites;
	public TextMesh 			quickTypeText, quickValueText, quickPriceText;
	public Transform 			quickButtonMask;

	public int 					lastPoint = 0;
	/// <summary>
	/// Cleared by WaitForSummary once the summary panel has hidden.
	/// </summary>
	public bool					isQuickButtonLock;

	public UIButtonForUpgradeOption currentOption;
	/// <summary>
	/// Index 0 to 5 of the option the quick button currently offers; currentOption is assigned from
	/// upgradeOptions[current] in both switch blocks.
	/// </summary>
	public int 					current;
	public int 					upgradedValue;
	/// <summary>
	/// While true, QuickUpgrade skips the purchase and only saves. SetNextQuick sets it for 0.2
	/// seconds, DisableQuickButton sets it, and EnableQuickButton clears it only when the option is
	/// affordable.
	/// </summary>
	public bool 				isQuickDisabled = false;

	
	/* MAIN MENU */
	public UIStageBonus[]		stageBonus;
	public UIStageMenu 			stageMenu;
	public UIButtonForFeverMode	feverButton;
	public ObjectBase			stageText, lineText, linePanel, linePanelText;
	public Transform 			mainScreenUI;
	public UIEndScreen 			endScreenUI;
	public Animation 			sunRise;
	public UIHouseMenu 			houseMenu;
	public UIUnlockedScreen 	unlockedScreen;
	
	/// <summary>
	/// Set by StartBuildFloor when the target floor is the last one. It stops a plain house-menu
	/// close from scheduling MakeHome, and EnterStage clears it.
	/// </summary>
	bool isFinished;

	public UIItemScreen			itemScreen;
	public Transform 			princess;
	public bool					isItemInfoOpen;
	public Transform[]			itemInfos;

	/// <summary>
	/// powerOn and staminaOn must be allocated before checkUpgradeCoin writes them and
	/// checkAvilAlter reads them. The upgrade menu is built and the push data is read once at
	/// startup.
	/// </summary>
	void Awake(){
		m_instance = this;
		isSplashOn = true;
		powerOn = new bool[3];
		staminaOn = new bool[3];
		upgradeMenu.SetUI();
		checkUpgradeCoin();
		checkUpgradeCrystal();
		checkAvilAlter();

		RefreshPush();
	}

	/// <summary>
	/// Builds a case-insensitive pattern "type":" and captures everything up to the next double
	/// quote. For type "reward" and bundle {"reward":"100"} it returns "100". A missing field or an
	/// empty value "" returns null, because the capture needs at least one character. type is
	/// placed into the pattern unescaped, so regex metacharacters in it act as pattern syntax.
	/// </summary>
	public string getField(string type, string bundle) {
		var rgx = new Regex("\""+type+"\":\"([^\"]+)",RegexOptions.IgnoreCase);
		var match = rgx.Match(bundle);
		if(match.Success) 
			return match.Groups[1].Value; 
		return null;
	}

	/// <summary>
	/// Runs on both pause and resume, because pauseStatus is ignored.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		RefreshPush ();
	}

	void RefreshPush() {
		// Uses Unity's Android bridge to create a Java object, calls its static GetPrevPush for a
		// string, and extracts the url and reward fields from that string with getField.
		AndroidJavaObject obj = new AndroidJavaObject("com.calnotix.thedigger.AN_PushFixer");
		string dataString = obj.CallStatic<string>("GetPrevPush");
		string url = getField("url", dataString);
		string reward = getField ("reward", dataString);

		// A reward that int.Parse rejects, because it is not numeric or overflows an int, is
		// caught and ignored, so GameManager.pushReward keeps its previous value.
		if (reward != null) {
			try {
				int rewardNum = int.Parse(reward);
				GameManager.pushReward = rewardNum;
			} catch {
			}
		}

		// Any url found is handed to Application.OpenURL on every refresh in which it is present.
		if( url != null ) {
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Escape handling is skipped during the tutorial. In UI mode Escape closes one panel per
	/// press, and in Home mode it opens the quit popup. Other play types ignore it.
	/// </summary>
	void Update(){
		if(!m_TutorialInstance.isPlay){
			if(m_GameManager.currentPlayType == GameManager.PlayType.UI){
				// Both branches test GetKeyDown, so the else-if branch runs only when the language
				// setter or credits are open. Escape then closes just that layer and leaves the
				// panel beneath it open.
				if(!isLanguageSetter && !isCredit && Input.GetKeyDown(KeyCode.Escape)){
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick,true);
					if(isSetting){
						CloseSettings();
						isSetting = false;
					}else if(isStageMenu){
						CloseStage();
						isStageMenu = false;
					}else if(isBuildHouse){
						CloseHouseMenu();
						isBuildHouse = false;
					}else if(isShop){
						CloseShop();
						isShop = false;

						// push reward check
						IGAWorksManager.GetClientPendingRewardItems();
					}else if(isUpgrade){
						CloseUpgrade();
						isUpgrade = false;
					}else if(isTip){
						CloseGoldHelpInfo();
						isTip = false;
					}else if(isItemInfoOpen){
						// CloseItemInfo reads itemInfoNum, so it is reset only after the call.
						CloseItemInfo(itemInfoNum);
						itemInfoNum = 0;
						isItemInfoOpen = false;
					}else if(isQuit){
						// These three close methods clear their own flags, so these branches do
						// not assign them.
						CloseQuit();
					}else if(isPromotion){
						ClosePromotion();
					}else if(isSavingPage){
						CloseSavingCoinPage();
					}
				}
				else if(Input.GetKeyDown(KeyCode.Escape)){
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick,true);
					if(isLanguageSetter){
						CloseLanguageSetter();
					}else if(isCredit){
						SettingsManager.Instance.CloseCredit();
					}
				}
			}else if(m_GameManager.currentPlayType == GameManager.PlayType.Home){
				if(Input.GetKeyDown(KeyCode.Escape)){
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
					OpenQuit();
				}
			}
		}
	}

	/// <summary>
	/// Replays the EatCoin animation on every call, even when the value is unchanged.
	/// </summary>
	public void SetCoin(int coin){
		coinText.cachedTextMesh.text = coin.ToString();
		coinText.animation.Play("EatCoin");
	}

	public void SetCrystal(int crystal){
		crystalText.cachedTextMesh.text = crystal.ToString();
	}

	public void OpenPromotion(){
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		isPromotion = true;
		promotionPage.animation.Play("OpenHurdleInfo");
	}

	/// <summary>
	/// If a reward sequence is running, the play type is left as it is, because the reward
	/// coroutine sets Home when it finishes.
	/// </summary>
	public void ClosePromotion(){
		blackScreen.SetActive(false);
		promotionPage.animation.Play("CloseHurdleInfo");
		isPromotion = false;
		if (!isReward) {
			m_GameManager.currentPlayType = GameManager.PlayType.Home;
		}
	}

	/// <summary>
	/// Affordability flags and the alert badge are refreshed before the menu appears. Stop before
	/// Play restarts the opening animation even if a close animation is still playing.
	/// </summary>
	public void OpenUpgrade(){
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		upgradeMenu.SetUI();
		checkUpgradeCoin();
		checkUpgradeCrystal();
		checkAvilAlter();
		upgradeMenu.animation.Stop();
		upgradeMenu.animation.Play("OpenUpgradeMenu");
		blackScreen.SetActive(true);
	}

	/// <summary>
	/// Shows the badge if any of the six coin flags or two crystal flags is set. It only reads
	/// those flags, so it must follow checkUpgradeCoin and checkUpgradeCrystal to reflect current
	/// balances.
	/// </summary>
	public void checkAvilAlter(){
		if (powerOn[0] || powerOn[1] || powerOn[2] ||
			staminaOn[0] || staminaOn[1] || staminaOn[2] ||
			moveOn || changeOn){
			avilAlter.gameObject.SetActive(true);
		}else{
			avilAlter.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Passes the static GameManager.savingCoin to the UIDisplaySavingCoin singleton before
	/// switching to UI mode.
	/// </summary>
	public void OpenSavingCoinPage () {
		blackScreen.SetActive(true);
		savingCoin.animation.Play("SummaryAppear");
		isSavingPage = true;

		UIDisplaySavingCoin.Instance.SetCoin (GameManager.savingCoin);

		m_GameManager.currentPlayType = GameManager.PlayType.UI;
	}
	
	/// <summary>
	/// Restores Home unconditionally, without the isReward check the other closers make.
	/// </summary>
	public void CloseSavingCoinPage () {
		blackScreen.SetActive(false);
		savingCoin.animation.Play("SummaryHide");
		isSavingPage = false;
		
		m_GameManager.currentPlayType = GameManager.PlayType.Home;
	}

	public void OpenQuit(){
		blackScreen.SetActive(true);
		quitPopup.animation.Play("OpenQuit");
		isQuit = true;
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
	}

	public void CloseQuit(){
		blackScreen.SetActive(false);
		quitPopup.animation.Play("CloseQuit");
		isQuit = false;
		if (!isReward) {
			m_GameManager.currentPlayType = GameManager.PlayType.Home;
		}
	}

	/// <summary>
	/// When G.AdRuleReviewReward is 1, the review popup animates in. Otherwise a child is located
	/// by the path "Center/ReviewUI" at runtime, and if that path is missing FindChild returns null
	/// and the next call throws. The second branch also copies ReviewManager's starCount into
	/// starNumber.
	/// </summary>
	public void OpenReview(){
		blackScreen.SetActive(true);
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		if(G.AdRuleReviewReward == 1){
			review.animation.Play("ReviewOpen");
		}else{
			transform.FindChild("Center/ReviewUI").animation.Play("ReviewUIOpen");
			ReviewManager.Instance.starNumber = ReviewManager.Instance.starCount;
		}
	}

	/// <summary>
	/// Only plays the closing animation; the overlay and play type are left untouched here.
	/// </summary>
	public void CloseReview(){
		review.animation.Play("ReviewClose");

	}

	/// <summary>
	/// Text is filled before the open animation plays. Passing false marks the tip as a death tip,
	/// which changes what CloseGoldHelpInfo does.
	/// </summary>
	public void OpenGoldHelpInfo(bool gold){
		isTip = true;
		TipTextSetter(gold);
		tipInfo.animation.Play("TipOpen");
		blackScreen.SetActive(true);
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
	}

	/// <summary>
	/// After a death tip, control goes to CharacterManager.StartStopCoroutine instead of restoring
	/// Home.
	/// </summary>
	public void CloseGoldHelpInfo(){
		isTip = false;
		tipInfo.animation.Play("TipClose");
		blackScreen.SetActive(false);
		if(isDeathTip){
			CharacterManager.Instance.StartStopCoroutine();
		}else{
			if (!isReward) {
				m_GameManager.currentPlayType = GameManager.PlayType.Home;
			}
		}
	}

	/// <summary>
	/// Chooses one of three random tip sets; each slot i gets text id base + i. With three slots,
	/// the gold sets use 553 to 555, 556 to 558 and 559 to 561, and the death sets use 565, 568 and
	/// 571 as bases. Bases are 3 apart, so more than three slots would read into the next set. If
	/// Util.Rand returns a value outside 0 to 2, no case matches and only the title changes.
	/// </summary>
	public void TipTextSetter(bool gold){

		int rand = Util.Rand(0,2);
		if(gold){
			LanguageSetter.SetFont(LanguageSetter.Instance.tipTitleText).text = I18NTexts.Get(552);
			switch (rand) {
			case 0:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(553 + i);
				}
				break;
			case 1:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(556 + i);
				}
				break;
			case 2:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(559 + i);
				}
				break;
			}
		}else{
			isDeathTip = true;
			LanguageSetter.SetFont(LanguageSetter.Instance.tipTitleText).text = I18NTexts.Get(564);
			switch (rand) {
			case 0:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(565 + i);
				}
				break;
			case 1:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(568 + i);
				}
				break;
			case 2:
				for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
					LanguageSetter.SetFont(LanguageSetter.Instance.tipTexts[i]).text = I18NTexts.Get(571 + i);
				}
				break;
			}
		}

		// Font overrides depend on the "Language" preference, which defaults to English. English
		// gets FontHelper.Get(true), size 30 and the rondaSeven material, and Korean gets
		// Get(false), size 40 and the nanumGodic material. Other languages keep what SetFont
		// applied.
		if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.English){
			for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
				LanguageSetter.Instance.tipTexts[i].font = FontHelper.Get(true);
				LanguageSetter.Instance.tipTexts[i].fontSize = 30;
				LanguageSetter.Instance.tipTexts[i].renderer.material = LanguageSetter.Instance.rondaSeven.material;
			}
		}else if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.Korean){
			for(int i = 0; i < LanguageSetter.Instance.tipTexts.Length; i++){
				LanguageSetter.Instance.tipTexts[i].font = FontHelper.Get(false);
				LanguageSetter.Instance.tipTexts[i].fontSize = 40;
				LanguageSetter.Instance.tipTexts[i].renderer.material = LanguageSetter.Instance.nanumGodic.material;
			}
		}
	}

	/// <summary>
	/// For each of the three characters, power and stamina are affordable when coin is at least the
	/// price; the disable block is hidden, the alert is shown and the flag is set. For example,
	/// coin 120 with powerPrice 100 and staminaPrice 150 opens power and blocks stamina. During the
	/// tutorial both indicators are hidden and the flags keep their old values.
	/// </summary>
	public void checkUpgradeCoin(){
		if(!Tutorial.Instance.isPlay){
			for (int i = 0; i < 3; i++) {
				if(GameManager.coin >= upgradeContents[i].powerPrice){
					upgradeContents[i].powerDisableBlock.gameObject.SetActive(false);
					upgradeContents[i].powerUpgradeAlter.gameObject.SetActive(true);
					powerOn[i] = true;
				}else{
					upgradeContents[i].powerDisableBlock.gameObject.SetActive(true);
					upgradeContents[i].powerUpgradeAlter.gameObject.SetActive(false);
					powerOn[i] = false;
				}

				if(GameManager.coin >= upgradeContents[i].staminaPrice){
					upgradeContents[i].staminaDisableBlock.gameObject.SetActive(false);
					upgradeContents[i].staminaUpgradeAlter.gameObject.SetActive(true);
					staminaOn[i] = true;
				}else{
					upgradeContents[i].staminaDisableBlock.gameObject.SetActive(true);
					upgradeContents[i].staminaUpgradeAlter.gameObject.SetActive(false);
					staminaOn[i] = false;
				}
			}
		}else{
			for (int i = 0; i < 3; i++) {
				upgradeContents[i].powerDisableBlock.gameObject.SetActive(false);
				upgradeContents[i].powerUpgradeAlter.gameObject.SetActive(false);
				upgradeContents[i].staminaDisableBlock.gameObject.SetActive(false);
				upgradeContents[i].staminaUpgradeAlter.gameObject.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Same test as checkUpgradeCoin but against the crystal balance, for change speed and move
	/// speed. It runs even during the tutorial.
	/// </summary>
	public void checkUpgradeCrystal(){
		if(GameManager.crystal >= upgradeSpeed.changePrice){
			upgradeSpeed.changeSpeedDisable.gameObject.SetActive(false);
			upgradeSpeed.changeAlter.gameObject.SetActive(true);
			changeOn = true;
		}else{
			upgradeSpeed.changeSpeedDisable.gameObject.SetActive(true);
			upgradeSpeed.changeAlter.gameObject.SetActive(false);
			changeOn = false;
		}
		if(GameManager.crystal >= upgradeSpeed.movePrice){
			upgradeSpeed.moveSpeedDisable.gameObject.SetActive(false);
			upgradeSpeed.moveAlter.gameObject.SetActive(true);
			moveOn = true;
		}else{
			upgradeSpeed.moveSpeedDisable.gameObject.SetActive(true);
			upgradeSpeed.moveAlter.gameObject.SetActive(false);
			moveOn = false;
		}
	}

	public void PlayStory(){
		storyInfo.animation.Play("StoryText");
	}

	/// <summary>
	/// Saves on every close. If any upgrade is still affordable it returns at once. Otherwise,
	/// outside the tutorial, a Util.Rand(0,10) roll above 9 opens the gold tip, which switches the
	/// play type back to UI.
	/// </summary>
	public void CloseUpgrade(){
		m_GameManager.currentPlayType = GameManager.PlayType.Home;
		upgradeMenu.animation.Stop();
		upgradeMenu.animation.Play("CloseUpgradeMenu");
		blackScreen.SetActive(false);
		m_GameManager.SaveData();
		if (powerOn[0] || powerOn[1] || powerOn[2] ||
		   staminaOn[0] || staminaOn[1] || staminaOn[2] ||
		   moveOn || changeOn){
			return;
		}
		if(!Tutorial.Instance.isPlay && Util.Rand(0,10) > 9){
			OpenGoldHelpInfo(true);
		}
	}

	/// <summary>
	/// Uses its own overlay, blackScreen2, so closing it leaves the underlying panel's blackScreen
	/// and the play type unchanged.
	/// </summary>
	public void OpenLanguageSetter(){
		isLanguageSetter = true;
		blackScreen2.SetActive(true);
		languageSetter.animation.Play("OpenLanguageSetter");
	}

	public void CloseLanguageSetter(){
		isLanguageSetter = false;
		blackScreen2.SetActive(false);
		languageSetter.animation.Play("CloseLanguageSetter");
	}

	/// <summary>
	/// Resets power and stamina of the first three characters to 1; speed is not touched.
	/// </summary>
	public void ResetProperty(){
		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].info.power = 1;
			m_CharacterInstance.characters[i].info.stamina = 1;
		}
		upgradeMenu.SetUI();
	}

	/// <summary>
	/// Finds the character whose info.type matches charType and falls back to index 0 if none
	/// matches. propType 0, 1 and 2 raise power, stamina and speed by 1, and any other value only
	/// refreshes the UI.
	/// </summary>
	public void UpgradeProperty(int charType, int propType){
		int index = 0;
		for (int i = 0; i < m_CharacterInstance.characters.Length; i++) {
			if((int)m_CharacterInstance.characters[i].info.type == charType){
				index = i;
				break;
			}
		}
		switch (propType) {
		case 0:
			m_CharacterInstance.characters[index].info.power += 1;
			break;
		case 1:
			m_CharacterInstance.characters[index].info.stamina += 1;
			break;
		case 2:
			m_CharacterInstance.characters[index].info.speed += 1;
			break;
		}
		upgradeMenu.SetUI();


		/* Achievement */
		float[] power = new float[3];
		float[] stamina = new float[3];

		// Each call increments Power10 while all three powers are at least 10, and Stamina10
		// likewise for stamina, whichever property was upgraded. For example, powers of 10, 10 and
		// 12 increment Power10 even on a stamina upgrade.
		for (int i = 0; i < 3; i++) {
			power[i] = m_CharacterInstance.characters[i].info.power;
			stamina[i] = m_CharacterInstance.characters[i].info.stamina;
		}

		if(power[0] >= 10 && power[1] >= 10 && power[2] >= 10){
			GameCenterManager.Increment(GameCenterManager.AchievementName.Power10, 1);
		}

		if(stamina[0] >= 10 && stamina[1] >= 10 && stamina[2] >= 10){
			GameCenterManager.Increment(GameCenterManager.AchievementName.Stamina10, 1);
		}

	}

	/// <summary>
	/// The baselines are changeSpeed 4 and moveSpeed 30; the upgrades below add 0.5 and 1 and then
	/// recheck crystal affordability. No crystals are deducted in these methods.
	/// </summary>
	public void ResetChangeSpeed(){
		m_CharacterInstance.changeSpeed = 4f;
		upgradeMenu.SetUI();
	}

	public void ResetMoveSpeed(){
		m_CharacterInstance.moveSpeed = 30;
		upgradeMenu.SetUI();
	}

	public void UpgradeChangeSpeed(){
		m_CharacterInstance.changeSpeed += 0.5f;
		upgradeMenu.SetUI();
		checkUpgradeCrystal();
	}

	public void UpgradeMoveSpeed(){
		m_CharacterInstance.moveSpeed += 1;
		upgradeMenu.SetUI();
		checkUpgradeCrystal();
	}

	/// <summary>
	/// Resolves currentOption from current, and for values outside 0 to 5 it logs and keeps the
	/// previous option. A purchase happens only when coin covers the price. The new level is then
	/// read into upgradedValue, the price text is repositioned, the next option is chosen after 0.2
	/// seconds, and a stat popup is shown. Data is saved even when the button is disabled.
	/// </summary>
	public void QuickUpgrade(){
		if(!isQuickDisabled){
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveUpgrade, true);
			switch (current) {
			case 0:
				currentOption = upgradeOptions[0];
				break;
			case 1:
				currentOption = upgradeOptions[1];
				break;
			case 2:
				currentOption = upgradeOptions[2];
				break;
			case 3:
				currentOption = upgradeOptions[3];
				break;
			case 4:
				currentOption = upgradeOptions[4];
				break;
			case 5:
				currentOption = upgradeOptions[5];
				break;
			default:
				Debug.LogWarning("Invalid");
				break;
			}

			// Example: coin 300 and price 250 upgrade the property and leave coin at 50, then
			// refresh the coin display, the upgrade flags and the badge.
			if(currentOption.price <= GameManager.coin){
				UpgradeProperty(currentOption.characterType, currentOption.propertyType);
				GameManager.coin -= currentOption.price;
				SetCoin (GameManager.coin);
				checkUpgradeCoin();
				checkAvilAlter();
			}

			// Reads the level after the upgrade attempt, so upgradedValue shows the bought level,
			// or the unchanged level if coin was short.
			switch (current) {
			case 0:
				upgradedValue = (int)m_CharacterInstance.characters[0].info.power;
				break;
			case 1:
				upgradedValue = (int)m_CharacterInstance.characters[0].info.stamina;
				break;
			case 2:
				upgradedValue = (int)m_CharacterInstance.characters[1].info.power;
				break;
			case 3:
				upgradedValue = (int)m_CharacterInstance.characters[1].info.stamina;
				break;
			case 4:
				upgradedValue = (int)m_CharacterInstance.characters[2].info.power;
				break;
			case 5:
				upgradedValue = (int)m_CharacterInstance.characters[2].info.stamina;
				break;
			default:
				Debug.LogWarning("Invalid");
				break;
			}

			// Offsets the price text by magnitude: below 10, at least 100000 (font 12), at least
			// 10000 (font 15), at least 1000, 100 and 10. For example, price 2500 takes x offset
			// -0.05 with the font size unchanged.
			if(currentOption.price < 10){
				quickPriceText.transform.localPosition = new Vector3(-0.02f, -0.05f, 0);
			}else if(currentOption.price >= 100000){
				quickPriceText.transform.localPosition = new Vector3(-0.025f, -0.05f, 0);
				quickPriceText.fontSize = 12;
			}else if(currentOption.price >= 10000){
				quickPriceText.transform.localPosition = new Vector3(-0.05f, -0.05f, 0);
				quickPriceText.fontSize = 15;
			}else if(currentOption.price >= 1000){
				quickPriceText.transform.localPosition = new Vector3(-0.05f, -0.05f, 0);
			}else if(currentOption.price >= 100){
				quickPriceText.transform.localPosition = new Vector3(-0.03f, -0.05f, 0);
			}else if(currentOption.price >= 10){
				quickPriceText.transform.localPosition = new Vector3(-0.025f, -0.05f, 0);
			}else{
				quickPriceText.fontSize = 10;
			}
			
			// Started by name, so it runs as the string-based coroutine SetNextQuick.
			StartCoroutine("SetNextQuick");
			PlayQuickStat(current);
		}
		
		// Runs outside the isQuickDisabled check, so a press on a disabled button still saves.
		GameManager.Instance.SaveData();
	}

	/// <summary>
	/// Recomputes all six option prices, sorts copies by price, counts how many exceed the coin
	/// balance and moves current to the cheapest option. It then updates the icons, the level text,
	/// the price text and the enabled state.
	/// </summary>
	public void SetQuickButton(){
		int disableCounter = 0;

		for (int i = 0; i < quickInfos.Length; i++) {
			quickInfos[i].id = i;
			quickInfos[i].price = 0;
		}
		// Each price comes from SetPrice on the option's character and property and is stored both
		// on the option and in quickInfos at the same index, so id i matches upgradeOptions[i].
		for (int i = 0; i < upgradeOptions.Length; i++) {
			upgradeOptions[i].price = upgradeOptions[i].SetPrice(upgradeOptions[i].characterType, upgradeOptions[i].propertyType);
			quickInfos[i].price = upgradeOptions[i].price;
		}
		// An exchange sort over six entries that swaps when a later price is strictly lower. For
		// example, prices 40, 10 and 30 in the first three slots end up ordered 10, 30, 40, with
		// ids following their prices.
		for (int i = 0; i < 5; i++) {
			for(int j = i + 1; j < 6; j++){
				if(quickInfos[j].price < quickInfos[i].price){
					QuickInfo temp = quickInfos[i];				
					quickInfos[i] = quickInfos[j];
					quickInfos[j] = temp;
				}else{
					continue;
				}
			}
		}
		// disableCounter reaches 6 only when every option costs more than the current coin.
		for (int i = 0; i < 6; i++) {
			if(upgradeOptions[i].price > GameManager.coin){
				disableCounter++;
			}
		}

		// current becomes the index of the cheapest option; when it already equals that index, it
		// is left unchanged.
		int cheapest = quickInfos[0].id;
		if(current == cheapest)	cheapest = quickInfos[1].id;
		else current = cheapest;

		// The character and property types index the sprite arrays, so those arrays need entries
		// for every type value the options use.
		int qC = upgradeOptions[current].characterType;
		int qP = upgradeOptions[current].propertyType;

		quickTypeRenderer.sprite = quickTypeSprites[qP];
		quickCharRenderer.sprite = quickCharSprites[qC];

		int baseValue = 0;

		switch (current) {
		case 0:
			currentOption = upgradeOptions[0];
			upgradedValue = (int)m_CharacterInstance.characters[0].info.power;
			break;
		case 1:
			currentOption = upgradeOptions[1];
			upgradedValue = (int)m_CharacterInstance.characters[0].info.stamina;
			break;
		case 2:
			currentOption = upgradeOptions[2];
			upgradedValue = (int)m_CharacterInstance.characters[1].info.power;
			break;
		case 3:
			currentOption = upgradeOptions[3];
			upgradedValue = (int)m_CharacterInstance.characters[1].info.stamina;
			break;
		case 4:
			currentOption = upgradeOptions[4];
			upgradedValue = (int)m_CharacterInstance.characters[2].info.power;
			break;
		case 5:
			currentOption = upgradeOptions[5];
			upgradedValue = (int)m_CharacterInstance.characters[2].info.stamina;
			break;
		default:
			Debug.LogWarning("Invalid");
			break;
		}

		quickValueText.text = "" + (baseValue + 1);

		// With nothing affordable the button is masked. nextPrice for the following option index
		// is its current level squared times 5, so power 4 gives 80.
		if(disableCounter == 6){
			DisableQuickButton();
			int nextPrice = 0;
			// Wraps from option 5 back to option 0.
			int nextQuick = (current + 1) % 6;
			switch (nextQuick) {
			case 0:
				nextPrice = (int)(m_CharacterInstance.characters[0].info.power * m_CharacterInstance.characters[0].info.power * 5);
				break;
			case 1:
				nextPrice = (int)(m_CharacterInstance.characters[0].info.stamina * m_CharacterInstance.characters[0].info.stamina * 5);
				break;
			case 2:
				nextPrice = (int)(m_CharacterInstance.characters[1].info.power * m_CharacterInstance.characters[1].info.power * 5);
				break;
			case 3:
				nextPrice = (int)(m_CharacterInstance.characters[1].info.stamina * m_CharacterInstance.characters[1].info.stamina * 5);
				break;
			case 4:
				nextPrice = (int)(m_CharacterInstance.characters[2].info.power * m_CharacterInstance.characters[2].info.power * 5);
				break;
			case 5:
				nextPrice = (int)(m_CharacterInstance.characters[2].info.stamina * m_CharacterInstance.characters[2].info.stamina * 5);
				break;
			}
			quickPriceText.text = "" + nextPrice;

			disableCounter = 0;
		}else if(isQuickDisabled){
			DisableQuickButton();
			disableCounter = 0;
		}

		// The final texts show the offered stat's current level and "x" followed by the option's
		// price.
		quickValueText.text = "" + upgradedValue;
		quickPriceText.text = "x" +upgradeOptions[current].price;

		if(currentOption.price < 10){
			quickPriceText.transform.localPosition = new Vector3(-0.02f, -0.05f, 0);
		}else if(currentOption.price >= 100000){
			quickPriceText.transform.localPosition = new Vector3(-0.025f, -0.05f, 0);
			quickPriceText.fontSize = 12;
		}else if(currentOption.price >= 10000){
			quickPriceText.transform.localPosition = new Vector3(-0.05f, -0.05f, 0);
			quickPriceText.fontSize = 15;
		}else if(currentOption.price >= 1000){
			quickPriceText.transform.localPosition = new Vector3(-0.05f, -0.05f, 0);
		}else if(currentOption.price >= 100){
			quickPriceText.transform.localPosition = new Vector3(-0.03f, -0.05f, 0);
		}else if(currentOption.price >= 10){
			quickPriceText.transform.localPosition = new Vector3(-0.025f, -0.05f, 0);
		}else{
			quickPriceText.fontSize = 10;
		}
	}

	/// <summary>
	/// Hides the icons and blocks purchases for 0.2 seconds. It clears the flag before
	/// SetQuickButton so that method can set it again if nothing is affordable, then shows the
	/// icons.
	/// </summary>
	IEnumerator SetNextQuick(){
		isQuickDisabled = true;
		DisableCharAndType();
		yield return new WaitForSeconds(0.2f);
		isQuickDisabled = false;
		SetQuickButton();
		EnableCharAndType();
	}

	/// <summary>
	/// Each call starts its own StopQuickStat, which hides the popup 1 second later, so the
	/// earliest pending stop can cut a later popup short.
	/// </summary>
	public void PlayQuickStat(int qPosition){
		quickStats[qPosition].gameObject.SetActive(true);
		quickStats[qPosition].animation.Play("QuickStat");
		StartCoroutine ("StopQuickStat", qPosition);
	}

	IEnumerator StopQuickStat(int qPosition){
		yield return new WaitForSeconds(1f);
		quickStats[qPosition].animation.Stop("QuickStat");
		quickStats[qPosition].gameObject.SetActive(false);
	}

	public void DisableQuickButton(){
		isQuickDisabled = true;
		quickButtonMask.gameObject.SetActive(true);
	}

	/// <summary>
	/// Unmasks only when the current option is affordable; otherwise the button stays disabled.
	/// </summary>
	public void EnableQuickButton(){
		if(upgradeOptions[current].price <= GameManager.coin){
			isQuickDisabled = false;
			quickButtonMask.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Disables the renderers rather than the objects, so the quick button's children keep their
	/// positions and state.
	/// </summary>
	public void DisableCharAndType(){
		quickCharRenderer.renderer.enabled = false;
		quickTypeRenderer.renderer.enabled = false;
		quickValueText.renderer.enabled = false;
	}

	public void EnableCharAndType(){
		quickCharRenderer.renderer.enabled = true;
		quickTypeRenderer.renderer.enabled = true;
		quickValueText.renderer.enabled = true;
	}

	/// <summary>
	/// Text slots follow the option order: character 0 power and stamina, then character 1, then
	/// character 2. The summary stays 3 seconds, hides, and is deactivated 1 second later.
	/// </summary>
	public void ShowSummary(){
		quickUpgradeTexts[0].text = "" + m_CharacterInstance.characters[0].info.power;
		quickUpgradeTexts[1].text = "" + m_CharacterInstance.characters[0].info.stamina;
		quickUpgradeTexts[2].text = "" + m_CharacterInstance.characters[1].info.power;
		quickUpgradeTexts[3].text = "" + m_CharacterInstance.characters[1].info.stamina;
		quickUpgradeTexts[4].text = "" + m_CharacterInstance.characters[2].info.power;
		quickUpgradeTexts[5].text = "" + m_CharacterInstance.characters[2].info.stamina;

		quickSummary.gameObject.SetActive(true);
		quickSummary.animation.Play("SummaryAppear");
		StartCoroutine("WaitForSummary");
	}

	/// <summary>
	/// isQuickButtonLock is released only after the summary is fully hidden.
	/// </summary>
	IEnumerator WaitForSummary(){
		yield return new WaitForSeconds(3f);
		quickSummary.animation.Play("SummaryHide");
		yield return new WaitForSeconds(1f);
		quickSummary.gameObject.SetActive(false);
		isQuickButtonLock = false;
	}

	public void HideQuickButton(){
		quickButton.gameObject.SetActive(false);
	}

	public void ShowQuickButton(){
		quickButton.gameObject.SetActive(true);
	}
	public void SetFeverButton(bool isFever, CharacterObject co){
		feverButton.Set(isFever, co);
	}

	/// <summary>
	/// Stop before Play restarts the opening animation even if it is mid-close.
	/// </summary>
	public void OpenStage(){
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		stageMenu.animation.Stop();
		stageMenu.animation.Play("OpenStageMenu");
		blackScreen.SetActive(true);
	}

	/// <summary>
	/// The play type stays Block for 1 second while the menu animates out, and WaitStageClose then
	/// sets Home. During a reward, Home is left to the reward sequence.
	/// </summary>
	public void CloseStage(){
		stageMenu.animation.Stop();
		stageMenu.animation.Play("CloseStageMenu");
		blackScreen.SetActive(false);
		m_GameManager.currentPlayType = GameManager.PlayType.Block;
		if (!isReward) {
			Invoke ("WaitStageClose", 1f);
		}
	}

	public void WaitStageClose(){
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
	}

	public void SelectStage(int stage){
		StartCoroutine("ChangeStage", stage);
	}

	/// <summary>
	/// The fade covers the switch. After 0.5 seconds the stage, floor, house, menus, items and
	/// theme are rebuilt, and after another 0.5 seconds UI mode returns, the label updates and the
	/// data is saved.
	/// </summary>
	IEnumerator ChangeStage(int stage){
		m_GameManager.currentPlayType = GameManager.PlayType.Block;
		gameEndMask.Stop();
		gameEndMask.Play("QuickFadeInOut");
		yield return new WaitForSeconds(0.5f);
		GameManager.stage = stage;
		// Stages are numbered from 1 and stageFloors from 0, so stage 2 reads stageFloors[1].
		int floor = (int)GameManager.stageFloors[stage - 1];
		m_GameManager.SetFloor (floor);
		HouseManager.Instance.MakeHouse(stage, floor);
		SetHouseMenu();
		SetPanel();
		HideItem();
		HideItemInfo();
		SetItem();
		ThemeManager.Instance.Set();
		yield return new WaitForSeconds(0.5f);
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		SetStage();
		gameEndMask.Stop();
		m_GameManager.SaveData();
	}

	public void SetStage(){
		stageText.cachedTextMesh.text = "Stage "+GameManager.stage;
	}

	/// <summary>
	/// Ignored during the tutorial. Activating writes "Line n" to both texts and shows the panel,
	/// and deactivating hides the renderers and the panel object.
	/// </summary>
	public void SetLine(int line, bool isActive){
		if(!m_TutorialInstance.isPlay){
			if(isActive){
				lineText.cachedRenderer.enabled = true;
				lineText.cachedTextMesh.text = "Line "+line;
				linePanel.cachedTransform.gameObject.SetActive(true);
				linePanelText.cachedRenderer.enabled = true;
				linePanelText.cachedTextMesh.text = "Line "+line;
			}else{
				lineText.cachedRenderer.enabled = false;
				linePanel.cachedTransform.gameObject.SetActive(false);
				linePanelText.cachedRenderer.enabled = false;
			}
		}
	}

	public void OpenHouseMenu(){
		AudioManager.Instance.PlaySFX (AudioManager.SFXType.BuildOpenButton, true);
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
		houseMenu.SetDisableBlock();
		houseMenu.animation.Play("OpenHouseMenu");
		blackScreen.SetActive(true);
	}
	
	/// <summary>
	/// Sets Block immediately and then decides whether Home comes back through a delayed MakeHome.
	/// </summary>
	public void CloseHouseMenu(bool isBuild = false){
		m_GameManager.currentPlayType = GameManager.PlayType.Block;
		isBuildHouse = false;
		houseMenu.animation.Play("CloseHouseMenu");
		blackScreen.SetActive(false);
		// A build that reaches the last floor schedules nothing, because IsFinished takes over.
		// Any other build waits 2 seconds, and a plain close waits 1 second unless the house is
		// finished. A running reward skips the delayed call in both cases.
		if (isBuild && GameManager.currentFloor == GameManager.maxFloors) {
		} else if(isBuild){
			if (!isReward) {
				Invoke("MakeHome", 2f);
			}
		}else{
			if(!isFinished && !isReward){
				Invoke("MakeHome", 1f);
			}
		}
	}

	/// <summary>
	/// Restores Home. When G.AdRuleSupportGame is 1 and the "Review" preference is 0, it opens the
	/// review popup and stores 1, so later calls skip it while the key stays 1.
	/// </summary>
	public void MakeHome(){
		m_GameManager.currentPlayType = GameManager.PlayType.Home;
		if (G.AdRuleSupportGame == 1 && PlayerPrefs.GetInt ("Review") == 0) {
			if(HouseManager.Instance.CurrentStage == 0 && GameManager.nextFloor == 3){
				OpenReview();
				PlayerPrefs.SetInt("Review", 1);
			}else{
				OpenReview();
				PlayerPrefs.SetInt("Review", 1);
			}
		}
	}
	
	public void SetHouseMenu(){
		houseMenu.Set();
	}

	/// <summary>
	/// The stage panel is hidden once the current floor equals maxFloors.
	/// </summary>
	public void SetPanel(){
		if(GameManager.currentFloor == GameManager.maxFloors){
			stagePanel.gameObject.SetActive(false);
		}else{
			stagePanel.gameObject.SetActive(true);
		}
	}

	public void BackgroundRise(){
		sun.gameObject.SetActive(false);
		background.animation.Play("BackgroundRise");
	}

	/// <summary>
	/// isFinished is decided from targetFloor before anything else. IsFinished receives that value
	/// at start, so a finished build begins the ending sequence.
	/// </summary>
	public void StartBuildFloor(int targetFloor){

		if(targetFloor == GameManager.maxFloors){
			isFinished = true;
		}
		// The floor is set before CloseHouseMenu(true), whose branch compares
		// GameManager.currentFloor with maxFloors.
		m_GameManager.SetFloor(targetFloor);
		CloseHouseMenu(true);
		StartCoroutine("IsSetHouseMenu");
		StartCoroutine("IsFinished", isFinished);
		m_GameManager.BuildFloor(targetFloor);
		HouseManager.Instance.currentHouse.PlayBuildFloor(targetFloor);

		if(m_TutorialInstance.isPlay){
			if(!m_TutorialInstance.isFirstBonusInfo){
				m_TutorialInstance.PlayBonusTutorial();
			}
		}
	}

	IEnumerator IsSetHouseMenu(){
		yield return new WaitForSeconds(1f);
		SetHouseMenu();
	}

	/// <summary>
	/// Does nothing when isFinished is false. Otherwise it blocks input, stops wandering, lines the
	/// three characters up at x 0.768, 0 and -0.768, clears their speech bubbles and animations,
	/// and hides the HUD. After 2 seconds, stages below 4 celebrate and later stages play the
	/// ending.
	/// </summary>
	IEnumerator IsFinished(bool isFinished){
		if(isFinished){
			m_GameManager.currentPlayType = GameManager.PlayType.Block;
			m_CharacterInstance.isMoveAround = false;
			m_CharacterInstance.characters[0].cachedTransform.localPosition = new Vector3(0.768f, 0, 0);
			m_CharacterInstance.characters[1].cachedTransform.localPosition = new Vector3(0, 0, 0);
			m_CharacterInstance.characters[2].cachedTransform.localPosition = new Vector3(-0.768f, 0, 0);
			for (int i = 0; i < 3; i++) {
				m_CharacterInstance.characters[i].speechBubble.SetActive(false);
				m_CharacterInstance.characters[i].characterImage.animation.Stop();
				m_CharacterInstance.characters[i].characterImage.
					transform.eulerAngles = Vector3.zero;
				m_CharacterInstance.characters[i].characterImage.transform.localScale = Vector3.one;
			}
			m_GameManager.ShowBanner(false);
			CoinManager.Instance.HideCoins();
			day.gameObject.SetActive(false);
			digSign.gameObject.SetActive(false);
			anvil.gameObject.SetActive(false);
			sun.gameObject.SetActive(false);
			stageText.gameObject.SetActive(false);
			gemUI.gameObject.SetActive(false);
			stageUI.gameObject.SetActive(false);
			bonusCoinUI.gameObject.SetActive(false);
			settingsButton.SetActive(false);
			shopButton.SetActive(false);
			HideQuickButton();
			HideItemInfo();
			HideBonusCoinStore();
			HideAchievement();
			SetPanel();
			// z 10 is applied to coinUI's world position and stageBonusUI's local position.
			// EnterStage sets both back to 0.
			coinUI.transform.position = new Vector3(coinUI.transform.position.x, coinUI.transform.position.y, 10);
			stageBonusUI.transform.localPosition = new Vector3(stageBonusUI.transform.localPosition.x, stageBonusUI.transform.localPosition.y, 10);
			HideCharacterStaminas();
			CharacterManager.Instance.transform.localPosition = new Vector3(-4.7f, -3.8f, 0);
			// The 2-second wait gives the build animation time to play before the celebration
			// starts.
			yield return new WaitForSeconds(2f);
			if(GameManager.stage < 4){
				StartCoroutine("Celebrate");
			}else{
				StartCoroutine("SavePrincess");
			}
		}
	}

	/// <summary>
	/// One random character goes on top and the other two take left and right in index order; for
	/// example, top 1 gives left 0 and right 2. Stage 1 uses the plain celebrate sprites, stages 2
	/// and 3 the hat sprites, and house stage - 1 is shown.
	/// </summary>
	IEnumerator Celebrate(){
		int top = Util.Rand(0,2);
		int left = -1;
		int right = -1;
		
		switch (top) {
		case 0:
			left = 1;
			right = 2;
			break;
		case 1:
			left = 0;
			right = 2;
			break;
		case 2:
			left = 0;
			right = 1;
			break;
		default:
			Debug.LogWarning("Invalid");
			break;
		}
		// Stage 4 matches an empty case, so sprites and houses are left unchanged for it.
		for (int i = 0; i < 3; i++) {
			switch (GameManager.stage) {
			case 1:
				m_CharacterInstance.characters[i].characterImage.cachedSpriteRenderer.sprite = 
					m_CharacterInstance.celebrateReady[i];
				celebrateHouses[0].gameObject.SetActive(true);
				break;
			case 2:
				m_CharacterInstance.characters[i].characterImage.cachedSpriteRenderer.sprite = 
					m_CharacterInstance.celebrateReadyHat[i];
				celebrateHouses[1].gameObject.SetActive(true);
				break;
			case 3:
				m_CharacterInstance.characters[i].characterImage.cachedSpriteRenderer.sprite = 
					m_CharacterInstance.celebrateReadyHat[i];
				celebrateHouses[2].gameObject.SetActive(true);
				break;
			case 4:
				break;
			}
		}
		m_CharacterInstance.transform.localPosition = new Vector3(0, -3.8f, 0);
		m_CharacterInstance.characters[left].transform.localPosition = new Vector3(-0.6f, 4.25f, 0);
		m_CharacterInstance.characters[left].transform.eulerAngles = new Vector3(0, 0, 12f);
		m_CharacterInstance.characters[left].characterImage.animation.Play("CharacterRise");
		yield return new WaitForSeconds(0.5f);
		m_CharacterInstance.characters[right].transform.localPosition = new Vector3(0.6f, 4.25f, 0);
		m_CharacterInstance.characters[right].transform.eulerAngles = new Vector3(0, 0, -12f);
		m_CharacterInstance.characters[right].characterImage.animation.Play("CharacterRise");
		yield return new WaitForSeconds(0.5f);
		m_CharacterInstance.characters[top].transform.localPosition = new Vector3(0, 4.35f, 0);
		m_CharacterInstance.characters[top].characterImage.animation.Play("CharacterRise");
		yield return new WaitForSeconds(0.5f);
		HideItem();
		AudioManager.Instance.PlaySFX (AudioManager.SFXType.BuildComplete, true);
		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Jump);
		}
		yield return new WaitForSeconds(0.75f);
		m_CharacterInstance.characters[top].characterImage.animation.Play("Celebrate");
		// Passes the next stage number, so finishing stage 1 unlocks stage 2.
		StartCoroutine("StageUnlocked", GameManager.stage + 1);
	}

	/// <summary>
	/// unlockedStages is offset by 2, so unlocking stage 2 sets index 0. After 3 seconds the item
	/// screen plays the stage's sound, achievement and analytics event. After 3 more seconds the
	/// fade starts, and 2 seconds later the unlocked menu appears and the characters are reset and
	/// deactivated.
	/// </summary>
	IEnumerator StageUnlocked(int unlockedStage){
		// The stage menu blocks are refreshed at once so the newly unlocked entry opens.
		GameManager.unlockedStages[unlockedStage-2] = true;
		SetStageMenuDisableBlock();
		yield return new WaitForSeconds(3f);
		itemScreen.Set();
		itemScreen.gameObject.SetActive(true);
		switch (unlockedStage){
		case 2:
			AudioManager.Instance.PlaySFX (AudioManager.SFXType.SpecialEquip, true);
			GameCenterManager.Increment (GameCenterManager.AchievementName.SuperHelmet, 1);
			AnalyzeManager.retention(AnalyzeManager.CategoryType.GamePlay, AnalyzeManager.ActionType.stageUnlockDesert);
			break;
		case 3:
			AudioManager.Instance.PlaySFX (AudioManager.SFXType.SpecialEquip, true);
			GameCenterManager.Increment (GameCenterManager.AchievementName.GenieHand, 1);
			AnalyzeManager.retention(AnalyzeManager.CategoryType.GamePlay, AnalyzeManager.ActionType.stageUnlockIce);
			break;
		case 4:
			AudioManager.Instance.PlaySFX (AudioManager.SFXType.SpecialEquip, true);
			GameCenterManager.Increment (GameCenterManager.AchievementName.SuperBoots, 1);
			AnalyzeManager.retention(AnalyzeManager.CategoryType.GamePlay, AnalyzeManager.ActionType.stageUnlockVolcano);
			break;
		}
		yield return new WaitForSeconds(3f);

		gameEndMask.Play("alphaOn2.0");

		yield return new WaitForSeconds(2f);
		itemScreen.gameObject.SetActive(false);
		OpenUnlockedMenu(unlockedStage);
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
		// Four houses are turned off, so celebrateHouses needs at least four elements.
		for (int i = 0; i < 4; i++) {
			celebrateHouses[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Jump);
			m_CharacterInstance.characters[i].characterImage.animation.Stop();
			m_CharacterInstance.characters[i].characterImage.cachedSpriteRenderer.renderer.sortingLayerID = 2;
			m_CharacterInstance.characters[i].characterImage.cachedSpriteRenderer.renderer.sortingOrder = 0;
			m_CharacterInstance.characters[i].characterImage.transform.localPosition = Vector3.zero;
		}
		DisplayCharacterStaminas();
		// The characters are moved to their starting spots and then deactivated; EnterStage
		// activates them again.
		m_CharacterInstance.transform.position = new Vector3(-5f,0f, 0);
		m_CharacterInstance.characters[0].transform.position = new Vector3(-4.232f, 0,0);
		m_CharacterInstance.characters[1].transform.position = new Vector3(-5f, 0,0);
		m_CharacterInstance.characters[2].transform.position = new Vector3(-5.768f,0, 0);

		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].characterImage.transform.eulerAngles = Vector3.zero;
			m_CharacterInstance.characters[i].gameObject.SetActive(false);
		}
	}

	public void OpenUnlockedMenu(int stage){
		unlockedScreen.Set(stage);
		unlockedScreen.gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs for stage 4 and beyond. Characters are hidden while the princess rises for 1 second and
	/// then reappear walking in. After another second they jump and the group plays Victory, and 2
	/// seconds later the end screen is set.
	/// </summary>
	IEnumerator SavePrincess(){
		AnalyzeManager.retention (AnalyzeManager.CategoryType.GamePlay, AnalyzeManager.ActionType.ending);
		m_GameManager.ShowBanner(false);
		m_CharacterInstance.transform.localPosition = new Vector3(0.768f, -3.85f, 0f);
		for(int i = 0; i < 3; i++){
			m_CharacterInstance.characters[i].gameObject.SetActive(false);
		}
		princess.gameObject.SetActive(true);
		princess.animation.Play("PrincessRise");
		yield return new WaitForSeconds(1f);
		princess.animation.Stop();
		Princess.Instance.Smile();
		for(int i = 0; i < 3; i++){
			m_CharacterInstance.characters[i].gameObject.SetActive(true);
			m_CharacterInstance.characters[i].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
		}
		HideCharacterStaminas();
		for (int i = 0; i < m_CharacterInstance.characters.Length; i++) {
			m_CharacterInstance.characters[i].characterImage.animation.Play("WalkIn");
		}
		m_CharacterInstance.animation.Play("VictoryWalkIn");
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].characterImage.
				animation.Stop("WalkIn");
			m_CharacterInstance.characters[i].characterImage.
				transform.eulerAngles = Vector3.zero;
			m_CharacterInstance.characters[i].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Jump);
		}
		m_CharacterInstance.animation.Play("Victory");
		GameCenterManager.Increment (GameCenterManager.AchievementName.Princess, 1);
		yield return new WaitForSeconds(2f);
		endScreenUI.Set();
	}

	public void DisplayCharacterStaminas(){
		for (int i = 0; i < characterStaminas.Length; i++) {
			characterStaminas[i].gameObject.SetActive(true);
		}
	}

	public void HideCharacterStaminas(){
		for (int i = 0; i < characterStaminas.Length; i++) {
			characterStaminas[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Block i hides when unlockedStages[i] is true, so unlockedStages needs at least as many
	/// entries as there are blocks.
	/// </summary>
	public void SetStageMenuDisableBlock(){
		for(int i = 0; i < stageDisableBlocks.Length; i++){
			if(GameManager.unlockedStages[i]){
				stageDisableBlocks[i].gameObject.SetActive(false);
			}else{
				stageDisableBlocks[i].gameObject.SetActive(true);
			}
		}
	}

	
	/// <summary>
	/// Advances to stage + 1, builds its house at floor 0, resets that stage's bonus, re-marks it
	/// unlocked and restores the HUD hidden by IsFinished. The scene fades in, coins, sun and
	/// characters return after 1.5 seconds, and after another second items and bonuses are set,
	/// characters reset, wandering resumes, Home is set and the data is saved.
	/// </summary>
	IEnumerator EnterStage(){
		m_GameManager.currentPlayType = GameManager.PlayType.Block;
		int enteringStage = GameManager.stage + 1;
		unlockedScreen.gameObject.SetActive(false);
		GameManager.stage = enteringStage;
		HouseManager.Instance.MakeHouse(enteringStage, 0);
		m_GameManager.BuildFloor(0);
		ThemeManager.Instance.Set();
		SetHouseMenu();
		SetStage();
		// stageBonus is indexed from 0, so entering stage 2 resets stageBonus[1] and sets
		// unlockedStages[0].
		stageBonus[enteringStage - 1].isBonus = false;
		stageBonus[enteringStage - 1].Set();
		GameManager.unlockedStages[enteringStage-2] = true;
		m_GameManager.SetItemEffect();
		day.gameObject.SetActive(true);
		anvil.gameObject.SetActive(true);
		digSign.gameObject.SetActive(true);
		stageText.gameObject.SetActive(true);
		gemUI.gameObject.SetActive(true);
		stageUI.gameObject.SetActive(true);
		achievementButton.SetActive(true);
		settingsButton.SetActive(true);
		shopButton.SetActive(true);
		coinUI.transform.position = new Vector3(coinUI.transform.position.x, coinUI.transform.position.y, 0);
		stageBonusUI.transform.localPosition = new Vector3(stageBonusUI.transform.localPosition.x, stageBonusUI.transform.localPosition.y, 0);
		ShowQuickButton();
		ShowBonusCoinStore();
		SetPanel();
		gameEndMask.Stop();
		gameEndMask.Play("alphaOff2.0");
		BackgroundRise();
		yield return new WaitForSeconds(1.5f);
		CoinManager.Instance.ShowCoins();
		sun.gameObject.SetActive(true);
		sunRise.Play("SunRise");
		for (int i = 0; i < 3; i++) {
			m_CharacterInstance.characters[i].gameObject.SetActive(true);
			m_CharacterInstance.characters[i].transform.eulerAngles = Vector3.zero;
		}
		HideCharacterStaminas();
		for(int i = 0; i < 3; i++){
			m_CharacterInstance.characters[i].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
		}
		for(int i = 0; i < m_CharacterInstance.characters.Length; i++){
			m_CharacterInstance.characters[i].characterImage.animation.Play("WalkIn");
		}
		m_CharacterInstance.animation.Play("CharacterWalkIn");
		yield return new WaitForSeconds(1f);
		SetItem();
		for(int i = 0; i < m_CharacterInstance.characters.Length; i++){
			m_CharacterInstance.characters[i].characterImage.animation.Stop("WalkIn");
			m_CharacterInstance.characters[i].characterImage.transform.eulerAngles = Vector3.zero;
		}
		stageBonus[GameManager.stage - 1].Set();
		isFinished = false;
		m_CharacterInstance.characters[0].Reset();
		m_CharacterInstance.characters[1].Reset();
		m_CharacterInstance.characters[2].Reset();
		m_CharacterInstance.isMoveAround = true;
		m_GameManager.currentPlayType = GameManager.PlayType.Home;
		m_GameManager.SaveData();
	}

	public void HideStageButton(){
		stageButton.gameObject.SetActive(false);
	}

	public void ShowStageButton(){
		stageButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Outside the tutorial, for stages 1 to 3 whose next stage is still locked, exactly one item
	/// shows: helmet, genie or boots in that order. For example, stage 2 with unlockedStages[1]
	/// false shows only the genie. Otherwise visibility is left as it was.
	/// </summary>
	public void SetItem(){
		if(!m_TutorialInstance.isPlay){
			if(GameManager.stage < 4 && !GameManager.unlockedStages[GameManager.stage - 1]){
				switch (GameManager.stage) {
				case 1:
					itemHelmet.gameObject.SetActive(true);
					itemGenie.gameObject.SetActive(false);
					itemBoots.gameObject.SetActive(false);
					break;
				case 2:
					itemGenie.gameObject.SetActive(true);
					itemHelmet.gameObject.SetActive(false);
					itemBoots.gameObject.SetActive(false);
					break;
				case 3:
					itemBoots.gameObject.SetActive(true);
					itemHelmet.gameObject.SetActive(false);
					itemGenie.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	public void HideItem(){
		itemBoots.gameObject.SetActive(false);
		itemHelmet.gameObject.SetActive(false);
		itemGenie.gameObject.SetActive(false);
	}

	/// <summary>
	/// Scaling to zero hides all three panels whatever their animation was doing; the first three
	/// entries of itemInfos must exist.
	/// </summary>
	public void HideItemInfo(){
		for (int i = 0; i < 3; i++) {
			itemInfos[i].localScale = Vector3.zero;
			itemInfos[i].animation.Stop();
		}
		isItemInfoOpen = false;
	}

	public void HideDayText(){
		dayText.gameObject.SetActive(false);
	}
	
	public void ShowDayText(){
		dayText.gameObject.SetActive(true);
	}
	
	public void OpenItemInfo(int item){
		blackScreen.SetActive(true);
		itemInfos[item].animation.Play("OpenItemInfo");
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
	}
	
	/// <summary>
	/// The panel closed is chosen by item, but the restored sorting order of 4 and the Float
	/// animation go to Items[itemInfoNum].
	/// </summary>
	public void CloseItemInfo(int item){
		blackScreen.SetActive(false);
		itemInfos[item].animation.Play("CloseItemInfo");
		Items[itemInfoNum].GetComponent<UIButtonForItemInfo>().itemSprite.sortingOrder = 4;
		Items[itemInfoNum].animation.Play("Float");
		if (!isReward) {
			m_GameManager.currentPlayType = GameManager.PlayType.Home;
		}
	}

	/// <summary>
	/// On the main screen the settings use blackScreen3, and elsewhere blackScreen. CloseSettings
	/// turns both off.
	/// </summary>
	public void OpenSettings(){
		settings.animation.Play("OpenSettings");
		if(m_GameManager.currentPlayType == GameManager.PlayType.Main){
			blackScreen3.SetActive(true);
		}else{
			blackScreen.SetActive(true);
		}
		m_GameManager.currentPlayType = GameManager.PlayType.UI;
	}

	/// <summary>
	/// After the game has started it blocks input and schedules MakeHome 1 second later unless a
	/// reward is running. Before the start it stays in UI mode.
	/// </summary>
	public void CloseSettings(){
		settings.animation.Play("CloseSettings");
		blackScreen3.SetActive(false);
		blackScreen.SetActive(false);
		if(m_GameManager.isGameStarted){
			m_GameManager.currentPlayType = GameManager.PlayType.Block;
			if (!isReward) {
				Invoke("MakeHome", 1f);
			}
		}else{
			m_GameManager.currentPlayType = GameManager.PlayType.UI;
		}
	}

	/// <summary>
	/// Guard flags against double open and close; they are separate from isShop, which Update and
	/// the reward coroutines use.
	/// </summary>
	bool isShopOpen;
	bool isPurchaseOpen;

	/// <summary>
	/// G.AdRuleSupportGame chooses which of the two shop variants animates; CloseShop uses the same
	/// test, so it closes the matching one.
	/// </summary>
	public void OpenShop(){
		if(!isShopOpen){
			if(G.AdRuleSupportGame == 1){
				shopSupportOn.animation.Play("OpenShop");
			}else{
				shopSupportOff.animation.Play("OpenShop");
			}
			blackScreen.SetActive(true);
			isShopOpen = true;
			m_GameManager.currentPlayType = GameManager.PlayType.UI;
		}
	}

	public void CloseShop(){
		if(isShopOpen){
			if(G.AdRuleSupportGame == 1){
				shopSupportOn.animation.Play("CloseShop");
			}else{
				shopSupportOff.animation.Play("CloseShop");
			}
			blackScreen.SetActive(false);
			isShopOpen = false;
			if (!isReward) {
				Invoke("MakeHome", 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Only toggles the overlay; the play type is not changed.
	/// </summary>
	public void OpenPurchaseWindow(){
		if(!isPurchaseOpen){
			purchaseWindow.animation.Play("OpenPurchaseWindow");
			blackScreen.SetActive(true);
			isPurchaseOpen = true;
		}
	}
	
	public void ClosePurchaseWindow(){
		if(isPurchaseOpen){
			purchaseWindow.animation.Play("ClosePurchaseWindow");
			blackScreen.SetActive(false);
			isPurchaseOpen = false;
		}
	}
	
	
	/// <summary>
	/// Shows the coin effect and, when the "Music" preference is 0, calls AudioManager.Mute.
	/// Nothing more happens once "Today" matches the current day of year.
	/// </summary>
	public void RewardCoin(){
		rewardCoin.SetActive(true);
		if(PlayerPrefs.GetInt("Music",1) == 0){
			AudioManager.Instance.Mute(true, true);
		}
		// Below G.AdRuleReward watched ads, a coin reward runs. At the limit the no-coin message
		// runs, today is stored and the count resets to 0. For example, with a limit of 3 and a
		// count of 3, later calls that day do nothing until the day changes.
		if(PlayerPrefs.GetInt("Today", 0) != DateTime.Today.DayOfYear){
			if(PlayerPrefs.GetInt("AdsWatchCount", 0) < G.AdRuleReward){
				isReward = true;
				GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
				StartCoroutine("Reward");
			}else{
				GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
				StartCoroutine("NoReward");
				PlayerPrefs.SetInt("Today", DateTime.Today.DayOfYear);
				PlayerPrefs.SetInt("AdsWatchCount", 0);
			}
		}
	}

	/// <summary>
	/// Closes the shop first if it is open, then always grants count coins. isPushReward only
	/// selects the thank-you text.
	/// </summary>
	public void RewardOfferwallCoin(int count, bool isPushReward = false){
		if (Instance.isShop) {
			Instance.CloseShop();
			Instance.isShop = false;
		}
		rewardCoin.SetActive(true);
		if(PlayerPrefs.GetInt("Music",1) == 0){
			AudioManager.Instance.Mute(true, true);
		}
		isReward = true;
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
		StartCoroutine(_RewardOfferwallCoin(count, isPushReward));
	}

	/// <summary>
	/// Waits 0.5 seconds, shows the overlay and text, plays the coin animation after 0.5 seconds
	/// more, adds the coins and saves after 1.1 seconds, then clears everything after 0.7 seconds,
	/// about 2.8 seconds in all.
	/// </summary>
	IEnumerator _RewardOfferwallCoin(int count, bool isPushReward){
		yield return new WaitForSeconds (0.5f);
		blackScreen.SetActive(true);
		thanksRewardCoinText.text = "x "+count;
		if (isPushReward) {
			LanguageSetter.SetFont(LanguageSetter.Instance.watchingAdsText).text = I18NTexts.Get(633);
		} else {
			LanguageSetter.SetFont(LanguageSetter.Instance.watchingAdsText).text = I18NTexts.Get(619);
		}
		thanksAdsText.SetActive(true);
		thanksAdsText.animation.Play("OpenRewardAds");
		yield return new WaitForSeconds(0.5f);
		rewardCoin.animation.Play("RewardCoin");
		yield return new WaitForSeconds(1.1f);
		GameManager.coin += count;
		SetCoin (GameManager.coin);
		GameManager.Instance.SaveData();
		yield return new WaitForSeconds(0.2f);
		rewardCoin.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		blackScreen.SetActive(false);
		thanksAdsText.SetActive(false);
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
		isReward = false;
	}

	/// <summary>
	/// isReward is already true when this starts, so closing the open panel neither restores Home
	/// nor schedules MakeHome.
	/// </summary>
	IEnumerator Reward(){
		if(m_GameManager.currentPlayType == GameManager.PlayType.UI){
			if(isSetting){
				CloseSettings();
				isSetting = false;
			}else if(isStageMenu){
				CloseStage();
				isStageMenu = false;
			}else if(isBuildHouse){
				CloseHouseMenu();
				isBuildHouse = false;
			}else if(isShop){
				CloseShop();
				isShop = false;
			}else if(isUpgrade){
				CloseUpgrade();
				isUpgrade = false;
			}else if(isTip){
				CloseGoldHelpInfo();
				isTip = false;
			}else if(isItemInfoOpen){
				CloseItemInfo(itemInfoNum);
				itemInfoNum = 0;
				isItemInfoOpen = false;
			}else if(isQuit){
				CloseQuit();
			}else if(isPromotion){
				ClosePromotion();
			}else if(isSavingPage){
				CloseSavingCoinPage();
			}
		}
		// The end-of-frame wait lets the close methods finish before UI mode is forced again.
		yield return new WaitForEndOfFrame();
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
		yield return new WaitForSeconds (0.5f);
		blackScreen.SetActive(true);
		// The amount shown and added depends on the stage: 50, 250, 500 or 1000. Other stage
		// values show no amount and add nothing.
		switch (GameManager.stage) {
		case 1:
			thanksRewardCoinText.text = "x "+50;
			break;
		case 2:
			thanksRewardCoinText.text = "x "+250;
			break;
		case 3:
			thanksRewardCoinText.text = "x "+500;
			break;
		case 4:
			thanksRewardCoinText.text = "x "+1000;
			break;
		}
		thanksAdsText.SetActive(true);
		thanksAdsText.animation.Play("OpenRewardAds");
		yield return new WaitForSeconds(0.5f);
		rewardCoin.animation.Play("RewardCoin");
		yield return new WaitForSeconds(1.1f);
		switch (GameManager.stage) {
		case 1:
			GameManager.coin += 50;
			break;
		case 2:
			GameManager.coin += 250;
			break;
		case 3:
			GameManager.coin += 500;
			break;
		case 4:
			GameManager.coin += 1000;
			break;
		}
		SetCoin (GameManager.coin);
		GameManager.Instance.SaveData();
		yield return new WaitForSeconds(0.2f);
		rewardCoin.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		blackScreen.SetActive(false);
		thanksAdsText.SetActive(false);
		GameManager.Instance.SaveData();
		// GetInt without a default returns 0 for a missing key, so the first counted ad stores 1.
		PlayerPrefs.SetInt("AdsWatchCount", PlayerPrefs.GetInt("AdsWatchCount") + 1);
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
		isReward = false;
	}

	/// <summary>
	/// Closes the open panel through the same chain as Reward, but isReward is not set here, so the
	/// close methods behave as on a normal close. The message shows for 2.3 seconds and then Home
	/// is restored.
	/// </summary>
	IEnumerator NoReward(){
		if(m_GameManager.currentPlayType == GameManager.PlayType.UI){
			if(isSetting){
				CloseSettings();
				isSetting = false;
			}else if(isStageMenu){
				CloseStage();
				isStageMenu = false;
			}else if(isBuildHouse){
				CloseHouseMenu();
				isBuildHouse = false;
			}else if(isShop){
				CloseShop();
				isShop = false;
			}else if(isUpgrade){
				CloseUpgrade();
				isUpgrade = false;
			}else if(isTip){
				CloseGoldHelpInfo();
				isTip = false;
			}else if(isItemInfoOpen){
				CloseItemInfo(itemInfoNum);
				itemInfoNum = 0;
				isItemInfoOpen = false;
			}else if(isQuit){
				CloseQuit();
			}else if(isPromotion){
				ClosePromotion();
			}else if(isSavingPage){
				CloseSavingCoinPage();
			}
		}
		yield return new WaitForEndOfFrame();
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
		yield return new WaitForSeconds (0.5f);
		blackScreen.SetActive(true);
		noCoinText.SetActive(true);
		noCoinText.animation.Play("OpenRewardAds");
		yield return new WaitForSeconds(2.3f);
		blackScreen.SetActive(false);
		noCoinText.SetActive(false);
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
	}

	public void HideBonusCoinStore(){
		bonusCoinUI.gameObject.SetActive(false);
	}

	public void HideSettings(){
		settingsButton.gameObject.SetActive (false);
	}

	public void ShowSettings(){
		settingsButton.gameObject.SetActive (true);
	}

	public void HideAchievement(){
		achievementButton.gameObject.SetActive(false);
	}

	public void ShowBonusCoinStore(){
		bonusCoinUI.gameObject.SetActive(true);
	}

	public void ShowAchievement(){
		achievementButton.gameObject.SetActive(true);
	}

	public void ShowPause(){
		pauseButton.gameObject.SetActive(true);
	}

	public void HidePause(){
		pauseButton.gameObject.SetActive(false);
	}
	
	public void HideShop(){
		shopButton.SetActive(false);
	}
	
	public void ShowShop(){
		shopButton.SetActive(true);
	}

	/// <summary>
	/// Only shows the text when ads are not removed; hiding is left to HideAdsText.
	/// </summary>
	public void SetAdsText(){
		if(!m_GameManager.isAdRemoved){
			noAdsText.SetActive(true);
		}
	}

	public void HideAdsText(){
		noAdsText.SetActive(false);
	}
}

/*
 * Drives a one-time guided tutorial as a chain of steps. Each step shows a focus effect, pointer
 * or info panel and then waits for a game event to call the next public method. The single live
 * instance is exposed through Instance, set in Awake. Steps move the game on through
 * CharacterManager, GameManager and IngameUIManager, and switch public lock flags that mark which
 * actions are allowed, while progress flags record finished steps. Delays run as coroutines or
 * Invoke started by method name, so renaming such a method breaks its step. TutorialEnd clears the
 * flags, unlocks everything and sets isPlay false, which stops Update.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tutorial: ObjectBase {
	
	/// <summary>
	/// Holds whichever Tutorial ran Awake last; it is read through Instance.
	/// </summary>
	private static Tutorial m_Instance;
		
	// Effects
	public SleepEffectObject focusEffect;
	public SleepEffectObject tutorialEffect;
	
	// Story
	public GameObject storyText;
	public GameObject storyAlpha;
	public GameObject character;
	
	// Indicators
	public GameObject upgradePointer;
	public GameObject buildPointer;
	public GameObject digPointer;
	/// <summary>
	/// Filled in Awake in the order upgrade, build, dig. PlayDigPointer depends on the dig pointer
	/// sitting at index 2.
	/// </summary>
	public GameObject[] pointers;
	
	// Welcome
	public GameObject mask;
	public GameObject welcomeText;
	
	// Informational Tutorial
	public GameObject coinPointer;
	public Transform bottomRight;
	public GameObject feverPointer;
	public GameObject feverText;
	public GameObject feverExpText;
	public GameObject okButton;
	public GameObject changeInfo;
	public GameObject hurdleInfo;
	public GameObject hurdlePointer;
	public GameObject staminaText;
	public GameObject staminaOKButton;
	public GameObject upgradeInfo;
	public GameObject upgradeMenuCloseButton;
	public GameObject[] upgradePointers;
	public GameObject upgradeClosePointer;
	public GameObject houseInfo;
	public GameObject bonusPointer;
	public GameObject bonusInfo;
	public GameObject quickPointer;
	public GameObject quickText;
	public GameObject quickOKButton;
	public GameObject rewardInfo;
	public GameObject tutorialHelmet;
	public GameObject itemText;
	public GameObject itemOKButton;
	public GameObject goodLuckText;
	public GameObject letsDigText;
	public Transform TopRight;
	
	// Masking
	public GameObject tutorialMask;
	public GameObject sleepMask;
	
	// Objects
	public UIButtonForStartDig digSign;
	
	/// <summary>
	/// Set by StartTutorial and cleared by TutorialEnd. Update does nothing while this is false.
	/// </summary>
	public bool isPlay = false;
	
	// During tutorial, limit user's control
	public bool isButtonLock = false;
	public bool isHurdleLock = false;
	public bool isCoinLock = false;
	public bool isFeverLock = false;
	public bool isDigLock = false;
	public bool isUpgradeLock = false;
	public bool isBuildLock = false;

	// Progress check
	public bool isFirstReadyToDig = false;
	public bool isFirstBlockBroken = false;
	public bool isFirstCoinSwiped = false;
	public bool isFirstFeverActivated = false;
	public bool isFirstFeverFinished = false;
	public bool isFirstChangedPosition = false;
	public bool isFirstHurdleRemoved = false;
	public bool isFirstSleep = false;
	public bool isFirstUpgradeMenuOpened = false;
	public bool isFirstUpgradeInfoClosed = false;
	public bool isFirstAllUpgraded = false;
	public bool isDuringFirstUpgrade = false;
	public bool isFirstBuiltFloor = false;
	public bool isFirstBonusInfo = false;
	
	// Variables
	bool isDigFocus = false;
	/// <summary>
	/// Update shows the close pointer once this is exactly 6 during the first upgrade.
	/// </summary>
	public int upgradeCount = 0;
	public int buttonCount = 0;
	/// <summary>
	/// Index of the upgrade pointer to show. ShowUpgradePointers turns the value 6 into index 5.
	/// </summary>
	public int upgradePointerCount = 0;
	
	public static Tutorial Instance
	{
		get { return m_Instance; }
	}
	
	void Awake()
	{
		m_Instance = this;
		
		pointers = new GameObject[] { upgradePointer, buildPointer, digPointer };
	}
	
	void Update()
	{
		if (!isPlay)
		{
			return;
		}
		
		if (isDuringFirstUpgrade)
		{
			// This check repeats every frame while the count stays 6, so ShowUpgradeClosePointer
			// runs again and again. The method itself guards its achievement with
			// isFirstAllUpgraded.
			if (upgradeCount == 6)
			{
				ShowUpgradeClosePointer();
			}
		}
	}
	
	public void StartTutorial()
	{
		isPlay = true;
		DigFocus();
		StartCoroutine("WaitForDigPointer");
		BlockButDig();
		FeverLock();
		
		// Keeps characters from wandering until TutorialEnd sets this back to true.
		CharacterManager.Instance.isMoveAround = false;
	}
	
	public void DigFocus()
	{
		digSign.focusEffect.transform.localPosition = new Vector3(0.7f, 0.2f, 0.09f);
		digSign.focusEffect.animation.Play("FocusEffect");
	}
	
	IEnumerator WaitForDigPointer()
	{
		yield return new WaitForSeconds(0.5f);
		
		PlayDigPointer();
		
		// The ready flag goes up 1.0 s after StartTutorial, 0.5 s after the dig pointer appears.
		yield return new WaitForSeconds(0.5f);
		
		isFirstReadyToDig = true;
	}
	
	public void Welcome()
	{
		mask.SetActive(true);
		welcomeText.SetActive(true);
	}
	
	public void PlayPointers()
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			pointers[i].gameObject.SetActive(true);
			pointers[i].animation.Play("Indicate");
		}
	}
	
	public void StopPointers()
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			pointers[i].animation.Stop();
			pointers[i].gameObject.SetActive(false);
		}
	}
	
	public void PlayDigPointer()
	{
		pointers[2].gameObject.SetActive(true);
		pointers[2].animation.Play("Indicate");
	}
	
	public void PauseForCoinTutorial()
	{
		// Show pointer
		digPointer.SetActive(false);
		
		// Show focus
		focusEffect.transform.localPosition = new Vector3(-1.5f, 0.0f, 0.09f);
		focusEffect.animation.Play("SmallFocus");
		
		// The coin pointer shows 0.5 s after the focus starts. Coin swiping stays locked until
		// FirstCoinSwiped.
		StartCoroutine("ShowCoinPointer");
		CoinLock();
	}
	
	IEnumerator ShowCoinPointer()
	{
		yield return new WaitForSeconds(0.5f);
		
		coinPointer.SetActive(true);
		coinPointer.animation.Play("PointCoins");
	}
	
	public void HideCoinPointer()
	{
		coinPointer.animation.Stop("PointCoins");
		coinPointer.SetActive(false);
		focusEffect.animation.Play("RemoveFocus");
	}
	
	public void SetFirstBlockBroken()
	{
		isFirstBlockBroken = true;
	}
	
	public void FirstCoinSwiped()
	{
		isFirstCoinSwiped = true;
		
		// Hide pointer
		HideCoinPointer();
		// Coin swiping is unlocked before the character resumes digging.
		CoinUnlock();

		// Resume
		CharacterManager.Instance.Resume();
		
		CharacterManager.Instance.isArrangeDirection = true;
		
		// Move
		CharacterManager.Instance.Dig();
	}
	
	public void PauseForFeverTutorial()
	{
		FeverUnlock();
		HideIndicators();
		
		// Swaps the scene focus and sleep mask for the UI-layer mask and effect.
		// FirstFeverActivated swaps them back.
		focusEffect.gameObject.SetActive(false);
		sleepMask.SetActive(false);
		
		tutorialMask.SetActive(true);
		tutorialEffect.gameObject.SetActive(true);
		// The effect is placed relative to the bottomRight anchor. For example, an anchor at (3.0,
		// -2.0) puts it at (2.74, -1.8, 0.09).
		tutorialEffect.transform.localPosition = new Vector3(bottomRight.transform.localPosition.x - 0.26f, bottomRight.transform.localPosition.y + 0.2f, 0.09f);
		
		tutorialEffect.animation.Play("FocusEffectUI");

		// Pointer
		feverPointer.SetActive(true);
		
		StartCoroutine("ShowFeverText");
	}
	
	IEnumerator ShowFeverText()
	{
		yield return new WaitForSeconds(0.5f);
		
		feverText.SetActive(true);
	}
	
	public void FirstFeverActivated()
	{
		isFirstFeverActivated = true;
		focusEffect.animation.Stop();
		
		feverText.SetActive(false);
		feverPointer.gameObject.SetActive(false);
		tutorialEffect.animation.Play("RemoveFocusUI");
		
		focusEffect.gameObject.SetActive(true);		
		sleepMask.SetActive(true);
		
		tutorialMask.SetActive(false);
		tutorialEffect.gameObject.SetActive(false);
	}
	
	public void PauseForFeverExplain()
	{
		// Show Focus
		focusEffect.transform.localPosition = new Vector3(-0.768f, 0.0f, 0.09f);
		focusEffect.animation.Play("SmallFocus");
		
		StartCoroutine("ShowFeverExpText");
		FeverLock();
	}
	
	IEnumerator ShowFeverExpText()
	{
		yield return new WaitForSeconds(0.5f);
		
		feverExpText.SetActive(true);
		
		yield return new WaitForSeconds(2.0f);
		
		okButton.SetActive(true);
	}
	
	public void FeverExplained()
	{
		// Sets the same flag that FirstFeverActivated sets.
		isFirstFeverActivated = true;
		
		// Resume
		focusEffect.animation.Play("RemoveFocus");
		feverExpText.SetActive(false);
		// The fever timer coroutine is started by name on the first character only.
		CharacterManager.Instance.characters[0].StartCoroutine("FeverModeTime");
		CharacterManager.Instance.Resume();
		CharacterManager.Instance.isArrangeDirection = true;
		
		// Move
		CharacterManager.Instance.Dig();
		
		FeverUnlock();
	}
	
	public void ChangePositionTutorial()
	{
		isFirstChangedPosition = true;
		focusEffect.transform.localPosition = new Vector3(-0.768f, 0.0f, 0.09f);
		focusEffect.animation.Play("SmallFocus");
		
		StartCoroutine("OpenChangeInfo");
		FeverLock();
	}
	
	IEnumerator OpenChangeInfo()
	{
		yield return new WaitForSeconds(0.5f);
		
		changeInfo.animation.Play("OpenInfo");
	}
	
	public void CloseChangeInfo()
	{
		changeInfo.animation.Play("CloseInfo");
		focusEffect.animation.Play("RemoveFocus");
		FeverUnlock();
	}
	
	public void HideIndicators()
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			pointers[i].SetActive(false);
		}
	}
	
	public void PlayHurdleTutorial()
	{
		// Show Focus
		focusEffect.transform.localPosition = new Vector3(1.5f, -1.0f, 0.09f);
		focusEffect.animation.Play("SmallFocus");
		
		hurdlePointer.SetActive(true);
		
		HurdleUnlock();
		FeverLock();
	}
	
	public void OpenHurdleInfo()
	{
		hurdleInfo.animation.Play("OpenHurdleInfo");
		hurdlePointer.SetActive(false);
	}
	
	public void CloseHurdleInfo()
	{
		isFirstHurdleRemoved = true;
		hurdleInfo.animation.Play("CloseHurdleInfo");
		focusEffect.animation.Play("RemoveFocus");
		ResumeGame();
		FeverUnlock();
		
		// The stamina step begins 1 s after the hurdle panel closes, while the game is running
		// again.
		StartCoroutine("StaminaTutorial");
	}
	
	IEnumerator StaminaTutorial()
	{
		yield return new WaitForSeconds(1.0f);
		
		FeverLock();
		// Show Focus
		focusEffect.transform.localPosition = new Vector3(0.0f, -0.9f, 0.09f);
		focusEffect.animation.Play("SmallFocus");
		
		yield return new WaitForSeconds(1.0f);
		
		staminaText.SetActive(true);
		
		// Stops the first character's sprite animation while the stamina text is up.
		CharacterManager.Instance.characters[0].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
		
		yield return new WaitForSeconds(1.5f);
		
		// Set 3.5 s after StaminaTutorial begins, just before the OK button appears.
		isFirstSleep = true;
		
		staminaOKButton.SetActive(true);
	}
	
	public void EndStaminaTutorial()
	{
		focusEffect.animation.Play("RemoveFocus");
		staminaText.SetActive(false);
		staminaOKButton.SetActive(false);

		// Sleep is looked up by name and runs 0.5 s later, after the focus starts clearing.
		Invoke("Sleep", 0.5f);
	}
	
	public void Sleep()
	{
		CharacterManager.Instance.StartCoroutine("Stop");
		FeverUnlock();
	}
	
	public void PlayUpgradeTutorial()
	{
		// Show Focus
		focusEffect.transform.localPosition = new Vector3(-2.75f, 0.0f, 0.09f);
		focusEffect.animation.Play("FocusEffect");
		
		upgradePointer.SetActive(true);
		
		BlockButUpgrade();
	}
	
	public void OpenUpgradeInfo()
	{
		upgradeInfo.animation.Play("OpenUpgradeInfo");
		upgradeMenuCloseButton.SetActive(false);
		focusEffect.animation.Play("RemoveFocus");
		upgradePointer.SetActive(false);
		
		// Sets coins to exactly 30 for the upgrade step, replacing the current balance.
		GameManager.coin = 30;
		IngameUIManager.Instance.SetCoin(GameManager.coin);
	}
	
	public void ShowUpgradePointers()
	{
		isFirstUpgradeInfoClosed = true;
		isDuringFirstUpgrade = true;
		upgradeMenuCloseButton.SetActive(true);
		
		// Below 6, upgradePointers needs more than upgradePointerCount entries. At 6, index 5 is
		// shown again.
		if (Instance.upgradePointerCount != 6)
		{
			upgradePointers[upgradePointerCount].gameObject.SetActive(true);
		}
		else
		{
			upgradePointers[upgradePointerCount - 1].gameObject.SetActive(true);
		}
	}
	
	public void HideUpgradePointers()
	{
		for (int i = 0; i < upgradePointers.Length; i++)
		{
			upgradePointers[i].gameObject.SetActive(false);
		}
	}
	
	public void ShowUpgradeClosePointer()
	{
		HideUpgradePointers();
		
		upgradeClosePointer.SetActive(true);
		
		// Counts the achievement only once per tutorial run, even though Update keeps calling this
		// method.
		if (!isFirstAllUpgraded)
		{
			GameCenterManager.Increment(GameCenterManager.AchievementName.FirstUpgrade, 1);
		}
		
		isFirstAllUpgraded = true;
	}
	
	public void HideUpgradeClosePointer()
	{
		upgradeClosePointer.SetActive(false);
	}
	
	public void CloseUpgrade()
	{
		isDuringFirstUpgrade = false;
		HideUpgradeClosePointer();
		
		// Closing the upgrade menu leads straight into the quick step.
		PlayQuickTutorial();
	}
	
	public void PlayQuickTutorial()
	{
		focusEffect.gameObject.SetActive(false);		
		sleepMask.SetActive(false);
		
		tutorialMask.SetActive(true);
		tutorialEffect.gameObject.SetActive(true);
		// Placed relative to the TopRight anchor, 0.16 left of it and 1.05 below it.
		tutorialEffect.transform.localPosition = new Vector3(TopRight.localPosition.x - 0.16f, TopRight.localPosition.y - 1.05f,
		                                                     0.09f);
		tutorialEffect.animation.Play("FocusEffectUI");
		
		StartCoroutine("QuickTutorial");
	}
	
	IEnumerator QuickTutorial()
	{
		yield return new WaitForSeconds(0.5f);
		
		quickText.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		quickOKButton.SetActive(true);
	}
	
	public void EndQuickTutorial()
	{
		quickText.SetActive(false);
		quickOKButton.SetActive(false);
		
		tutorialEffect.animation.Play("RemoveFocusUI");
		
		focusEffect.gameObject.SetActive(true);		
		sleepMask.SetActive(true);
		
		tutorialMask.SetActive(false);
		tutorialEffect.gameObject.SetActive(false);
		
		// The story step starts only after the quick-step UI is torn down and the scene focus is
		// restored.
		StartCoroutine("PlayBuildStoryTutorial");
	}
	
	IEnumerator PlayBuildStoryTutorial()
	{
		// The play type stays UI for the 17 s story plus the 1 s fade, then returns to Home before
		// the build step.
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
		IngameUIManager.Instance.PlayStory();
		character.SetActive(true);
		IngameUIManager.Instance.blackScreen.SetActive(true);
		storyAlpha.animation.Play("OpenStoryAlpha");
		yield return new WaitForSeconds(17.0f);
		storyText.SetActive(false);
		storyAlpha.animation.Play("CloseStoryAlpha");
		yield return new WaitForSeconds(1.0f);
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
		character.SetActive(false);
		IngameUIManager.Instance.blackScreen.SetActive(false);

		PlayBuildTutorial();
	}
	
	public void PlayBuildTutorial()
	{
		buildPointer.SetActive(true);
		focusEffect.transform.localPosition = new Vector3(-0.75f, 0.5f, 0.09f);
		focusEffect.animation.Play("FocusEffect");
		
		BlockButBuild();
	}
	
	public void OpenHouseInfo()
	{
		buildPointer.SetActive(false);
		houseInfo.animation.Play("OpenHouseInfo");
		
		focusEffect.animation.Play("RemoveFocus");
	}
	
	public void CloseHouseInfo()
	{
		houseInfo.animation.Stop();
		houseInfo.SetActive(false);
		
		// Closing the house panel is what grants the gold for building.
		GiveGold();
	}
	
	public void GiveGold()
	{
		// Adds 100 to the balance rather than setting it.
		GameManager.coin += 100;
		
		IngameUIManager.Instance.SetCoin(GameManager.coin);
		IngameUIManager.Instance.SetHouseMenu();
		
		UIHouseMenu.Instance.SetDisableBlock();
	}
	
	public void PlayBonusTutorial()
	{
		StartCoroutine("BonusTutorial");
	}
	
	IEnumerator BonusTutorial()
	{
		// The FirstBuild achievement and the bonus panel come 2 s after this step starts. BlockAll
		// then locks dig, upgrade and build.
		yield return new WaitForSeconds(2.0f);
		
		GameCenterManager.Increment(GameCenterManager.AchievementName.FirstBuild, 1);
		
		bonusPointer.SetActive(true);
		focusEffect.transform.localPosition = new Vector3(TopRight.localPosition.x + 0.75f, TopRight.localPosition.y + 6.0f, 0.09f);
		focusEffect.animation.Play("FocusEffect");
		
		OpenBonusInfo();
		
		BlockAll();
	}
	
	public void OpenRewardInfo()
	{
		rewardInfo.animation.Play("OpenHurdleInfo");
	}
	
	public void CloseRewardInfo()
	{
		rewardInfo.animation.Play("CloseHurdleInfo");
	}
	
	public void OpenBonusInfo()
	{
		bonusInfo.animation.Play("OpenBonusInfo");
	}
	
	public void CloseBonusInfo()
	{
		bonusInfo.SetActive(false);
		bonusPointer.SetActive(false);
		focusEffect.animation.Play("RemoveFocus");
		
		PlayItemTutorial();
	}
	
	public void PlayItemTutorial()
	{
		// Put up helmet on tutorial sign
		tutorialHelmet.SetActive(true);
		
		// High Focus
		focusEffect.transform.localPosition = new Vector3(-0.768f, 5.0f, 0.09f);
		focusEffect.animation.Play("SmallFocus");

		StartCoroutine("ItemTutorial");
	}
	
	IEnumerator ItemTutorial()
	{
		// The reward panel reuses the hurdle panel's open animation.
		OpenRewardInfo();
		
		yield return new WaitForSeconds(0.5f);
		
		itemText.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		itemOKButton.SetActive(true);
	}
	
	public void EndItemTutorial()
	{
		itemText.SetActive(false);
		itemOKButton.SetActive(false);
		
		GoodLuck();
	}
	
	public void GoodLuck()
	{
		goodLuckText.SetActive(true);
		StartCoroutine("TutorialEnd");
	}
	
	IEnumerator TutorialEnd()
	{
		yield return new WaitForSeconds(1.5f);
		
		goodLuckText.SetActive(false);
		letsDigText.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		letsDigText.SetActive(false);
		focusEffect.animation.Play("RemoveFocus");
		
		yield return new WaitForSeconds(0.5f);
		
		UnblockAll();
		ButtonUnlock();
		
		// Clears the lock and progress flags before the tutorial is marked finished.
		AllBoolFalse();
		
		// Uses the world position, unlike the local positions set by each step.
		focusEffect.transform.position = new Vector3(0.0f, 0.0f, 0.09f);
		
		GameManager.tutCount++;
		
		CharacterManager.Instance.isMoveAround = true;
		isPlay = false;
		
		GameCenterManager.Increment(GameCenterManager.AchievementName.Tutorial, 1);
		AnalyzeManager.retention(AnalyzeManager.CategoryType.GamePlay,
		                         AnalyzeManager.ActionType.tutorialEnd);
	}
	
	public void AllBoolFalse()
	{
		isButtonLock = false;
		isHurdleLock = false;
		isCoinLock = false;
		isFeverLock = false;
		isDigLock = false;
		isUpgradeLock = false;
		isBuildLock = false;
		
		// Progress check
		isFirstReadyToDig = false;
		isFirstBlockBroken = false;
		isFirstCoinSwiped = false;
		isFirstFeverActivated = false;
		isFirstChangedPosition = false;
		isFirstHurdleRemoved = false;
		isFirstSleep = false;
		isFirstUpgradeMenuOpened = false;
		isFirstUpgradeInfoClosed = false;
		isFirstAllUpgraded = false;
		isDuringFirstUpgrade = false;
		isFirstBuiltFloor = false;
		isFirstBonusInfo = false;
	}
	
	/// <summary>
	/// These helpers set the dig, upgrade and build locks together, leaving at most one of them
	/// unlocked.
	/// </summary>
	public void BlockButDig()
	{
		isDigLock = false;
		isUpgradeLock = true;
		isBuildLock = true;
	}
	
	public void BlockButUpgrade()
	{
		isDigLock = true;
		isUpgradeLock = false;
		isBuildLock = true;
	}
	
	public void BlockButBuild()
	{
		isDigLock = true;
		isUpgradeLock = true;
		isBuildLock = false;
	}
	
	public void BlockAll()
	{
		isDigLock = true;
		isUpgradeLock = true;
		isBuildLock = true;
	}
	
	public void UnblockAll()
	{
		isDigLock = false;
		isUpgradeLock = false;
		isBuildLock = false;
	}
	
	public void ButtonLock()
	{
		isButtonLock = true;
	}
	
	public void ButtonUnlock()
	{
		isButtonLock = false;
	}
	
	public void HurdleLock()
	{
		isHurdleLock = true;
	}
	
	public void HurdleUnlock()
	{
		isHurdleLock = false;
	}
	
	public void CoinLock()
	{
		isCoinLock = true;
	}
	
	public void CoinUnlock()
	{
		isCoinLock = false;
	}
	
	public void FeverLock()
	{
		isFeverLock = true;
	}
	
	public void FeverUnlock()
	{
		isFeverLock = false;
	}
	
	IEnumerator WaitForResume()
	{
		yield return new WaitForSeconds(0.5f);
		
		ResumeGame();
	}
	
	public void ResumeGame()
	{
		CharacterManager.Instance.Resume();
	}
	
	/// <summary>
	/// Holds play type Block for 0.5 s. Unblock then sets UI, not whatever type was in use before.
	/// </summary>
	public void Block()
	{
		GameManager.Instance.currentPlayType = GameManager.PlayType.Block;
		
		StartCoroutine("Unblock");
	}
	
	IEnumerator Unblock()
	{
		yield return new WaitForSeconds(0.5f);
		
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
	}
}

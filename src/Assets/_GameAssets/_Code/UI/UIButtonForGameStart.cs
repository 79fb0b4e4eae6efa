/*
 * Starts a play session from the title screen. OnPress acts only in UI play type with no splash
 * showing. It switches to Block play type, builds the house for the saved stage and floor, and
 * refreshes menus, theme, bonuses and costumes. It then sets up or dismisses the tutorial. Last,
 * it launches HideMain, which over about two seconds clears the title, fades the mask out, walks
 * the characters in, shows the day and switches to Home play type.
 */
using System.Collections;
using UnityEngine;

public class UIButtonForGameStart : UIButton
{
	public Animation bg;

	public Animation title;

	public Animation startbtn;

	public Transform mainScreen;

	private int m_stage;

	private int m_floor;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		// Switching to Block right away makes a second press fail this check, so the start
		// sequence runs once.
		if (press && GameManager.Instance.currentPlayType == GameManager.PlayType.UI && !IngameUIManager.Instance.isSplashOn)
		{
			Resources.UnloadUnusedAssets();
			GameManager.Instance.currentPlayType = GameManager.PlayType.Block;
			IngameUIManager.Instance.gameEndMask.Stop();
			IngameUIManager.Instance.gameEndMask.Play("alphaOn2.0");
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			m_stage = GameManager.stage;
			// Stage is 1-based, so stage 1 reads stageFloors[0], and the float value is truncated
			// to an int floor.
			m_floor = (int)GameManager.stageFloors[m_stage - 1];
			GameManager.Instance.SetFloor(m_floor);
			HouseManager.Instance.MakeHouse(m_stage, m_floor, false);
			LanguageSetter.Instance.SetLanguage();
			IngameUIManager.Instance.SetHouseMenu();
			ThemeManager.Instance.Set();
			IngameUIManager.Instance.SetStage();
			IngameUIManager.Instance.SetPanel();
			IngameUIManager.Instance.SetQuickButton();
			IngameUIManager.Instance.SetAdsText();
			GameManager.Instance.SetItemEffect();
			CharacterAnimation.Instance.SetCostume();
			IngameUIManager.Instance.isStartNext = true;
			// Assumes stageFloors and stageBonus hold at least four entries and characters at
			// least three. Only stages with floors above zero get their bonus set.
			for (int i = 0; i < 4; i++)
			{
				if (GameManager.stageFloors[i] > 0.0)
				{
					IngameUIManager.Instance.stageBonus[i].Set();
				}
			}
			for (int j = 0; j < 3; j++)
			{
				CharacterManager.Instance.characters[j].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
			}
			// A tutorial count below 1 resets the stage and locks buttons for the tutorial;
			// otherwise the tutorial object is switched off.
			if (GameManager.tutCount < 1)
			{
				GameManager.Instance.StageReset();
				Tutorial.Instance.ButtonLock();
			}
			else
			{
				Tutorial.Instance.isPlay = false;
				Tutorial.Instance.gameObject.SetActive(false);
			}
			// The coroutine is started by name, so HideMain must keep this exact method name.
			StartCoroutine("HideMain");
		}
	}

	private IEnumerator HideMain()
	{
		// Moves the main screen far out of view; the mainScreen object itself is only disabled at
		// the end.
		IngameUIManager.Instance.mainScreenUI.localPosition = new Vector3(999f, 999f, 999f);
		IngameUIManager.Instance.gameEndMask.Stop();
		IngameUIManager.Instance.HideCharacterStaminas();
		IngameUIManager.Instance.gameEndMask.Play("alphaOff2.0");
		IngameUIManager.Instance.BackgroundRise();
		IngameUIManager.Instance.sun.gameObject.SetActive(true);
		IngameUIManager.Instance.sunRise.Play("SunRise");
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < CharacterManager.Instance.characters.Length; i++)
		{
			CharacterManager.Instance.characters[i].characterImage.animation.Play("WalkIn");
		}
		CharacterManager.Instance.animation.Play("CharacterWalkIn");
		IngameUIManager.Instance.dayText.Set(GameManager.day);
		yield return new WaitForSeconds(1f);
		for (int j = 0; j < CharacterManager.Instance.characters.Length; j++)
		{
			CharacterManager.Instance.characters[j].characterImage.animation.Stop("WalkIn");
			// After WalkIn stops, each character image's rotation is set back to zero.
			CharacterManager.Instance.characters[j].characterImage.transform.eulerAngles = Vector3.zero;
		}
		if (GameManager.tutCount == 0)
		{
			GameManager.Instance.PlayTutorial();
		}
		else
		{
			CharacterManager.Instance.isMoveAround = true;
			IngameUIManager.Instance.SetItem();
		}
		// Home is set only after both waits, so buttons that need Home play type stay inactive
		// during the intro.
		GameManager.Instance.currentPlayType = GameManager.PlayType.Home;
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen awake during play.
		UnityEngine.Screen.sleepTimeout = -1;
		GameManager.Instance.isGameStarted = true;
		mainScreen.gameObject.SetActive(false);
		IGAWorksManager.GetClientPendingRewardItems();
	}
}

/*
 * Upgrade button for one character property, active only in UI play type. During the tutorial,
 * buttons respond only in the order set by upgradePointerCount, each works once, and each upgrade
 * blocks the slot it just used. Outside the tutorial, a press buys the upgrade with coins and
 * refreshes the coin, upgrade and quick-button displays. SetPrice gives the coin price from the
 * character's current stat.
 */
using UnityEngine;

public class UIButtonForUpgradeOption : UIButton
{
	public Transform pointer;

	public int characterType;

	public int propertyType;

	public int price;

	public int number;

	/// <summary>
	/// Set after this button's tutorial upgrade and never cleared here, so each button upgrades
	/// only once during the tutorial.
	/// </summary>
	private bool isDuringUpgradeTutorial;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType != GameManager.PlayType.UI)
		{
			return;
		}
		if (press)
		{
			// number must equal upgradePointerCount, so only the button the pointer marks
			// responds.
			if (Tutorial.Instance.isPlay && Tutorial.Instance.isFirstUpgradeInfoClosed && !Tutorial.Instance.isFirstAllUpgraded && !isDuringUpgradeTutorial && number == Tutorial.Instance.upgradePointerCount)
			{
				price = SetPrice(characterType, propertyType);
				if (GameManager.coin >= price)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveUpgrade, true);
					base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					IngameUIManager.Instance.UpgradeProperty(characterType, propertyType);
					GameManager.coin -= price;
					Tutorial.Instance.upgradeCount++;
					if (Tutorial.Instance.upgradePointerCount < 6)
					{
						Tutorial.Instance.upgradePointerCount++;
						Tutorial.Instance.ShowUpgradePointers();
						// Trace: pointer 0 to 1 (odd) blocks the power slot of content 0; 1 to 2
						// (even) blocks its stamina slot and moves on to content 1. Advancing
						// stops at a pointer count of 6.
						if (Tutorial.Instance.upgradePointerCount % 2 == 0)
						{
							IngameUIManager.Instance.upgradeContents[Tutorial.Instance.buttonCount].staminaDisableBlock.gameObject.SetActive(true);
							Tutorial.Instance.buttonCount++;
						}
						else
						{
							IngameUIManager.Instance.upgradeContents[Tutorial.Instance.buttonCount].powerDisableBlock.gameObject.SetActive(true);
						}
					}
					pointer.gameObject.SetActive(false);
					isDuringUpgradeTutorial = true;
				}
			}
			if (!Tutorial.Instance.isPlay)
			{
				price = SetPrice(characterType, propertyType);
				if (GameManager.coin >= price)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveUpgrade, true);
					base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					IngameUIManager.Instance.UpgradeProperty(characterType, propertyType);
					GameManager.coin -= price;
					IngameUIManager.Instance.SetCoin(GameManager.coin);
					IngameUIManager.Instance.checkUpgradeCoin();
					IngameUIManager.Instance.checkAvilAlter();
					IngameUIManager.Instance.SetQuickButton();
				}
			}
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Price is five times the stat squared, truncated, read from the character at this component's
	/// characterType: a power of 3 costs 45. Property types other than 0 and 1 cost 0.
	/// </summary>
	public int SetPrice(int charType, int propType)
	{
		int result = 0;
		switch (propType)
		{
		case 0:
			result = (int)(CharacterManager.Instance.characters[characterType].info.power * CharacterManager.Instance.characters[characterType].info.power * 5f);
			break;
		case 1:
			result = (int)(CharacterManager.Instance.characters[characterType].info.stamina * CharacterManager.Instance.characters[characterType].info.stamina * 5f);
			break;
		}
		return result;
	}
}

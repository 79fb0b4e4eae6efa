/*
 * Tutorial confirmation button whose press ends whichever tutorial step is showing, chosen from
 * the tutorial flags.
 */
using UnityEngine;

public class UIButtonForOKButton : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			// With tutCount 0, the fever explanation ends before the first sleep and the stamina
			// tutorial after it. Otherwise the quick tutorial ends until a floor is built, and
			// after that the item tutorial ends.
			if (GameManager.tutCount == 0)
			{
				if (!Tutorial.Instance.isFirstSleep)
				{
					Tutorial.Instance.FeverExplained();
					Tutorial.Instance.isFirstFeverFinished = true;
				}
				else
				{
					Tutorial.Instance.EndStaminaTutorial();
				}
			}
			else if (!Tutorial.Instance.isFirstBuiltFloor)
			{
				Tutorial.Instance.EndQuickTutorial();
			}
			else
			{
				Tutorial.Instance.EndItemTutorial();
			}
			base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}

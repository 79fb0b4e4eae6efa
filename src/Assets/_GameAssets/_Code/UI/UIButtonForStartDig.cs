/*
 * Starts digging from Home play type, and switching to Dig makes later presses fail the Home
 * check. In the tutorial it acts only when digging is unlocked and the ready flag is set. It then
 * starts the tutorial dig and stops the pointers without counting a play. Otherwise it increments
 * playCount and starts a normal dig.
 */
using UnityEngine;

public class UIButtonForStartDig : UIButton
{
	public GameObject UIFever;

	public SleepEffectObject focusEffect;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType == GameManager.PlayType.Home && press)
		{
			if (Tutorial.Instance.isPlay)
			{
				if (!Tutorial.Instance.isDigLock && Tutorial.Instance.isFirstReadyToDig)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.StartDig, true);
					GameManager.Instance.currentPlayType = GameManager.PlayType.Dig;
					UIFever.transform.animation.Play("OpenFeverButton");
					CharacterManager.Instance.StartTutorialDig();
					Tutorial.Instance.StopPointers();
				}
			}
			else
			{
				AudioManager.Instance.PlaySFX(AudioManager.SFXType.StartDig, true);
				GameManager.Instance.currentPlayType = GameManager.PlayType.Dig;
				GameManager.playCount++;
				UIFever.transform.animation.Play("OpenFeverButton");
				CharacterManager.Instance.StartDig();
			}
		}
	}
}

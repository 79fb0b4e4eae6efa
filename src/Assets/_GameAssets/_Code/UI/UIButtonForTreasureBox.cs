/*
 * Breakable treasure box: each press plays a touch sound and each release counts as a click.
 */
using UnityEngine;

public class UIButtonForTreasureBox : UIButton
{
	public BonusObject cachedBonusObject;

	private int clickCount;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchBox, true);
		}
		else if (clickCount > 2)
		{
			// Releases one to three raise clickCount and drop coins. The fourth release breaks the
			// box: it resets the count, spawns the reward, counts the break and deactivates the
			// bonus object.
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.BoxDestroy, true);
			clickCount = 0;
			// A truncated random value up to the stage number is the crystal count. Zero gives the
			// larger coin call and no crystals.
			int crystalCount = (int)Util.RandFloat(0f, GameManager.stage);
			if (crystalCount == 0)
			{
				CoinManager.Instance.SetCoin(5, 1, cachedBonusObject.cachedTransform.position);
			}
			else
			{
				CoinManager.Instance.SetCoin(2, 1, cachedBonusObject.cachedTransform.position);
				CrystalManager.Instance.SetCrystal(crystalCount, cachedBonusObject.cachedTransform.position);
			}
			CharacterManager.Instance.breakBoxCount++;
			cachedBonusObject.SetState(ObjectBase.ObjectState.Inactive);
		}
		else
		{
			clickCount++;
			CoinManager.Instance.SetCoin(2, 1, cachedBonusObject.cachedTransform.position);
			cachedBonusObject.Click();
		}
	}
}

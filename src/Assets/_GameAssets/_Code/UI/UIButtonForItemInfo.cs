/*
 * Item icon that toggles an info panel. Presses pass only in Home play type or while a panel is
 * already open. Outside the tutorial, a press opens info for itemId and raises the sprite's
 * sorting order to 8. If a panel is already open, the press closes it, puts the order back to 4
 * and replays Float.
 */
using UnityEngine;

public class UIButtonForItemInfo : UIButton
{
	public int itemId;

	public bool isOpen;

	public SpriteRenderer itemSprite;

	private void Awake()
	{
		itemSprite = base.transform.GetComponent<SpriteRenderer>();
	}

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType != GameManager.PlayType.Home && !IngameUIManager.Instance.isItemInfoOpen)
		{
			return;
		}
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			if (!Tutorial.Instance.isPlay)
			{
				if (!IngameUIManager.Instance.isItemInfoOpen)
				{
					IngameUIManager.Instance.OpenItemInfo(itemId);
					IngameUIManager.Instance.itemInfoNum = itemId;
					IngameUIManager.Instance.isItemInfoOpen = true;
					itemSprite.sortingOrder = 8;
				}
				else
				{
					IngameUIManager.Instance.CloseItemInfo(itemId);
					IngameUIManager.Instance.isItemInfoOpen = false;
					itemSprite.sortingOrder = 4;
					base.animation.Play("Float");
				}
			}
		}
	}
}

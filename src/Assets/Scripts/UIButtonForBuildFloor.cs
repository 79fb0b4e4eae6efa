/*
 * Buys the next floor when pressed in UI play type. If the next floor is within the maximum and
 * the coin balance covers its price, it deducts the coins, switches to Block play type and starts
 * building. A failed check changes nothing except the tutorial's first-built-floor flag, which is
 * set by any press during the tutorial.
 */
using UnityEngine;

public class UIButtonForBuildFloor : UIButton
{
	private int m_nextFloor;
	private int m_price;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(press)
			{
				if(Tutorial.Instance.isPlay && !Tutorial.Instance.isFirstBuiltFloor)
				{
					Tutorial.Instance.isFirstBuiltFloor = true;
				}
				
				m_nextFloor = GameManager.nextFloor;
				
				// Example: with nextFloor 5 and maxFloors 5 the build goes ahead, but nextFloor 6
				// does not.
				if(m_nextFloor <= GameManager.maxFloors)
				{
					m_price = GameManager.nextFloorPrice;
				
					if(GameManager.coin >= m_price)
					{
						AudioManager.Instance.PlaySFX(AudioManager.SFXType.BuildHouse);
						GameManager.Instance.currentPlayType = GameManager.PlayType.Block;
						GameManager.coin -= m_price;
						IngameUIManager.Instance.SetCoin(GameManager.coin);
						
						IngameUIManager.Instance.SetQuickButton();
						IngameUIManager.Instance.StartBuildFloor(m_nextFloor);
					}
				}
			}
		}
	}
}

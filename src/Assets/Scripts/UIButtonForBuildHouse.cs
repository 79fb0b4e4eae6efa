/*
 * Opens the house menu from Home when fewer than the maximum floors are built. The base press
 * handling also runs only in Home. During the tutorial, a press may first open the house info, and
 * the build lock blocks the menu. Outside the tutorial, the press also sets the build-house flag.
 */
using UnityEngine;

public class UIButtonForBuildHouse : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.Home)
		{
			base.OnPress(press, startPos);
		
			if(press)
			{
				if(Tutorial.Instance.isPlay && !Tutorial.Instance.isFirstBuiltFloor && !Tutorial.Instance.isBuildLock)
				{
					Tutorial.Instance.OpenHouseInfo();
				}
				
				if(!Tutorial.Instance.isPlay || !Tutorial.Instance.isBuildLock)
				{
					if(GameManager.currentFloor < GameManager.maxFloors)
					{
						IngameUIManager.Instance.OpenHouseMenu();
						
						if(!Tutorial.Instance.isPlay)
						{
							IngameUIManager.Instance.isBuildHouse = true;
						}
					}
				}
			}
		}
	}
}

/*
 * On release in UI play type, selects this button's stage if it is unlocked and not already
 * current.
 */
using UnityEngine;

public class UIButtonForChangeStage : UIButton
{
	public int stage = 1;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(!press)
			{
				// Stage 1 is always open. Stage n checks unlockedStages[n-2], so stage 3 reads
				// index 1.
				if(stage == 1 || GameManager.unlockedStages[stage - 2])
				{
					if(stage != GameManager.stage)
					{
						IngameUIManager.Instance.SelectStage(stage);
					}
				}
			}
		}
	}
}

/*
 * In UI play type, a press starts the EnterStage coroutine on the UI manager by name.
 */
using UnityEngine;

public class UIButtonForEnterStage : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.UI)
		{
			if(press)
			{
				IngameUIManager.Instance.StartCoroutine("EnterStage");
			}
		}
	}
}

/*
 * Resets the stage on press, but only in Home play type.
 */
using UnityEngine;

public class UIButtonForStageReset : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType == GameManager.PlayType.Home && press)
		{
			GameManager.Instance.StageReset();
		}
	}
}

/*
 * Shows the change and move speed levels, each priced at five times the level. It reports Speed5
 * achievement progress when both levels are at least 5.
 */
using UnityEngine;

public class UIUpgradeSpeed : ObjectBase {

	public TextMesh changeSpeedText;
	public TextMesh changeSpeedPriceText;
	public TextMesh moveSpeedText;
	public TextMesh moveSpeedPriceText;
	
	public float changePrice;
	public float movePrice;
	
	public Transform changeSpeedDisable;
	public Transform moveSpeedDisable;
	
	public Transform changeAlter;
	public Transform moveAlter;
	
	public void Set(float changeSpeed, float moveSpeed) {
		changeSpeedText.text = "Change " + changeSpeed;
		changePrice = changeSpeed * 5;
		changeSpeedPriceText.text = "x" + changePrice;

		moveSpeedText.text = "Move " + moveSpeed;
		movePrice = moveSpeed * 5;
		moveSpeedPriceText.text = "x" + movePrice;
		
		// Increment runs on every Set call while both levels are 5 or more, not only the first
		// time.
		if(changeSpeed >= 5 && moveSpeed >= 5) {
			GameCenterManager.Increment(GameCenterManager.AchievementName.Speed5, 1);
		}
	}
}

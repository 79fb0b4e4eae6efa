/*
 * Sets the bar's x scale to stamina, clamping negatives to 0 with no upper clamp.
 */
using UnityEngine;

public class UIStaminaBar : ObjectBase {

	public void Set(float stamina) {
		if(stamina >= 0f) {
			cachedTransform.localScale = new Vector3(stamina, 1f, 1f);
		}
		else {
			cachedTransform.localScale = new Vector3(0f, 1f, 1f);
		}
	}
}

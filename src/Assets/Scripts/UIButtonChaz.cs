/*
 * Each press event raises the text's alpha by 0.01, capped at 0.05, without calling the base
 * handler.
 */
using UnityEngine;

public class UIButtonChaz : UIButton {
	public TextMesh tm;
	public override void OnPress(bool press, Vector2 startPos)
	{
		Color tempC = tm.color;
		tempC.a = Mathf.Clamp(tempC.a + 0.01f, 0f, 0.05f);
		tm.color = tempC;
	}
}

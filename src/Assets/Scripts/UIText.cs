/*
 * Draws a digit string one sprite per slot, hiding unused slots and dropping extra digits. A
 * non-digit character makes int.Parse throw.
 */
using UnityEngine;

public class UIText : ObjectBase {

	public SpriteTextObject[] textObjects;
	public Sprite[] numberSprite;
	
	public void Set(string number) {
		for(int i = 0; i < textObjects.Length; i++) {
			if(i < number.Length) {
				string digit = number[i].ToString();
				textObjects[i].SetState(ObjectState.Active);
				textObjects[i].cachedSpriteRenderer.sprite = numberSprite[int.Parse(digit)];
			}
			else {
				textObjects[i].SetState(ObjectState.Inactive);
			}
		}
	}
}

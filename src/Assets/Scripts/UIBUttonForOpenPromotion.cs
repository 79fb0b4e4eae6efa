/*
 * On press down, plays a click, opens the promotion panel over a black screen, closes the shop and
 * switches to UI play. The button shrinks while pressed and returns to full size on release.
 */
using UnityEngine;
using System.Collections;

public class UIBUttonForOpenPromotion : UIButton {

	public override void OnPress (bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			IngameUIManager.Instance.OpenPromotion();
			IngameUIManager.Instance.CloseShop();
			IngameUIManager.Instance.blackScreen.SetActive(true);
			GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
			// Sets the UI play type again 0.5 s later, looking the coroutine up by name.
			StartCoroutine("WaitUI");

			transform.localScale = new Vector3(0.22f, 0.22f, 0.22f); 
		}
		else
		{
			transform.localScale = new Vector3(0.32f, 0.32f, 0.32f); 
		}
	}
	
	IEnumerator WaitUI()
	{
		yield return new WaitForSeconds(0.5f);
		GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
	}
}

/*
 * Runs the end-of-game sequence. Set fills the summary from GameManager's counters and starts
 * EndScreen, which fades the shared end mask, shows the result panel with the stage background and
 * walking characters, then swaps to credits and thanks. It then saves and chains into MainScreen,
 * which fades out and loads scene 0. Panels are shown by moving them to the local origin and
 * hidden by moving them to (999, 999).
 */
using UnityEngine;
using System.Collections;

public class UIEndScreen : ObjectBase {

	public Transform[]	endCharacters;
	public Sprite[]		endLookSprites;
	public Animation	endCharacter;
	public TextMesh		summaryText;
	public Transform	result;
	public Transform	credits;
	public Transform	thanks;
	public SpriteRenderer endBg;

	public void Set() {

		summaryText.text = "Day : " + GameManager.day + "\n" +
								"Box : " + GameManager.breakBox + "\n" +
								"Block : " + GameManager.breakBlock + "\n" +
								"Line : " + GameManager.breakLine + "\n" +
								"Monster : " + GameManager.breakMonster;
		// The coroutine is started by name, so this string must match the method name exactly.
		StartCoroutine("EndScreen");
	}
	IEnumerator EndScreen() {
		yield return new WaitForSeconds(2f);
		IngameUIManager.Instance.gameEndMask.Stop();
		IngameUIManager.Instance.gameEndMask.Play("alphaOn2.0");
		yield return new WaitForSeconds(1.1f); 

		// stage is one-based, so stage 1 picks BackgroundImage[0].
		endBg.sprite = ThemeManager.Instance.BackgroundImage[GameManager.stage - 1];
		cachedTransform.localPosition = Vector3.zero;
		result.localPosition = Vector2.zero;

		IngameUIManager.Instance.gameEndMask.Stop();
        IngameUIManager.Instance.gameEndMask.Play("alphaOff2.0");
		endCharacter.Stop();
		endCharacter.Play("EndingCharacter");
		
		// Only the first three entries are used, so endCharacters and endLookSprites each need at
		// least three.
		for(int i = 0; i < 3; i++) {
			endCharacters[i].animation.Play("WalkIn");
		}
		yield return new WaitForSeconds(6f);
		for(int i = 0; i < 3; i++) {
			endCharacters[i].animation.Stop("WalkIn");
			// Rotation is zeroed after WalkIn stops, before the look sprites are swapped in.
			endCharacters[i].transform.eulerAngles = Vector3.zero;
		}
		yield return new WaitForSeconds(1.5f);
		for(int i = 0; i < 3; i++) {
			endCharacters[i].GetComponent<SpriteRenderer>().sprite = endLookSprites[i];
		}
		result.localPosition = new Vector2(999f, 999f);
		credits.localPosition = Vector2.zero;
		yield return new WaitForSeconds(4f);
		credits.localPosition = new Vector2(999f, 999f);
		thanks.localPosition = Vector2.zero;
		yield return new WaitForSeconds(4f);

		
		// Progress is saved before the scene reload.
		GameManager.Instance.SaveData();
		StartCoroutine("MainScreen");
	}
	IEnumerator MainScreen() {
		GameManager.Instance.currentPlayType = GameManager.PlayType.Block;

		IngameUIManager.Instance.gameEndMask.Stop();
        IngameUIManager.Instance.gameEndMask.Play("alphaOn2.0");
		yield return new WaitForSeconds(1.5f); 

		Application.LoadLevel(0);
	}
}

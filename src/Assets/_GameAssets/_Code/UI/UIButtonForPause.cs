/*
 * Pause toggle usable only in Dig play type. Each press calls GameManager.Pause. Depending on
 * isPaused before the call, it either shows the pause screen with the play sprite or hides it and
 * shows the pause sprite.
 */
using UnityEngine;

public class UIButtonForPause : UIButton
{
	public Sprite pauseBtn;

	public Sprite playBtn;

	public GameObject pauseScreen;

	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (GameManager.Instance.currentPlayType != GameManager.PlayType.Dig)
		{
			return;
		}
		if (press)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.ButtonClick, true);
			if (!GameManager.Instance.isPaused)
			{
				this.GetComponent<SpriteRenderer>().sprite = playBtn;
				GameManager.Instance.Pause();
				pauseScreen.SetActive(true);
			}
			else
			{
				this.GetComponent<SpriteRenderer>().sprite = pauseBtn;
				GameManager.Instance.Pause();
				pauseScreen.SetActive(false);
			}
			base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}
}

/*
 * Quit button: a press ends the plugin session and starts a coroutine that quits 0.2 seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class UIButtonForQuit : UIButton
{
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		if (press)
		{
			base.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			IgaworksUnityPluginAOS.Common.endSession();
			StartCoroutine(delayQuit());
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}

	private IEnumerator delayQuit()
	{
		// Application.Quit is ignored in the editor, where only the log line appears.
		yield return new WaitForSeconds(0.2f);
		Application.Quit();
		Debug.Log("Quit");
	}
}

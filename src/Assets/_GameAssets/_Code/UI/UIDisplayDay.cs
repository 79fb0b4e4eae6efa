/*
 * Day label that follows the camera and fades in. Set writes the text, makes it transparent and,
 * after two seconds, turns on the fade that Update advances each frame until alpha reaches 1.
 */
using System.Collections;
using UnityEngine;

public class UIDisplayDay : ObjectBase
{
	public TextMesh textMesh;

	public Vector3 basePos;

	private float m_deltaTimeForAlpha;

	private bool isColor;

	public float speed = 0.5f;

	public float alphaSpeed = 1f;

	public Color baseColor;

	private void Update()
	{
		_UpdateMovement();
		_UpdateAlphaAnimation();
	}

	private void _UpdateMovement()
	{
		if (CameraManager.Instance != null)
		{
			// The offset is camera height times speed: a camera y of 10 with speed 0.5 puts the
			// text 5 units above basePos.
			textMesh.transform.localPosition = basePos + new Vector3(0f, CameraManager.Instance.mainCam.cachedTransform.position.y * speed);
		}
	}

	private void _UpdateAlphaAnimation()
	{
		if (!isColor)
		{
			return;
		}
		textMesh.color = new Color(baseColor.r, baseColor.g, baseColor.b, m_deltaTimeForAlpha);
		if (m_deltaTimeForAlpha >= 1f)
		{
			isColor = false;
			m_deltaTimeForAlpha = 0f;
			textMesh.color = new Color(baseColor.r, baseColor.g, baseColor.b, 1f);
		}
		else
		{
			m_deltaTimeForAlpha += Time.deltaTime * alphaSpeed;
		}
	}

	public void Set(int day)
	{
		textMesh.text = "Day " + day;
		// If a fade is still running, this reset restarts it from transparent at once instead of
		// after the wait.
		m_deltaTimeForAlpha = 0f;
		textMesh.color = new Color(baseColor.r, baseColor.g, baseColor.b, 0f);
		StartCoroutine("AlphaOn");
	}

	private IEnumerator AlphaOn()
	{
		yield return new WaitForSeconds(2f);
		isColor = true;
	}
}

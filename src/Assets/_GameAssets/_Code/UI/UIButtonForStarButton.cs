/*
 * Review star: every hover change, entering or leaving, reports Id to ReviewManager.CountCheck.
 */
using UnityEngine;

public class UIButtonForStarButton : UIButton
{
	public SpriteRenderer star;

	public int Id;

	public bool isActive;

	private void Awake()
	{
		star = GetComponent<SpriteRenderer>();
	}

	public override void OnHover(bool hover)
	{
		base.OnHover(hover);
		ReviewManager.Instance.CountCheck(Id);
	}
}

/*
 * A pooled background sprite that turns itself inactive once it is more than 5 units above the
 * camera, which hands it back to the managers that pick inactive objects. Its setters choose
 * sprites from ThemeManager by 1-based stage.
 */
using UnityEngine;

public class BackgroundObject : ObjectBase
{
	private void Awake()
	{
		this.m_cameraManager = CameraManager.Instance;
	}
	
	private void Update()
	{
		if (this.currentState == ObjectBase.ObjectState.Active)
		{
			this._UpdateInactive();
		}
	}
	
	private void _UpdateInactive()
	{
		if (this.currentState == ObjectBase.ObjectState.Inactive)
		{
			return;
		}
		
		if (this.m_cameraManager.cachedTransform.localPosition.y + 5 < this.cachedTransform.localPosition.y)
		{
			this.SetState(ObjectBase.ObjectState.Inactive);
		}
	}
	
	public override void SetState(ObjectBase.ObjectState state)
	{
		base.SetState(state);
	}
	
	public void SetPosition(Vector3 pos)
	{
		this.cachedTransform.localPosition = pos;
	}
	
	public void SetBackground(int stage)
	{
		this.cachedSpriteRenderer.sprite = ThemeManager.Instance.BackBlock[stage - 1];
	}
	
	public void SetGround(int stage)
	{
		this.cachedSpriteRenderer.sprite = ThemeManager.Instance.GroundBlock[stage - 1];
	}
	
	public void SetLeftSide(int stage)
	{
		this.cachedSpriteRenderer.sprite = ThemeManager.Instance.SideBlock[stage - 1];
	}
	
	public void SetRightSide(int stage)
	{
		// Right sides read four slots past the stage: stage 1 gives index 4, where SetLeftSide
		// gives index 0.
		this.cachedSpriteRenderer.sprite = ThemeManager.Instance.SideBlock[stage + 3];
	}
	
	private CameraManager m_cameraManager;
}

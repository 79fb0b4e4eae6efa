/*
 * Drives one bonus box. Set starts a rise along bonusSpawnCurve, after which the box rests and,
 * once hideTime has passed, fades out and deactivates itself. Deactivation through SetState clears
 * the fade and restores baseColor, so a pooled box starts opaque when reused.
 */
using UnityEngine;

public class BonusObject : ObjectBase
{
	public Color baseColor;
	public AnimationCurve bonusSpawnCurve;
	private float m_deltaTime;
	private bool isSpawn;
	public Transform bonus;
	public ObjectBase bonusBox;
	
	private bool isHide;
	/// <summary>
	/// Seconds the box stays fully visible after landing before fading begins.
	/// </summary>
	private float hideTime = 13;
	private float hideSpeed = 1;
	private float hideStartTime;
	private float m_deltaTimeForHide;
	
	private float moveSpeed = 2;
	void Update()
	{
		_UpdateSpawn();
		_UpdateHideBox();
	}
	
	private void _UpdateHideBox()
	{
		if(!isHide)
			return;
		
		if(Time.time - hideStartTime > hideTime)
		{
			if(m_deltaTimeForHide >= 1)
			{
				bonusBox.cachedSpriteRenderer.color = 
					new Color(baseColor.r,baseColor.g,baseColor.b,0);
				SetState(ObjectState.Inactive);
				m_deltaTimeForHide = 0;
			}
			else
			{
				bonusBox.cachedSpriteRenderer.color = 
					new Color(baseColor.r,baseColor.g,baseColor.b,baseColor.a - (m_deltaTimeForHide));
				// With hideSpeed 1, the alpha drops from baseColor.a over about one second.
				m_deltaTimeForHide += Time.deltaTime * hideSpeed;
			}
		}
	}
	private void _UpdateSpawn()
	{
		if(!isSpawn)
			return;
		
		// m_deltaTime runs from 0 to 1 at moveSpeed 2, so the rise lasts about half a second
		// before the box settles at y -0.1.
		bonus.localPosition = new Vector3(0,
						  							bonusSpawnCurve.Evaluate(m_deltaTime),
						  							0);
		if(m_deltaTime >= 1)
		{
			m_deltaTime = 0;
			isSpawn = false;
			
			bonus.localPosition = new Vector3(0,-0.1f,0);
			isHide = true;
			hideStartTime = Time.time;
			m_deltaTimeForHide = 0;
		}
		else
		{
			m_deltaTime += Time.deltaTime * moveSpeed;	
		}
	}
	
	public void Set(Vector3 pos)
	{
		isSpawn = true;
		this.cachedTransform.localPosition = pos;
	}

	public override void SetState (ObjectState state)
	{
		base.SetState (state);
		if(state == ObjectState.Active)
		{
			return;
		}
		else
		{
			isHide = false;
			bonusBox.cachedSpriteRenderer.color = baseColor;
		}
	}
	
	public void Click()
	{
		bonusBox.cachedAnimation.Stop();
		bonusBox.cachedAnimation.Play("ClickTreasureBox");
	}
}

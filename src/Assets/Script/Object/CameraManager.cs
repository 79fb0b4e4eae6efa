/*
 * Runs a small camera state machine each frame while isMove is set. The dig-start states slide the
 * main camera along digStart, and Wait holds two seconds before choosing between line skipping and
 * digging. Digging eases this object's height toward the character. SetState(Normal) stops
 * movement and snaps the main camera back to its rest position.
 */
using UnityEngine;

public class CameraManager : ObjectBase {
	
	public enum CameraState
	{
		Normal,
		DigStart,
		DigStartOnRails,
		Wait,
		Digging,
		End
	}
	
	public CameraState currentCameraState;
	
	private static CameraManager m_instance;
	public static CameraManager Instance
	{
		get{return m_instance;}
	}
	
	public CameraObject mainCam;
	
	public AnimationCurve digStart;
	public float startSpeed = 1.0f;
	private bool isMove;
	private float m_deltaTime;
	
	void Awake () 
	{
		m_instance = this;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		_UpdateCameraPosition();
	}
	
	private void _UpdateCameraPosition()
	{
		if(!isMove)
			return;
		
		Vector3 crtPos = cachedTransform.localPosition;
		switch(currentCameraState)	
		{
			case CameraState.Normal:
				break;
			
			case CameraState.DigStart:
				// Height is 4.8 times the curve value. With startSpeed 1, the curve is sampled
				// from 0 to 1 over about a second.
				Vector3 pos = new Vector3(0,4.8f * digStart.Evaluate(m_deltaTime),-10);
				if(m_deltaTime >= 1)
				{
					m_deltaTime = 0;
					currentCameraState = CameraState.Digging;
				}
				else
				{
					m_deltaTime += Time.deltaTime * startSpeed;	
				}
				mainCam.cachedTransform.localPosition = pos;
				break;
				
			case CameraState.DigStartOnRails:
				Vector3 pos2 = new Vector3(0,4.8f * digStart.Evaluate(m_deltaTime),-10);
				if(m_deltaTime >= 1)
				{
					m_deltaTime = 0;
					currentCameraState = CameraState.Wait;
				}
				else
				{
					m_deltaTime += Time.deltaTime * startSpeed;	
				}
				mainCam.cachedTransform.localPosition = pos2;
				break;
			
			case CameraState.Wait:
				if(m_deltaTime >= 2)
				{
					// With more than 28 blocks for the stage, SkipLines starts and the state stays
					// Wait here. Otherwise digging begins; the timer resets either way.
					if(GameManager.blockCounts[GameManager.stage - 1] > 28)
					{
						CharacterManager.Instance.StartCoroutine("SkipLines");
					}
					else
					{
						currentCameraState = CameraState.Digging;
					}	
					m_deltaTime = 0;
				}
				else
				{
					m_deltaTime += Time.deltaTime;
				}
				break;
			
			case CameraState.Digging:
				Vector3 characterPos = CharacterManager.Instance.cachedTransform.localPosition;
				// Lerping by Time.deltaTime * 2 closes a share of the gap each frame, so the
				// follow slows as it nears the character's y.
				cachedTransform.localPosition
					= Vector3.Lerp(cachedTransform.localPosition,new Vector3(crtPos.x,characterPos.y,crtPos.z), 
											Time.deltaTime * 2);
				break;
		}
	}
	
	public void SetState(CameraState state)
	{
		currentCameraState = state;
		if(state == CameraState.Normal)
		{
			Stop();
			this.isMove = false;
		}
		else
		{
			this.isMove = true;
		}
	}
	
	public void Stop()
	{
		mainCam.cachedTransform.localPosition = new Vector3 (0, 4.8f, -10);
	}
}

/*
 * Runs one pooled coin or crystal through three steps in Update. Spawn slides it from its start to
 * a random nearby point in a quarter second. Wait counts three seconds and then takes it, unless
 * the tutorial's coin lock is on. Fly carries it to the coin or crystal counter in half a second,
 * after which it parks Inactive off-screen. Take credits the value at the start of the flight, and
 * the managers reuse any coin whose currentState is Inactive.
 */
using UnityEngine;

// one pooled coin or crystal (CoinManager / CrystalManager): taken by a touch or swipe, or by itself after a while
public class CoinObject : UIButton
{
	public bool isCrystal;
	private int m_value = 1;
	public ObjectBase.ObjectState currentState = ObjectBase.ObjectState.Inactive;
	
	private enum Step { Spawn, Wait, Fly }
	private Step m_step;
	private float m_deltaTime;
	private Vector3 m_startPos;
	private Vector3 m_targetPos;
	
	private float spawnSpeed = 4;
	private float waitTime = 3;
	private float flySpeed = 2;
	
	public void Set(Vector3 pos, int value)
	{
		m_value = value;
		currentState = ObjectBase.ObjectState.Active;
		m_step = Step.Spawn;
		m_deltaTime = 0;
		m_startPos = pos;
		// The landing point lies up to 0.4 to either side and from 0.1 below to 0.3 above the
		// start.
		m_targetPos = pos + new Vector3(Util.RandFloat(-0.4f, 0.4f), Util.RandFloat(-0.1f, 0.3f), 0);
		transform.position = pos;
	}
	
	public void SetState(ObjectBase.ObjectState state)
	{
		currentState = state;
		if(state == ObjectBase.ObjectState.Inactive)
			transform.localPosition = new Vector3(9999, 9999, 9999);
	}
	
	public override void OnHover(bool hover)
	{
		base.OnHover(hover);
		if(hover)
			Take();
	}
	
	public void Take()
	{
		// Taking an inactive or already flying coin does nothing, so each coin is counted once
		// even if hover and the timer both fire.
		if(currentState != ObjectBase.ObjectState.Active || m_step == Step.Fly)
			return;
		
		if(isCrystal)
		{
			GameManager.crystal += m_value;
			IngameUIManager.Instance.SetCrystal(GameManager.crystal);
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchCrystal, true);
			m_targetPos = GameManager.Instance.GetCrystalUIPos();
		}
		else
		{
			GameManager.coin += m_value;
			IngameUIManager.Instance.SetCoin(GameManager.coin);
			AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchCoin, true);
			m_targetPos = GameManager.Instance.GetCoinUIPos();
		}
		m_startPos = transform.position;
		m_targetPos.z = m_startPos.z;
		m_step = Step.Fly;
		m_deltaTime = 0;
		
		// the coin lesson ends with the first one taken
		if(Tutorial.Instance.isPlay && Tutorial.Instance.isCoinLock)
			Tutorial.Instance.FirstCoinSwiped();
	}
	
	void Update()
	{
		if(currentState != ObjectBase.ObjectState.Active)
			return;
		
		switch(m_step)
		{
			case Step.Spawn:
				m_deltaTime = Mathf.Min(m_deltaTime + Time.deltaTime * spawnSpeed, 1);
				transform.position = m_startPos + ((m_targetPos - m_startPos) * m_deltaTime);
				if(m_deltaTime >= 1)
				{
					m_step = Step.Wait;
					m_deltaTime = 0;
				}
				break;
			case Step.Wait:
				m_deltaTime += Time.deltaTime;
				// While the coin lock is on, the coin waits until it is touched.
				if(m_deltaTime >= waitTime && !Tutorial.Instance.isCoinLock)
					Take();
				break;
			case Step.Fly:
				m_deltaTime = Mathf.Min(m_deltaTime + Time.deltaTime * flySpeed, 1);
				transform.position = m_startPos + ((m_targetPos - m_startPos) * m_deltaTime);
				if(m_deltaTime >= 1)
					SetState(ObjectBase.ObjectState.Inactive);
				break;
		}
	}
}

/*
 * Drives one dwarf in the digging line: its stamina and bar, fever mode, a speed penalty, short
 * sideways steps and a timed speech bubble. DecreaseStamina takes digCost times helmetEffect per
 * call, and SetHelmetEffect picks that multiplier from the first entry of
 * GameManager.unlockedStages. FeverMode keeps isFeverMode and isFever opposite and, outside the
 * tutorial, ends itself through the FeverModeTime coroutine. Step and Speak only store a target or
 * a deadline, which Update carries out frame by frame; Reset undoes all of it and is the only
 * place that undoes Slow.
 */
using UnityEngine;
using System.Collections;

// one dwarf; CharacterAnimation sits on the same object
public class CharacterObject : ObjectBase
{
	public CharacterInfo info = new CharacterInfo();
	public ObjectBase characterImage;
	public SleepEffectObject sleepEffect;
	public GameObject speechBubble;
	public TextMesh speechText;
	public UIStaminaBar staminaBar;
	
	public bool isFever = true;		// may enter fever
	public bool isFeverMode;		// in fever: digging costs no stamina
	public float helmetEffect = 1f;
	
	private CharacterAnimation m_cachedSpriteAnimation;
	/// <summary>
	/// Looked up on first read and kept; if the component is missing, the field stays null and
	/// every read searches again.
	/// </summary>
	public CharacterAnimation cachedSpriteAnimation
	{
		get {
			if (m_cachedSpriteAnimation == null) {
				m_cachedSpriteAnimation = GetComponent<CharacterAnimation>();
			}
			return m_cachedSpriteAnimation;
		}
	}
	
	private float digCost = 0.1f;
	private float feverTime = 5f;
	private float slowDown = 30f;
	private bool m_isSlow;
	private float m_baseSpeed;
	
	private float speechTime = 3f;
	private float m_speechEndTime;
	private bool m_isSpeaking;
	
	private float spacing = 0.768f;
	private float stepSize = 0.1f;
	private float stepRange = 0.3f;
	private float stepSpeed = 4f;
	private bool m_isStep;
	private float m_deltaTimeForStep;
	private Vector3 m_stepFrom;
	private Vector3 m_stepTo;
	
	public void Reset()
	{
		info.currentStamina = info.stamina;
		staminaBar.Set(1f);
		
		// Stopped by the same name FeverMode starts it with; a timer left running would end the
		// next fever early.
		StopCoroutine("FeverModeTime");
		isFeverMode = false;
		isFever = true;
		
		if(m_isSlow)
		{
			info.speed = m_baseSpeed;
			m_isSlow = false;
		}
		m_isStep = false;
	}
	
	// one dig's cost; true when the stamina is spent
	public bool DecreaseStamina()
	{
		info.currentStamina -= digCost * helmetEffect;
		// With stamina 1 and helmetEffect 1, ten calls may leave a tiny rounding remainder instead
		// of exact zero; this cutoff makes it 0, so the tenth dig reports empty.
		if(info.currentStamina < 0.001f)
			info.currentStamina = 0;
		staminaBar.Set(info.currentStamina / info.stamina);
		return info.currentStamina <= 0;
	}
	
	public void SetHelmetEffect()
	{
		if(GameManager.unlockedStages[0]) {
			helmetEffect = 0.8f;
		} else {
			helmetEffect = 1f;
		}
	}
	
	public void FeverMode(bool isOn)
	{
		if(isOn)
		{
			isFeverMode = true;
			isFever = false;
			// the tutorial starts the timer itself after its lesson
			if(!Tutorial.Instance.isPlay)
			{
				StopCoroutine("FeverModeTime");
				StartCoroutine("FeverModeTime");
			}
		}
		else
		{
			isFeverMode = false;
			isFever = true;
		}
	}
	
	IEnumerator FeverModeTime()
	{
		yield return new WaitForSeconds(feverTime);
		FeverMode(false);
	}
	
	// a web slows the digging until Reset()
	public void Slow()
	{
		// Without this guard a second web would store the already reduced speed, and Reset would
		// restore that instead.
		if(m_isSlow)
			return;
		m_isSlow = true;
		m_baseSpeed = info.speed;
		info.speed -= slowDown;
	}
	
	public void MoveLeft(int order)
	{
		Step(order, -1f);
	}
	
	public void MoveRight(int order)
	{
		Step(order, 1f);
	}
	
	// order 1..3: place in the line, at x 0.768, 0, -0.768
	private void Step(int order, float dir)
	{
		float spot = (2 - order) * spacing;
		m_stepFrom = cachedTransform.localPosition;
		// Example: order 2 at x 0.25 stepping right aims at 0.35, which is clamped to 0.3, the
		// edge of the band of ±0.3 around spot 0.
		m_stepTo = new Vector3(Mathf.Clamp(m_stepFrom.x + dir * stepSize, spot - stepRange, spot + stepRange),
							   m_stepFrom.y, m_stepFrom.z);
		characterImage.cachedTransform.localScale = new Vector3(dir, 1, 1);
		m_deltaTimeForStep = 0;
		m_isStep = true;
	}
	
	public void Speak(string text, int choice, int index)
	{
		speechText.text = text;
		speechBubble.SetActive(true);
		m_speechEndTime = Time.time + speechTime;
		m_isSpeaking = true;
	}
	
	void Update()
	{
		_UpdateStep();
		_UpdateSpeech();
	}
	
	private void _UpdateStep()
	{
		if(!m_isStep)
			return;
		
		if(!CharacterManager.Instance.isMoveAround)
		{
			m_isStep = false;
			return;
		}
		
		// Progress grows by stepSpeed per second, so every step takes 0.25 s whatever its length.
		m_deltaTimeForStep = Mathf.Min(m_deltaTimeForStep + Time.deltaTime * stepSpeed, 1);
		cachedTransform.localPosition = m_stepFrom + ((m_stepTo - m_stepFrom) * m_deltaTimeForStep);
		if(m_deltaTimeForStep >= 1)
			m_isStep = false;
	}
	
	private void _UpdateSpeech()
	{
		if(!m_isSpeaking)
			return;
		
		if(Time.time >= m_speechEndTime)
		{
			speechBubble.SetActive(false);
			m_isSpeaking = false;
		}
	}
}

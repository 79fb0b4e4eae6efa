/*
 * Fills a fever gauge during digging and triggers fever mode when the gauge is full. Each counted
 * touch, either a press or a genie-hand pass in Update, adds 0.05 to the level and stretches the
 * currentFever bar to match. Once the level passes the threshold, the bar is pinned at 0.99, the
 * sprite switches and feverEnabled is set, so the next touch activates fever through Set and
 * resets the gauge. Update also shows the gauge only in Dig play type and lets Space trigger
 * fever. Activations outside the tutorial are counted toward achievements.
 */
using UnityEngine;

public class UIButtonForFeverMode : UIButton
{
	/// <summary>
	/// Set in Awake. The last instance awakened replaces any earlier one.
	/// </summary>
	public static UIButtonForFeverMode Instance;
	
	public Transform parentObject;
	public SpriteRenderer feverButtonImage;
	/// <summary>
	/// fever[0] is applied when fever is turned off and fever[1] when the gauge fills, so at least
	/// two entries are needed.
	/// </summary>
	public Sprite[] fever;
	public Transform currentFever;
	public Transform genieHand;
	
	/// <summary>
	/// Read from this GameObject in Awake, and replaced by the character passed to Set(true).
	/// </summary>
	CharacterObject cachedCharacterObject;
	
	/// <summary>
	/// The gauge fill, starting at 0. It is also used as the bar's x scale.
	/// </summary>
	float m_currentFeverLevel;
	
	/// <summary>
	/// isFever and feverEnabled are set together when the gauge fills. isGenieTouched stops one
	/// genie-hand pass from adding more than once.
	/// </summary>
	bool isFever;
	bool isGenieTouched;
	bool feverEnabled;
	
	void Awake()
	{
		Instance = this;
		cachedCharacterObject = GetComponent<CharacterObject>();
		feverButtonImage = GetComponent<SpriteRenderer>();
	}
	
	void Update()
	{
		// Space triggers fever only in Dig play type, and only when both this isFever flag and the
		// cached character's own fever flag are set.
		if(Input.GetKeyDown(KeyCode.Space) 
			&& GameManager.Instance.currentPlayType == GameManager.PlayType.Dig
			&& isFever && cachedCharacterObject.isFever)
		{
			cachedCharacterObject.FeverMode(true);
			IngameUIManager.Instance.SetFeverButton(false, cachedCharacterObject);
		}
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.Dig)
		{
			parentObject.gameObject.SetActive(true);
		}
		else
		{
			parentObject.gameObject.SetActive(false);
		}
		
		
		if(CharacterManager.Instance.isGenie)
		{	
			// The genie hand counts as touching when its local x is below -0.095, or when Space is
			// pressed.
			if(genieHand.transform.localPosition.x < -0.095
				|| Input.GetKeyDown(KeyCode.Space))
			{
				if(!feverEnabled)
				{
					// Example: from 0, after 19 additions the level is about 0.95, which is above
					// 0.94. The 20th touch therefore fills the gauge instead of adding more.
					if(m_currentFeverLevel <= 0.94f)
					{
						if(!isGenieTouched)
						{
							AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchFever);
							transform.localScale = new Vector3(0.8f, 0.8f, 1f);
							m_currentFeverLevel += 0.05f;
							currentFever.transform.localScale = new Vector3(m_currentFeverLevel, 1f, 1f);
							isGenieTouched = true;
						}
						else
						{
							transform.localScale = Vector3.one;
						}
					}
					else
					{
						currentFever.transform.localScale = new Vector3(0.99f, 1f, 1f);
						feverButtonImage.sprite = fever[1];
						isFever = true;
						feverEnabled = true;
					}
				}
				else
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveFever);
					// Set(true) starts fever on the first character. Set(false) right after
					// restores fever[0] and clears isFever, so the gauge can refill from zero.
					Set(true, CharacterManager.Instance.characters[0]);
					m_currentFeverLevel = 0f;
					currentFever.transform.localScale = new Vector3(m_currentFeverLevel, 1f, 1f);
					Set(false, CharacterManager.Instance.characters[0]);
					isFever = false;
					feverEnabled = false;
				}
			}
			else if(genieHand.transform.localPosition.x >= -0.094)
			{
				// A hand x from -0.094 to -0.08 restores the scale and re-arms isGenieTouched.
				// Positions between -0.095 and -0.094 change nothing.
				if(genieHand.transform.localPosition.x <= -0.08)
				{	
					transform.localScale = Vector3.one;
					isGenieTouched = false;
				}
			}
		}
	}
	
	public override void OnPress(bool press, Vector2 startPos)
	{	
		base.OnPress(press, startPos);
		
		if(GameManager.Instance.currentPlayType == GameManager.PlayType.Dig && !GameManager.Instance.isPaused)
		{
			if(press)
			{
				// During the tutorial, presses count only when the fever lock is off and the first
				// fever has not finished.
				if(!Tutorial.Instance.isPlay || (!Tutorial.Instance.isFeverLock && !Tutorial.Instance.isFirstFeverFinished))
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchFever);
					transform.localScale = new Vector3(0.8f, 0.8f, 1f);
					
					if(feverEnabled)
					{
						AudioManager.Instance.PlaySFX(AudioManager.SFXType.ActiveFever);
						
						// When tutCount is 0, FirstFeverActivated runs only while the tutorial has
						// not yet recorded a first activation.
						if(GameManager.tutCount == 0 && !Tutorial.Instance.isFirstFeverActivated)
						{
							Tutorial.Instance.FirstFeverActivated();
						}
						
						if(Tutorial.Instance.isPlay && !Tutorial.Instance.isFirstFeverFinished)
						{
							Tutorial.Instance.PauseForFeverExplain();						
						}
						
						Set(true, CharacterManager.Instance.characters[0]);
						m_currentFeverLevel = 0f;
						currentFever.transform.localScale = new Vector3(m_currentFeverLevel, 1f, 1f);
						Set(false, CharacterManager.Instance.characters[0]);
						isFever = false;
						feverEnabled = false;
					}
					else
					{
						// Presses check 0.95 here while genie touches check 0.94, so the two paths
						// can need a different number of touches to fill the gauge.
						if(m_currentFeverLevel <= 0.95f)
						{
							m_currentFeverLevel += 0.05f;
							currentFever.transform.localScale = new Vector3(m_currentFeverLevel, 1f, 1f);
						}
						else
						{
							currentFever.transform.localScale = new Vector3(0.99f, 1f, 1f);
							feverButtonImage.sprite = fever[1];
							isFever = true;
							feverEnabled = true;
						}
					}
				}
			}
			else
			{
				// Release restores scale only in Dig play type while the game is not paused.
				transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}
	
	/// <summary>
	/// The isFever parameter shadows the field, which is why the field is written through this.
	/// </summary>
	public void Set(bool isFever, CharacterObject co)
	{
		if(isFever)
		{
			cachedCharacterObject = co;
			Fever();
			this.isFever = true;
		}
		else
		{
			feverButtonImage.sprite = fever[0];
			this.isFever = false;
		}
	}
	
	public void Fever()
	{
		// Fever mode starts only if the first character's own fever flag is set. Otherwise
		// Set(true) still marks isFever, but nothing starts.
		if(CharacterManager.Instance.characters[0].isFever)
		{
			cachedCharacterObject.FeverMode(true);
			IngameUIManager.Instance.SetFeverButton(false, cachedCharacterObject);
			
			CheckFeverCount();
		}
	}
	
	public void CheckFeverCount()
	{
		if(!Tutorial.Instance.isPlay)
		{
			GameManager.feverCount ++;
			
			// Achievement increments fire only on the exact counts 10, 25, 50 and 100, each
			// sending one increment.
			switch(GameManager.feverCount)
			{
			case 10:
				GameCenterManager.Increment(GameCenterManager.AchievementName.Fevers10, 1);
				break;
				
			case 25:
				GameCenterManager.Increment(GameCenterManager.AchievementName.Fevers25, 1);
				break;
				
			case 50:
				GameCenterManager.Increment(GameCenterManager.AchievementName.Fevers50, 1);
				break;
				
			case 100:
				GameCenterManager.Increment(GameCenterManager.AchievementName.Fevers100, 1);
				break;
			default :
				break;
			}
		}
	}
	
	/// <summary>
	/// Empties the gauge and disables activation, but leaves the sprite and isFever unchanged.
	/// </summary>
	public void Clear()
	{
		feverEnabled = false;
		m_currentFeverLevel = 0f;
		currentFever.transform.localScale = new Vector3(m_currentFeverLevel, 1f, 1f);
	}
}

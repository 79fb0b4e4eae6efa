/*
 * Animates the character by swapping sprites on characterImage at a fixed delay per state, with an
 * optional looping sleep-Z overlay on sleepEffect. The costume set is picked from
 * GameManager.unlockedStages each time Play or Stop runs, and SetCostume does the same on demand.
 * Play chooses the frame array and delay and restarts from frame 0. Update then advances one frame
 * whenever the delay has elapsed, skipping while CharacterManager is paused. Stop ends both loops,
 * shows the idle sprite only for the Stop state, and clears the overlay.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour
{
	public static CharacterAnimation Instance;
	public enum AnimationState
	{
		Stop,
		Walk,
		DownDigging,
		Digging,
		Sleep,
		Look,
		Jump,
	}
	
	public AnimationState currentAnimState;
	
	public Sprite[] stop;
	public Sprite[] digging;
	public Sprite[] digging_hat;
	public Sprite[] digging_shoes;
	public Sprite[] downDigging;
	public Sprite[] downDigging_hat;
	public Sprite[] downDigging_shoes;
	public Sprite[] sleep;
	public Sprite[] sleep_hat;
	public Sprite[] sleep_shoes;
	
	public Sprite[] look;
	public Sprite[] look_hat;
	public Sprite[] look_shoes;
	
	public Sprite[] jump;
	public Sprite[] jump_hat;
	public Sprite[] jump_shoes;
	
	private Sprite[] sleepZ;
	
	private Sprite currentStop;
	private Sprite[] currentDigging;
	private Sprite[] currentDownDigging;
	private Sprite[] currentSleep;
	private Sprite[] currentLook;
	public Sprite[] currentJump;
	
	private ObjectBase characterImage;
	
	private bool isPlay;
	private float animStartTime;
	private float animDelay = 0.1f;
	private int currentAnim;
	private int maxAnimCount;
	private Sprite[] animSprite;
	
	private bool isSleep;
	private float animStartTimeForSleep;
	private float animDelayForSleep = 0.5f;
	private int currentAnimForSleep;
	private int maxAnimCountForSleep = 4;
	public ObjectBase sleepEffect;
	
	void Awake()
	{
		Instance = this;
		// Requires a CharacterObject on the same GameObject to supply the sprite target.
		this.characterImage = GetComponent<CharacterObject>().characterImage;
	}
	
	/// <summary>
	/// Unlocking stage index 2 takes precedence over indexes 0 and 1, so all three unlocked still
	/// gives the shoes set. stop holds one idle sprite per costume in the same 0/1/2 order.
	/// </summary>
	public void SetCostume()
	{
		if(GameManager.unlockedStages[2] == true)
		{
			currentDigging = digging_shoes;
			currentDownDigging = downDigging_shoes;
			currentSleep = sleep_shoes;
			currentLook = look_shoes;
			currentJump = jump_shoes;
			
			currentStop = stop[2];
		}
		else if(GameManager.unlockedStages[0] == true || GameManager.unlockedStages[1] == true)
		{
			currentDigging = digging_hat;
			currentDownDigging = downDigging_hat;
			currentSleep = sleep_hat;
			currentLook = look_hat;
			currentJump = jump_hat;
			
			currentStop = stop[1];
		}
		else
		{
			currentDigging = digging;
			currentDownDigging = downDigging;
			currentSleep = sleep;
			currentLook = look;
			currentJump = jump;
			
			currentStop = stop[0];
		}
	}
	
	public void Play(AnimationState state)
	{
		this.isPlay = true;
		this.currentAnim = 0;
		
		if(GameManager.unlockedStages[2] == true)
		{
			currentDigging = digging_shoes;
			currentDownDigging = downDigging_shoes;
			currentSleep = sleep_shoes;
			currentLook = look_shoes;
			currentJump = jump_shoes;
		}
		else if(GameManager.unlockedStages[0] == true || GameManager.unlockedStages[1] == true)
		{
			currentDigging = digging_hat;
			currentDownDigging = downDigging_hat;
			currentSleep = sleep_hat;
			currentLook = look_hat;
			currentJump = jump_hat;
		}
		else
		{
			currentDigging = digging;
			currentDownDigging = downDigging;
			currentSleep = sleep;
			currentLook = look;
			currentJump = jump;
		}
		
		switch(state)
		{
			// Walk changes neither the frame array nor the delay, so the previously chosen ones
			// keep cycling from frame 0.
			case AnimationState.Walk:
				break;
				
			case AnimationState.Digging:
				maxAnimCount = currentDigging.Length;
				animSprite = currentDigging;
				animDelay = 0.1f;
				break;
				
			case AnimationState.DownDigging:
				maxAnimCount = currentDownDigging.Length;
				animSprite = currentDownDigging;
				animDelay = 0.1f;
				break;
				
			case AnimationState.Sleep:
				maxAnimCount = currentSleep.Length;
				animSprite = currentSleep;
				animDelay = 0.5f;
				
				animStartTimeForSleep = Time.time;
				currentAnimForSleep = 0;
				
				// Sleep also starts the separate overlay loop, which reads frames from
				// CharacterManager's sleepZ.
				this.sleepZ = CharacterManager.Instance.sleepZ;
				this.isSleep = true;
				break;
				
			case AnimationState.Look:
				maxAnimCount = currentLook.Length;
				animSprite = currentLook;
				animDelay = 0.3f;
				break;
				
			case AnimationState.Jump:
				maxAnimCount = currentJump.Length;
				animSprite = currentJump;
				animDelay = 0.5f;
				break;
		}
		
		this.animStartTime = Time.time;
	}
	
	public void Stop(AnimationState state)
	{
		this.isPlay = false;
		this.isSleep = false;
		
		if(GameManager.unlockedStages[2] == true)
		{
			currentStop = stop[2];
		}
		else if(GameManager.unlockedStages[0] == true || GameManager.unlockedStages[1] == true)
		{
			currentStop = stop[1];
		}
		else
		{
			currentStop = stop[0];
		}
		
		switch(state)
		{
			case AnimationState.Stop:
				characterImage.cachedSpriteRenderer.sprite = currentStop;
				break;
				
			case AnimationState.Walk:
				break;
				
			case AnimationState.DownDigging:
				break;	
		}
		
		// Clearing the overlay sprite hides any sleep Z left from an earlier Sleep.
		sleepEffect.cachedSpriteRenderer.sprite = null;
	}
	
	void Update()
	{
		_UpdateAnimation();
		_UpdateSleepAnimation();
	}
	
	private void _UpdateAnimation()
	{
		if(!isPlay)
			return;
		
		if(CharacterManager.Instance.isPaused)
			return;
		
		// Frames advance at most one per Update; for example, six digging frames at 0.1 s each
		// loop in about 0.6 s. The index wraps after maxAnimCount - 1.
		if(Time.time - animStartTime > animDelay)
		{
			animStartTime = Time.time;
			this.characterImage.cachedSpriteRenderer.sprite = animSprite[currentAnim];
			if(currentAnim >= maxAnimCount - 1)
				currentAnim = 0;
			else
				currentAnim++;
		}
	}
	
	private void _UpdateSleepAnimation()
	{
		if(!isSleep)
			return;
		
		if(Time.time - animStartTimeForSleep > animDelayForSleep)
		{
			animStartTimeForSleep = Time.time;
			sleepEffect.cachedSpriteRenderer.sprite = this.sleepZ[currentAnimForSleep];
			
			// maxAnimCountForSleep is fixed at 4, so sleepZ must hold at least four sprites.
			if(currentAnimForSleep >= maxAnimCountForSleep - 1)
				currentAnimForSleep = 0;
			else
				currentAnimForSleep++;
		}
	}
}

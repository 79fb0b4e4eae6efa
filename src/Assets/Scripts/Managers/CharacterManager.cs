/*
 * Runs a party of three diggers: Dig takes the head block from BlockManager and either swaps the
 * matching character into slot 0 or schedules a timed hit, which _UpdateDig resolves during
 * Update. Update calls eight steps in a fixed order each frame, and they hand off through shared
 * flags (isStartDig, isMove, isArrange, isChangePosition, isNextDig, isArrangeDirection), so
 * moving, re-forming, swapping and hitting happen one after another. The group zig-zags: one step
 * sideways per broken block, and near minX or maxX it steps down and turns. When stamina runs out,
 * the Stop coroutine tallies the run, clears the block managers, restores the original character
 * order, saves and walks the party back in for the home screen. There, idle wandering and speech
 * bubbles run until the next StartDig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterManager : ObjectBase
{
	public GameObject UIFever;
	public GameObject genieHand;

    #region Singleton
	/// <summary>
	/// Set in Awake, so Instance is null until this component has woken.
	/// </summary>
	private static CharacterManager m_instance;
	public static CharacterManager Instance
	{
		get
		{
			return m_instance;
		}		
	}
	#endregion

	/// <summary>
	/// Slot 0 is always the digging character. Code indexes slots 0 to 2 directly, so the array
	/// needs at least three entries.
	/// </summary>
	public CharacterObject[]	characters;

	/// <summary>
	/// Parallel to characters: currentOrder[i] is the original index of the character now in slot
	/// i. Dig compares it with the block type, and every swap of characters also swaps this array
	/// so the two stay in step.
	/// </summary>
	public int[]				currentOrder = { 0, 1, 2 };
	
	public enum ArrangeType		{ Center, TopLeft, BottomLeft, TopRight, BottomRight, Left, Right }
	public ArrangeType			arrange;
	
	/// <summary>
	/// StartDown moves the group down by startMarginY, Down by marginY, and Left or Right by
	/// marginX.
	/// </summary>
	public enum Direction		{ StartDown, Down, Left, Right }
	public Direction			moveDir = Direction.Down;
	public CameraManager		mainCam;

	/// <summary>
	/// The group position that Stop restores for the next run.
	/// </summary>
	public Vector3	startPos = new Vector3(0.767f,-3.87f,0);
	private float arrangeSpeed = 3f;
	/// <summary>
	/// When true, the next arrangement frame captures the slots' start positions and restarts its
	/// progress at zero.
	/// </summary>
	private bool isArrangeSetting = true;
	
	/// <summary>
	/// Progress per second of a swap leg, multiplied by shoesEffect; at 0.5 and 1, one leg takes 2
	/// seconds.
	/// </summary>
	public float changeSpeed = 0.5f;
	public float shoesEffect = 1f;
	private bool isChangePositionSetting = true; 
	
	/// <summary>
	/// Move and arrange progress both advance by deltaTime * moveSpeed * shoesEffect / 10: with 30
	/// and 1 that is 3 per second, so a step lasts about a third of a second, and with shoesEffect
	/// 1.2 it is 3.6 per second.
	/// </summary>
	public int moveSpeed = 30;
	private float leftMax = -3.5f;
	private float rightMax = 0.85f;

	public Sprite[]				sleepZ;
	public Sprite[]				celebrateReady;
	public Sprite[]				celebrateReadyHat;
	public Sprite[]				celebrateReadyShoes;

	void Awake() {
		m_instance = this;
		StartCoroutine("wake");
	}
	
	/// <summary>
	/// Running block total for the current stage. StartDig loads it from GameManager.blockCounts
	/// and Stop writes it back after adding the run's breaks.
	/// </summary>
	public int					lastBlockCount;
	public int					lastLine;
	
	/// <summary>
	/// Only Dig reads this flag; it returns at once while the flag is set.
	/// </summary>
	public bool					isPaused;
	
	public IngameUIManager		m_IngameUIManager;
	public GameManager 			m_GameManager;
	
	// Awake -> Wake, Start -> Update 순으로 초기화해주면 init 순서를 제어할 수 있다.
	IEnumerator wake() {
		yield return new WaitForSeconds(1);
		
		m_IngameUIManager = IngameUIManager.Instance;
		m_GameManager = GameManager.Instance;
	}

	/// <summary>
	/// Ends a run. Totals are recorded while the counters still hold the run's values, and the
	/// screen is masked before the managers are cleared and the characters rebuilt. The counters
	/// are zeroed and data saved, then the party walks back in. The play type is Block while this
	/// runs and becomes UI or Home at the end.
	/// </summary>
	IEnumerator Stop() {
		m_GameManager.currentPlayType = GameManager.PlayType.Block;

        if (Tutorial.Instance.isPlay)
		{
			GameManager.tutCount++;
		}

		lastLine = breakLineCount;
		lastBlockCount += breakBlockCount;

		// Indexed by stage-1, so stage must be at least 1.
		GameManager.blockCounts[GameManager.stage-1] = lastBlockCount;
		
		for(int i=0; i<3; i++)
		{
			characters[i].characterImage.animation.Stop("DigMove");
			characters[i].characterImage.cachedTransform.eulerAngles = new Vector3(0,0,0);		
		}

		genieHand.SetActive (false);
		genieHand.animation.Stop ("FeverClick");	
		
		UIFever.transform.animation.Play("CloseFeverButton");
		
		characters[0].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Sleep);
		characters[1].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Look);
		characters[2].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Look);
		characters[0].sleepEffect.transform.localPosition = new Vector3(characters[0].transform.localPosition.x, characters[0].transform.localPosition.y, 0.09f);

		characters[0].sleepEffect.animation.Play("SleepEffect");
		
		m_IngameUIManager.SetLine(0, false);	
	
		// Lets the sleep effect play before the end mask fades in.
		yield return new WaitForSeconds(1.5f);

	    UIButtonForFeverMode.Instance.Clear();
		UIFever.gameObject.SetActive(false);
		characters[0].sleepEffect.animation.Stop("SleepEffect");
		
		m_IngameUIManager.gameEndMask.Stop();
		m_IngameUIManager.gameEndMask.Play("QuickFadeIn");
		
		// Gives QuickFadeIn time to cover the screen before the scene is rebuilt behind it.
		yield return new WaitForSeconds(0.5f);
	
		m_IngameUIManager.ShowStageButton();
		m_IngameUIManager.ShowQuickButton();
		m_IngameUIManager.ShowAchievement ();
		m_IngameUIManager.ShowBonusCoinStore ();
		m_IngameUIManager.ShowSettings();
		m_IngameUIManager.ShowShop();
		m_IngameUIManager.HidePause();
		m_IngameUIManager.SetFeverButton(false, null);
		
		
		characters[0].Reset();
		characters[1].Reset();
		characters[2].Reset();
		
		for(int i=0; i<3; i++)
		{
			characters[i].gameObject.SetActive(false);
			characters[i].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
		}
		
		m_IngameUIManager.HideCharacterStaminas();
		m_IngameUIManager.sleepEffect.Reset();
	
		m_IngameUIManager.SetLine(0, false);
		
		// Empties every block and pickup manager so the next StartDig builds fresh blocks.
		CrystalManager.Instance.Clear();
		BonusManager.Instance.Clear();
		CoinManager.Instance.Clear();
		BlockManager.Instance.Clear();
		GroundBlockManager.Instance.Clear();
		BackBlockManager.Instance.Clear();
		SideBlockManager.Instance.Clear();

		cachedTransform.localPosition = startPos;
		CameraManager.Instance.SetState(CameraManager.CameraState.Normal);
		BlockManager.Instance.currentBlockList.Clear();
	
		moveDir = Direction.Down;
		arrange = ArrangeType.Center;
				
		// Restores the original order: for each original index a it finds the slot b holding it
		// and swaps b with a. Example: {2,0,1}; a=0 finds b=1, giving {0,2,1}; a=1 finds b=2,
		// giving {0,1,2}; a=2 finds itself and breaks.
		for(int a=0; a<3; a++)
		{	
			for(int b=0; b<3; b++)
			{
				if(currentOrder[b] == a)
				{					
					if(b != a)
					{
						CharacterObject temp = characters[b];
						
						characters[b] = characters[a];
						characters[a] = temp;
					
						int temp0 = currentOrder[b];
						
						currentOrder[b] = currentOrder[a];
						currentOrder[a] = temp0;
						
					
						break;
					}
					else break;
				}
			}
		}

		m_IngameUIManager.SetFeverButton(false, null);
		
		characters[0].Reset();
		characters[1].Reset();
		characters[2].Reset();	
		
		// Fixed slot offsets: slot 0 at +0.768, slot 1 centred, slot 2 at -0.768.
		characters[0].cachedTransform.localPosition = new Vector3(0.768f,0,0);
		characters[1].cachedTransform.localPosition = new Vector3(0,0,0);
		characters[2].cachedTransform.localPosition = new Vector3(-0.768f,0,0);

        #region Characters Size Bug Fix
        // Arrangement leaves mirrored x scales of -1 behind, so they are set back to one here.
        characters[0].characterImage.cachedTransform.localScale = Vector3.one;
        characters[1].characterImage.cachedTransform.localScale = Vector3.one;
        characters[2].characterImage.cachedTransform.localScale = Vector3.one; 
        #endregion

        // Zeroed so the next StartDig's opening script begins at its first step.
        moveCount = 0;

		GameManager.day++;

		m_IngameUIManager.ShowDayText();
		m_IngameUIManager.dayText.Set(GameManager.day);

		// Run totals go into the global counters before they are zeroed below.
		GameManager.breakLine += breakLineCount;
		GameManager.breakBox += breakBoxCount;

		breakLineCount = 0;
		breakBlockCount = 0;
		breakMonsterCount = 0;
		breakBoxCount = 0;

		m_GameManager.SaveData();
		
		// Outside the tutorial, with ads on: rule type 0 shows an interstitial when playCount is a
		// multiple of AdRuleCount, and rule type 1 shows one when a roll from 1 to 100 is within
		// AdRulePercent. All three branches put the camera at the same position.
		if(!Tutorial.Instance.isPlay)
		{
			if(!m_GameManager.isAdRemoved)
			{
				if(G.AdRuleType == 0) {
					if(GameManager.playCount % G.AdRuleCount == 0) {
						m_GameManager.ShowInterstitial();
					}
				}
				else if(G.AdRuleType == 1) {
					if(Util.Rand(1, 100) <= G.AdRulePercent) { 
						m_GameManager.ShowInterstitial();
					}
				}

				m_GameManager.ShowBanner(true);
				CameraManager.Instance.cachedTransform.localPosition = new Vector3(0, -5.1f, 0);
			}
			else
			{
				CameraManager.Instance.cachedTransform.localPosition = new Vector3(0, -5.1f, 0);
			}
		}
		else
		{
			CameraManager.Instance.cachedTransform.localPosition = new Vector3(0, -5.1f, 0);
		}
		
		m_IngameUIManager.SetItem();	

		m_IngameUIManager.gameEndMask.Stop();
		m_IngameUIManager.gameEndMask.Play("QuickFadeOut");
		
		for(int i=0; i<3; i++)
			characters[i].gameObject.SetActive(true);
		
		for(int i=0; i<characters.Length; i++) {
			characters[i].characterImage.animation.Play("WalkIn");
		}
		
		animation.Play("CharacterWalkIn");
		
		// Waits for the walk-in, then stops it and straightens each image.
		yield return new WaitForSeconds(1);
		
		for(int i=0; i<characters.Length; i++) {
			characters[i].characterImage.animation.Stop("WalkIn");
			characters[i].characterImage.transform.eulerAngles = Vector3.zero;
		}	
		
        if (Tutorial.Instance.isPlay)
		{
			Tutorial.Instance.BlockAll();


			// Only tutorial count 1 has a follow-up step; any other count is logged.
			switch(GameManager.tutCount)
			{
                case 1:
				{
					Tutorial.Instance.PlayUpgradeTutorial();
				}
				break;
			
				default:
				{
				    Debug.Log("Invalid tutorial count: " + GameManager.tutCount);
					break;
				}
			}
		}
		
		m_IngameUIManager.isDeathTip = false;

		if(m_IngameUIManager.isReward)
		{
			m_GameManager.currentPlayType = GameManager.PlayType.UI;	
		}
		else
		{
			m_GameManager.currentPlayType = GameManager.PlayType.Home;
		}	
		
		AudioManager.Instance.Play(true);	
		
		// Turns on idle wandering and speech for the home screen.
		isMoveAround = true;
	}
	
	public void StartStopCoroutine()
	{		
		// Stop is started here by name; _UpdateDig also starts it directly when stamina runs out.
		StartCoroutine("Stop");		
	}
	
	/// <summary>
	/// Tutorial version of StartDig: it builds the tutorial block set and locks the tutorial
	/// buttons. Unlike StartDig, it shows no pause button, touches no banner and starts no genie.
	/// </summary>
	public void StartTutorialDig()
	{
		Tutorial.Instance.digSign.focusEffect.animation.Stop();
		Tutorial.Instance.digSign.focusEffect.animation.Play("RemoveFocus");
		
		Tutorial.Instance.ButtonLock();
		Tutorial.Instance.HurdleLock();

		characters[0].Reset ();
		characters[1].Reset ();
		characters[2].Reset ();
	
		lastBlockCount = (int)GameManager.blockCounts[GameManager.stage-1];
		// skipCount starts from the stage's stored block total.
		skipCount = lastBlockCount;
		
		BlockManager.Instance.SetTutorialBlock(0);
		GroundBlockManager.Instance.SetBlock();
		BackBlockManager.Instance.SetBlock();
		SideBlockManager.Instance.SetBlock();
		
		for(int a=0; a<3; a++)
		{
			characters[a].characterImage.animation.Play("DigMove");
		}
			
		m_IngameUIManager.DisplayCharacterStaminas();
	
		m_IngameUIManager.HideStageButton();
		m_IngameUIManager.HideQuickButton();
		m_IngameUIManager.HideItem();
		m_IngameUIManager.HideItemInfo();
		m_IngameUIManager.HideDayText();
		m_IngameUIManager.HideSettings();
		m_IngameUIManager.HideBonusCoinStore();
		m_IngameUIManager.HideAchievement();
		m_IngameUIManager.HideShop();
		m_IngameUIManager.HideDayText();
		
		isStartDig = true;
		CameraManager.Instance.SetState(CameraManager.CameraState.DigStart);
		
		UIFever.SetActive(true);
		
		Tutorial.Instance.digPointer.gameObject.SetActive(false);
			
		m_GameManager.SaveData();
	}

	/// <summary>
	/// Stops idle wandering and clears bubbles and image animations, resetting rotation and scale
	/// so the dig formation starts facing right.
	/// </summary>
	public void HideSpeechBubble() {

		isMoveAround = false;

		for(int i = 0; i < 3; ++i) {
			characters[i].speechBubble.SetActive(false);
			characters[i].characterImage.animation.Stop();
			characters[i].characterImage.cachedTransform.eulerAngles = Vector3.zero;
			characters[i].characterImage.cachedTransform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Starts a run. Characters are placed and reset, block rows are built from the stored stage
	/// total, the home UI is hidden, and isStartDig hands control to the scripted opening in
	/// _UpdateStartDigAnimation.
	/// </summary>
	public void StartDig()
	{
		GameManager.digCount ++;
		// The achievement fires only when the counter equals exactly 1000.
		if(GameManager.digCount == 1000) {
			GameCenterManager.Increment (GameCenterManager.AchievementName.TheDigger, 1);
		}
		m_GameManager.ShowBanner(false);

		if(GameManager.tutCount<3)
		{
			Tutorial.Instance.StopPointers();
		}
		
		AnalyzeManager.retention(AnalyzeManager.CategoryType.GamePlay, AnalyzeManager.ActionType.startGame);

        #region Characters Size Bug Fix
        // Slot positions are set back before Reset, in the same layout Stop uses.
        characters[0].cachedTransform.localPosition = new Vector3(0.768f, 0, 0);
        characters[1].cachedTransform.localPosition = new Vector3(0, 0, 0);
        characters[2].cachedTransform.localPosition = new Vector3(-0.768f, 0, 0); 
        #endregion

		characters[0].Reset();	
		characters[1].Reset();
		characters[2].Reset();		

		HideSpeechBubble();
	
		lastBlockCount = (int)GameManager.blockCounts[GameManager.stage-1];
		skipCount = lastBlockCount;
	
		BlockManager.Instance.SetBlock();
		GroundBlockManager.Instance.SetBlock();
		BackBlockManager.Instance.SetBlock();
		SideBlockManager.Instance.SetBlock();

		for(int a=0; a<3; a++)
		{
			characters[a].characterImage.animation.Play("DigMove");
		}
		
		m_IngameUIManager.DisplayCharacterStaminas();

		m_IngameUIManager.HideStageButton();
		m_IngameUIManager.HideQuickButton();
		m_IngameUIManager.HideItem();
		m_IngameUIManager.HideItemInfo();
		m_IngameUIManager.HideDayText();
		m_IngameUIManager.HideSettings();
		m_IngameUIManager.HideBonusCoinStore();
		m_IngameUIManager.HideAchievement();
		m_IngameUIManager.HideShop();

		m_IngameUIManager.ShowPause();
		
		// The first real Dig happens only after the five opening steps finish.
		isStartDig = true;
		CameraManager.Instance.SetState(CameraManager.CameraState.DigStart);

		UIFever.SetActive(true);
		
		isPaused = false;
	
		m_GameManager.SaveData();
		
		// isGenie comes from SetGenieEffect; the hand appears one second later through GenieOn.
		if (isGenie) {	
			StartCoroutine("GenieOn");
		}
	}
		
	IEnumerator GenieOn() {		
		yield return new WaitForSeconds (1f);
		genieHand.SetActive (true);
		genieHand.animation.Play ("FeverClick");
		// Records when the genie hand appeared.
		genieStartTime = Time.time;	
	}
	
	public float genieStartTime;
	
	public bool isGenie;
	
	public void SetGenieEffect () {
		// isGenie follows whether stage index 1 is unlocked.
		if (GameManager.unlockedStages[1]) {
			isGenie = true;
		} else {
			isGenie = false;
		}
	}
	
	/// <summary>
	/// Head of BlockManager's currentBlockList, taken by Dig and hit by _UpdateDig.
	/// </summary>
	BlockObject currentBlock;
	
	int skipCount;
	
	float feverRate;
	
	bool isStartDig;
	/// <summary>
	/// Needs a non-empty currentBlockList. If the block's type is below 3 and does not match slot
	/// 0's original index, the matching character is swapped into slot 0 and a swap animation
	/// starts; when it ends it calls Dig again, which then matches. Types 3 and up never cause a
	/// swap. Example: order {0,1,2} and block type 2 give order {2,1,0} and changeOrder 2.
	/// </summary>
	public void Dig()
	{
		if(isPaused)
		{
			return;
		}

		currentBlock = BlockManager.Instance.currentBlockList[0];

		if(currentOrder[0] != (int)currentBlock.currentType && (int)currentBlock.currentType < 3)
		{
			// After the swap, slot a holds the old slot-0 index, which differs from the block
			// type, so at most one slot matches even without a break.
			for(int a=1; a<currentOrder.Length; a++)
			{
				if(currentOrder[a] == (int)currentBlock.currentType)
				{
					CharacterObject temp = characters[0];
						
					characters[0] = characters[a];
					characters[a] = temp;
					
					int temp0 = currentOrder[0];
						
					currentOrder[0] = currentOrder[a];
					currentOrder[a] = temp0;
			
					changeOrder = a;
				}
			}
			
			isChangePosition = true;
			isChangePositionSetting = true;
			for(int a=0; a<characters.Length; a++)
			{
				characters[a].characterImage.animation.Stop("DigMove");
				characters[a].characterImage.transform.eulerAngles = Vector3.zero;
			}
		}
		else
		{
			// DeadHurdle blocks get no delay and no dig animation.
			if(currentBlock.currentType==BlockManager.BlockType.DeadHurdle)
			{
				digDelayTime = 0;
			}
			else
			{
				// Blocks whose number leaves remainder 1 when divided by 7 use the downward
				// animation.
				if(currentBlock.number%7==1)
				{
					characters[0].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.DownDigging);
				}
				else
				{
					characters[0].cachedSpriteAnimation.Play(CharacterAnimation.AnimationState.Digging);
				}
				
				// Faster characters hit sooner: speed 30 gives 0.7 s and speed 100 gives 0. Above
				// 100 the delay is negative, so the hit lands on the next frame.
				digDelayTime = 1f-(characters[0].info.speed*0.01f);
			}

			digStartTime = Time.time;
			isNextDig = true;
		}
	}
	
    /// <summary>
    /// The slot (1 or 2) swapped with slot 0. A value of 2 becomes 3 for the second leg of the swap
    /// tween.
    /// </summary>
    int changeOrder;
	
	bool isChangePosition;
	
	public float digDelayTime;
	public float setDelayTime;
	
	float digStartTime;
	
	private float m_deltaTimeForArrange;
	
	/// <summary>
	/// Start positions shared by the arrangement and swap tweens; each captures them on its setting
	/// frame.
	/// </summary>
	Vector3 baseCharacter1 = Vector3.zero;
	Vector3 baseCharacter2 = Vector3.zero;
	Vector3 baseCharacter3 = Vector3.zero;

	private float m_deltaTimeForChangePosition;
	
	public int breakBlockCount;
	public int breakLineCount;
	public int breakMonsterCount;
	public int breakBoxCount;

	/// <summary>
	/// During the opening it indexes the five scripted steps. Afterwards it counts turn steps taken
	/// at an edge and is set back to 0 by any ordinary step.
	/// </summary>
	private int moveCount;
	public float minX;
	public float maxX;
	public float minY;
	public float startMarginY;
	
	public float marginX;
	public float marginY;
	
	private bool isArrange;
	public bool isArrangeDirection;

	public bool isMoveAround;
	
	/// <summary>
	/// The order matters: the direction decision runs first so that arrangement and movement read
	/// the new moveDir and arrange in the same frame, and digging comes after movement.
	/// </summary>
	void Update () {
		_UpdateArrangeDirection();
		_UpdateCharacterArrangeMent();
		_UpdateStartDigAnimation();
		_UpdateChangeCharacterPosition();
		_UpdateMovePosition();
		_UpdateDig();
		_UpdateMoveAround();
		_UpdateSpeechBubble();
	}
	
	Vector3 basePos;
	private float m_deltaTime;	
	private bool isMove;	
	Vector3 targetPos;
	
	/// <summary>
	/// Scripted opening, one step each time isMove clears: Right/Center, Right/TopRight,
	/// StartDown/Right, Down/BottomRight, Left/Center. At moveCount 5 it calls Dig and ends.
	/// _UpdateMovePosition skips Dig while isStartDig is set, so these steps hit no blocks.
	/// </summary>
	void _UpdateStartDigAnimation()
	{		
		if(!isStartDig||isMove)
		{
			return;
		}
		
		// Captured before isMove is set, so the move tween starts from here.
		basePos = cachedTransform.localPosition;
		
		switch(moveCount)
		{
			case 0:
				moveDir = Direction.Right;
				arrange = ArrangeType.Center;
				break;
			case 1:
				moveDir = Direction.Right;
				arrange = ArrangeType.TopRight;
				break;
			case 2:
				moveDir = Direction.StartDown;
				arrange = ArrangeType.Right;
				break;
			case 3:
				moveDir = Direction.Down;
				arrange = ArrangeType.BottomRight;
				break;
			case 4:
				moveDir = Direction.Left;
				arrange = ArrangeType.Center;
				break;
		}
		
		if(moveCount>=5)
		{
			Dig();
			isStartDig = false;
		}
		else
		{
			isMove = true;
			isArrange = true;
			isArrangeSetting = true;
			
			moveCount ++;
		}
	}
	
	/// <summary>
	/// Runs only while both isArrange and isMove are set. Each slot goes linearly from the base
	/// captured on the setting frame to its target offset in the chosen formation, relative to the
	/// group transform. Progress is added after positions are applied, so the first frame draws the
	/// base positions.
	/// </summary>
	void _UpdateCharacterArrangeMent()
	{
		if(!isArrange||!isMove)
		{
			return;
		}

		if(isArrangeSetting)
		{
			isArrangeSetting = false;
			m_deltaTimeForArrange = 0;
			
			baseCharacter1 = characters[0].cachedTransform.localPosition;
			baseCharacter2 = characters[1].cachedTransform.localPosition;
			baseCharacter3 = characters[2].cachedTransform.localPosition;				
		}
		
		Vector3 target1 = Vector3.zero;
		Vector3 target2 = Vector3.zero;
		Vector3 target3 = Vector3.zero;
		
		Vector3 scale1 = Vector3.one;
		Vector3 scale2 = Vector3.one;
		Vector3 scale3 = Vector3.one;
        
        switch(arrange)
		{
			case ArrangeType.Center:
				{
					// 왼쪽 이동
					if(moveDir == Direction.Left)
					{
						// Moving left: slot 0 leads on the left and all three images are mirrored
						// with x scale -1.
						target1 = new Vector3(-marginX, 0, 0);
						target2 = new Vector3(0, 0, 0);
						target3 = new Vector3(marginX, 0, 0);
						
						scale1 = new Vector3(-1,1,1);
						scale2 = new Vector3(-1,1,1);
						scale3 = new Vector3(-1,1,1);
					}
					// 오른쪽 이동
					else if(moveDir == Direction.Right)
					{
						// Moving right: slot 0 leads at +marginX, and scales stay at one.
						target1 = new Vector3(marginX, 0, 0);
						target2 = new Vector3(0, 0, 0);
						target3 = new Vector3(-marginX, 0, 0);
					}					
				}
				break;
			case ArrangeType.TopRight:
				{
					// Turning down at the right edge: slot 0 drops below the middle and faces
					// back; slot 2 trails on the left.
					target1 = new Vector3(0, -marginY, 0);
					target2 = new Vector3(0, 0, 0);
					target3 = new Vector3(-marginX, 0, 0);
					
					scale1 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.BottomRight:
				{
					target1 = new Vector3(-marginX, 0, 0);
					target2 = new Vector3(0, 0, 0);
					target3 = new Vector3(0, marginY, 0);
					
					scale1 = new Vector3(-1,1,1);
					scale2 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.TopLeft:
				{
					target1 = new Vector3(0, -marginY, 0);
					target2 = new Vector3(0, 0, 0);
					target3 = new Vector3(marginX, 0, 0);
					
					scale2 = new Vector3(-1,1,1);
					scale3 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.BottomLeft:
				{
					target1 = new Vector3(marginX, 0, 0);
					target2 = new Vector3(0, 0, 0);
					target3 = new Vector3(0, marginY, 0);
					
					scale3 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.Right:
				{
					// A vertical column, with slot 0 at the bottom and slot 2 at the top.
					target1 = new Vector3(0, -marginY, 0);
					target2 = new Vector3(0, 0, 0);
					target3 = new Vector3(0, marginY, 0);
				}
				break;
		}
		
		characters[0].cachedTransform.localPosition = baseCharacter1 + ((target1 - baseCharacter1) * m_deltaTimeForArrange);
		characters[1].cachedTransform.localPosition = baseCharacter2 + ((target2 - baseCharacter2) * m_deltaTimeForArrange);
		characters[2].cachedTransform.localPosition = baseCharacter3 + ((target3 - baseCharacter3) * m_deltaTimeForArrange);
		
		characters[0].characterImage.cachedTransform.localScale = scale1;
		characters[1].characterImage.cachedTransform.localScale = scale2;
		characters[2].characterImage.cachedTransform.localScale = scale3;

		// The formation finishes when progress reaches 1.
		if(m_deltaTimeForArrange>=1)
		{
			isArrange = false;
		}
		else
		{
			m_deltaTimeForArrange += Time.deltaTime * (moveSpeed * shoesEffect / 10f);
		}
	}

	public void SetShoesEffect() {
		// Shoes are 20% faster once stage index 2 is unlocked.
		if(GameManager.unlockedStages[2]) {
			shoesEffect = 1.2f;
		} else {
			shoesEffect = 1f;
		}
	}
	
	/// <summary>
	/// Animates a swap once the group has stopped. Dig has already swapped the array entries, so
	/// baseCharacter1 holds the new digger's old spot. With changeOrder 1, slots 0 and 1 trade
	/// places directly. With changeOrder 2, both characters first meet at slot 1's spot (base2);
	/// then, as changeOrder 3, slot 0 goes on to base3 and slot 2 to base1.
	/// </summary>
	void _UpdateChangeCharacterPosition()
	{
		if(!isChangePosition||isMove)
		{
			return;
		}
		
		if(isChangePositionSetting)
		{
			isChangePositionSetting = false;
			m_deltaTimeForChangePosition = 0f;	
				
			baseCharacter1 = characters[0].cachedTransform.localPosition ;
			baseCharacter2 = characters[1].cachedTransform.localPosition ;
			baseCharacter3 = characters[2].cachedTransform.localPosition ;
			
			// The new digger takes the outgoing digger's facing, and the outgoing one gets the
			// opposite x sign and restarts its idle motion.
			if(changeOrder == 1)
			{
				Vector3 scale1 = characters[0].characterImage.cachedTransform.localScale;
				
				characters[0].characterImage.cachedTransform.localScale = characters[1].characterImage.cachedTransform.localScale;
				
				if(scale1.x>0)
					scale1.x = -1f;
				else
					scale1.x = 1f;
					
				characters[1].characterImage.cachedTransform.localScale = scale1;
				
				characters[1].characterImage.transform.animation.Play("DigMove");
			}
			else
			{
				Vector3 scale1 = characters[0].characterImage.cachedTransform.localScale;
				
				characters[0].characterImage.cachedTransform.localScale = characters[2].characterImage.cachedTransform.localScale;
				
				if(scale1.x>0)
					scale1.x = -1f;
				else
					scale1.x = 1f;
					
				characters[2].characterImage.cachedTransform.localScale = scale1;
				
				characters[2].characterImage.animation.Play("DigMove");
			}			
		}
		else
		{
			if(changeOrder==1)
			{
				characters[0].cachedTransform.localPosition 
				= baseCharacter1 + ((baseCharacter2 - baseCharacter1) * m_deltaTimeForChangePosition);
				
				characters[1].cachedTransform.localPosition 
				= baseCharacter2 + ((baseCharacter1 - baseCharacter2) * m_deltaTimeForChangePosition);
			}
			else if(changeOrder==2)
			{
				characters[0].cachedTransform.localPosition 
				= baseCharacter1 + ((baseCharacter2 - baseCharacter1) * m_deltaTimeForChangePosition);
				
				characters[2].cachedTransform.localPosition 
				= baseCharacter3 + ((baseCharacter2 - baseCharacter3) * m_deltaTimeForChangePosition);
			}
			else
			{
				characters[0].cachedTransform.localPosition 
				= baseCharacter2 + ((baseCharacter3 - baseCharacter2) * m_deltaTimeForChangePosition);
				
				characters[2].cachedTransform.localPosition 
				= baseCharacter2 + ((baseCharacter1 - baseCharacter2) * m_deltaTimeForChangePosition);
			}
		}
			
		// After the first leg of a two-leg swap, progress restarts for the second leg. Otherwise
		// positions snap to their exact end points, facing is set from the formation, and digging
		// resumes.
		if(m_deltaTimeForChangePosition>=1)
		{
			if(changeOrder == 2)
			{
				m_deltaTimeForChangePosition = 0;
				changeOrder++;
			}
			else
			{
				SetCharacterDirection();

				isArrangeSetting = true;
				
				if(changeOrder==1)
				{
					characters[0].cachedTransform.localPosition = baseCharacter2;
					characters[1].cachedTransform.localPosition = baseCharacter1;
				}
				else
				{
					characters[0].cachedTransform.localPosition = baseCharacter3;
					characters[2].cachedTransform.localPosition = baseCharacter1;
				}		
								
				m_deltaTimeForChangePosition = 0;
				isChangePosition = false;

				// The first swap in the tutorial pauses for its explanation instead of digging.
				if(Tutorial.Instance.isPlay)
				{
					if(!Tutorial.Instance.isFirstChangedPosition)
					{
						isNextDig = false;
						
						Tutorial.Instance.ChangePositionTutorial();
						Pause();
					}
					else
					{
						Dig();
					}
				}
				else
				{
					Dig();
				}
			}
		}
		else
		{
			m_deltaTimeForChangePosition += Time.deltaTime * changeSpeed * shoesEffect;
		}
	}
	
	/// <summary>
	/// Applies the same facing table as the arrangement step, but at once and without moving
	/// anyone.
	/// </summary>
	public void SetCharacterDirection() 
	{
		Vector3 scale1 = Vector3.one;
		Vector3 scale2 = Vector3.one;
		Vector3 scale3 = Vector3.one;
		
		switch(arrange)
		{
			case ArrangeType.Center:
				{
					// 왼쪽 이동
					if(moveDir == Direction.Left)
					{
						scale1 = new Vector3(-1,1,1);
						scale2 = new Vector3(-1,1,1);
						scale3 = new Vector3(-1,1,1);
					}
				}
				break;
			case ArrangeType.TopRight:
				{
					scale1 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.BottomRight:
				{	
					scale1 = new Vector3(-1,1,1);
					scale2 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.TopLeft:
				{	
					scale2 = new Vector3(-1,1,1);
					scale3 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.BottomLeft:
				{
					scale3 = new Vector3(-1,1,1);
				}
				break;
			case ArrangeType.Right:
				{					
				}
				break;
		}
		
		characters[0].characterImage.cachedTransform.localScale = scale1;
		characters[1].characterImage.cachedTransform.localScale = scale2;
		characters[2].characterImage.cachedTransform.localScale = scale3;
	}

	/// <summary>
	/// True while a scheduled hit is waiting for digDelayTime to pass.
	/// </summary>
	bool isNextDig;
	
	/// <summary>
	/// Moves the group from basePos by one step along moveDir, scaled by progress. At 1 or more it
	/// snaps to the exact step end so that rounding does not build up, and then calls Dig unless
	/// the opening script is running.
	/// </summary>
	void _UpdateMovePosition()
	{
		if(!isMove)
		{
			return;
		}	

		switch(moveDir)
		{
			case Direction.StartDown:
			{
				cachedTransform.localPosition = basePos + (new Vector3(0f, -startMarginY, 0)*m_deltaTime); 
			}
			break;
			case Direction.Down:
			{
				cachedTransform.localPosition = basePos + (new Vector3(0f, -marginY, 0)*m_deltaTime); 
			}
			break;
			case Direction.Left:
			{
				cachedTransform.localPosition = basePos + (new Vector3(-marginX, 0, 0)*m_deltaTime); 
			}
			break;
			case Direction.Right:
			{
				cachedTransform.localPosition = basePos + (new Vector3(marginX, 0, 0)*m_deltaTime); 
			}
			break;
		}

		if(m_deltaTime >= 1f)
		{
			switch(moveDir)
			{
				case Direction.StartDown:
				{
					targetPos = basePos + (new Vector3(0f, -startMarginY, 0)); 
				}
				break;
				case Direction.Down:
				{
					targetPos = basePos + (new Vector3(0f, -marginY, 0)); 
				}
				break;
				case Direction.Left:
				{
					targetPos = basePos + (new Vector3(-marginX, 0, 0)); 
				}
				break;
				case Direction.Right:
				{
					targetPos = basePos + (new Vector3(marginX, 0, 0)); 
				}
				break;
			}
			
			cachedTransform.localPosition = targetPos;
			isMove = false;
			m_deltaTime = 0;
			
			if(!isStartDig)
			{
				Dig();
			}
		}
		else
		{
			m_deltaTime += Time.deltaTime * (moveSpeed * shoesEffect / 10f);
		}
	}

	/// <summary>
	/// Once the delay passes, slot 0 hits currentBlock with its power. Break returning true means
	/// the block is gone. The line number passed to Break is the count of finished lines plus one.
	/// </summary>
	void _UpdateDig()
	{
		if(!isNextDig)
		{
			return;
		}
		
		if(Time.time-digStartTime > digDelayTime)
		{
			bool isBreak = false;
			
			isBreak = currentBlock.Break(characters[0].info.power, breakLineCount + 1);

			// The hit sound is chosen by slot 0's object name; other names play nothing.
			switch(characters[0].name)
			{
				case "character1":
					AudioManager.Instance.PlaySFX( AudioManager.SFXType.Soil, true );
				break;

				case "character2":
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.Wood, true);
				break;

				case "character3":
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.Rock, true);
				break;
			}
				
			bool isError =  false;

			if(isBreak)
			{
				// In the first tutorial step, the first broken block pauses for the coin lesson
				// before any stamina is spent.
				if(GameManager.tutCount==0 && Tutorial.Instance.isPlay &! Tutorial.Instance.isFirstCoinSwiped)
				{
					Tutorial.Instance.PauseForCoinTutorial();

					isNextDig = false;
				
					Pause();
				}
				else
				{
					// A broken block costs stamina unless the character is in fever mode or the
					// block is a DeadHurdle. DecreaseStamina returning true ends the run.
					if(!characters[0].isFeverMode && currentBlock.currentType!=BlockManager.BlockType.DeadHurdle)
					{
						isError = characters[0].DecreaseStamina();
					}

					if(isError)
					{
						// The run ends: fever is switched off, the last block is counted, and
						// either the gold help panel opens or Stop starts.
						m_GameManager.currentPlayType = GameManager.PlayType.Block                                                                                 ;
						
						for(int a=0; a<3; a++)
						{
							characters[a].FeverMode(false);
						}

						isNextDig = false;
					
						if(!Tutorial.Instance.isPlay)
						{
							breakBlockCount++;
							GameManager.breakBlock++;

							// Each achievement fires only when the global count lands exactly on
							// its threshold.
							switch(GameManager.breakBlock) {
								case 10:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks10, 1);
								break;

								case 50:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks50, 1);
								break;

								case 100:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks100, 1 );
								break;

								case 500:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks500, 1 );
								break;
							
								case 1000:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks1000, 1 );
								break;
							}
						}
					
						if(!Tutorial.Instance.isPlay)
						{							
							if(Util.Rand(0, 10) > 9) {
								m_IngameUIManager.OpenGoldHelpInfo(false);
							}
							else
							{
								StartCoroutine("Stop");
							}
						}
					}
					else
					{
						// A successful break leaves the hit pending no longer and asks
						// _UpdateArrangeDirection to plan the next step.
						isNextDig = false;
						
						isArrangeDirection = true;
						characters[0].cachedSpriteAnimation.Stop(CharacterAnimation.AnimationState.Stop);
						
						for(int i = 0; i < characters.Length;i++)
						{
							characters[i].characterImage.animation.Play("DigMove");
						}
					
						if(!Tutorial.Instance.isPlay)
						{
							breakBlockCount++;
							GameManager.breakBlock++;

							switch(GameManager.breakBlock) {
								case 10:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks10, 1);
								break;

								case 50:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks50, 1);
								break;

								case 100:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks100, 1 );
								break;

								case 500:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks500, 1 );
								break;
							
								case 1000:
								GameCenterManager.Increment (GameCenterManager.AchievementName.Blocks1000, 1 );
								break;
							}
						}
					
						// A new row of blocks is added when breakBlockCount+3 is a multiple of 7
						// above 21. At 25 (28) a row is added; at 18 (21) it is not. The extra
						// side block depends on breakLineCount before the increment below.
						if((breakBlockCount+3) > 21 && (breakBlockCount+3)%7 == 0) {
							BlockManager.Instance.NextBlockLine();
							GroundBlockManager.Instance.NextBlock();
							BackBlockManager.Instance.NextBlock();
							SideBlockManager.Instance.NextBlock();

							if(breakLineCount % 5 == 0) {
								SideBlockManager.Instance.NextBlock ();
							}
						}
					
						// A line is complete at block counts 4, 11, 18, 25 and so on. The stage
						// bonus grows while it is below the number of completed lines
						// ((count+3)/7) and below 30, but only while the stage's floors are below
						// maxFloors.
						if((breakBlockCount+3)%7 == 0) {
							
							if(GameManager.stageBonusTime[GameManager.stage-1] < (breakBlockCount + 3)/7 && GameManager.stageBonusTime[GameManager.stage-1] < 30D ) {
								if(GameManager.stageFloors[GameManager.stage-1] < GameManager.maxFloors) {
									GameManager.stageBonusTime[GameManager.stage-1] ++; 
								}
								IngameUIManager.Instance.stageBonus[GameManager.stage-1].Set();
							}
							
							breakLineCount ++;
							
							switch(breakLineCount) {
								case 10:
									GameCenterManager.Increment (GameCenterManager.AchievementName.Lines10, 1 );
								break;
								
								case 20:
									GameCenterManager.Increment (GameCenterManager.AchievementName.Lines20, 1 );
								break;
								
								case 30:
									GameCenterManager.Increment (GameCenterManager.AchievementName.Lines30, 1 );
								break;
								
								case 40:
									GameCenterManager.Increment (GameCenterManager.AchievementName.Lines40, 1 );
								break;
								
								case 50:
									GameCenterManager.Increment (GameCenterManager.AchievementName.Lines50, 1 );
								break;
							}
							
							IngameUIManager.Instance.SetLine(breakLineCount, true);
						}
					}
					// Tutorial checkpoints after a break. The fever lesson sets the delay to 100
					// so that no hit lands before the next Dig sets the delay again.
					if(Tutorial.Instance.isPlay)
					{
						if(Tutorial.Instance.isFirstCoinSwiped &! Tutorial.Instance.isFirstFeverActivated)
						{
							Tutorial.Instance.PauseForFeverTutorial();
							Pause();
							digDelayTime = 100;
						}
						else if(Tutorial.Instance.isFirstCoinSwiped && Tutorial.Instance.isFirstFeverActivated && Tutorial.Instance.isFirstChangedPosition && !Tutorial.Instance.isFirstHurdleRemoved)
						{
							Tutorial.Instance.PlayHurdleTutorial();
							Pause();
						}
					}
				}
			}
			else
			{
				// A block that is not broken still costs stamina outside fever mode, even for
				// hurdles.
				if(!characters[0].isFeverMode)
				{
					isError = characters[0].DecreaseStamina();
				}

				if(isError)
				{
					for(int a=0; a<3; a++)
					{
						characters[a].FeverMode(false);
					}
					
					isNextDig = false;
					
					if(!Tutorial.Instance.isPlay)
					{						
						if(Util.Rand(0, 10) > 9) {
							m_IngameUIManager.OpenGoldHelpInfo(false);
						}
						else
						{
							StartCoroutine("Stop");
						}
					}
				}
				else
				{
					// Restarting the timer makes slot 0 hit the same block again after another
					// delay.
					digStartTime = Time.time;
					
					for(int a=0; a<3; a++)
					{
						characters[a].characterImage.animation.Stop("DigMove");
						characters[a].characterImage.transform.eulerAngles = Vector3.zero;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs once after each broken block. Near an edge (within marginX+0.1 of minX or maxX),
	/// moveCount walks a three-step turn: another sideways step in the Top formation, then a step
	/// down in the Bottom formation, then a reversal in Center. Away from an edge, moveCount resets
	/// and the group takes one more step the same way.
	/// </summary>
	void _UpdateArrangeDirection()
	{
		if(!isArrangeDirection)
		{
			return;
		}
		
		basePos = cachedTransform.localPosition;
			
		switch(moveDir)
		{
			case Direction.Right:
			{
				if(basePos.x > maxX - (marginX+0.1f))
				{					
					switch(moveCount)
					{
						case 0:
							moveDir = Direction.Right;
							arrange = ArrangeType.TopRight;
							break;
						case 1:
							moveDir = Direction.Down;
							arrange = ArrangeType.BottomRight;
							break;
						case 2:
							moveDir = Direction.Left;
							arrange = ArrangeType.Center;
							break;
					}
					
					moveCount++;
					
					isArrangeSetting = true;
					isArrange = true;
					isMove = true;
			
					isArrangeDirection = false;
				}
				else
				{
					moveCount = 0;
					isMove = true;
			
					isArrangeDirection = false;
				}
				
				break;
			}
			case Direction.Left:
			{	
				if(basePos.x < minX + (marginX+0.1f))
				{					
					switch(moveCount)
					{
						case 0:
							moveDir = Direction.Left;
							arrange = ArrangeType.TopLeft;
							break;
						case 1:
							moveDir = Direction.Down;
							arrange = ArrangeType.BottomLeft;
							break;
						case 2:
							moveDir = Direction.Right;
							arrange = ArrangeType.Center;
							break;
					}
					
					moveCount++;
					
					isArrangeSetting = true;
					isArrange = true;
					isMove = true;
			
					isArrangeDirection = false;
				}
				else
				{
					moveCount = 0;
					isMove = true;
			
					isArrangeDirection = false;
				}
				
				break;
			}
			// After the step down, the nearer edge decides which turn sequence continues.
			case Direction.Down:
			{
				if(basePos.x > maxX - (marginX+0.1f))
				{					
					switch(moveCount)
					{
						case 0:
							moveDir = Direction.Right;
							arrange = ArrangeType.TopRight;
							break;
						case 1:
							moveDir = Direction.Down;
							arrange = ArrangeType.BottomRight;
							break;
						case 2:
							moveDir = Direction.Left;
							arrange = ArrangeType.Center;
							break;
					}
					
					moveCount++;
					
					isArrangeSetting = true;
					isArrange = true;
					isMove = true;
			
					isArrangeDirection = false;
				}
				else if (basePos.x < minX + (marginX+0.1f))
				{					
					switch(moveCount)
					{
						case 0:
							moveDir = Direction.Left;
							arrange = ArrangeType.TopLeft;
							break;
						case 1:
							moveDir = Direction.Down;
							arrange = ArrangeType.BottomLeft;
							break;
						case 2:
							moveDir = Direction.Right;
							arrange = ArrangeType.Center;
							break;
					}
					
					moveCount++;
					
					isArrangeSetting = true;
					isArrange = true;
					isMove = true;
			
					isArrangeDirection = false;
				}		

				break;
			}
		}
	}
	
	/// <summary>
	/// Only Dig reads isPaused; _UpdateDig does not, so the callers clear isNextDig or push back
	/// the delay where a hit must wait.
	/// </summary>
	public void Pause()
	{
		isPaused = true;
		
		for(int a=0; a<3; a++)
		{
			characters[a].characterImage.animation.Stop("DigMove");
		}
	}
	
	public void Resume()
	{
		isPaused = false;
		
		for(int a=0; a<3; a++)
		{
			characters[a].characterImage.animation.Play("DigMove");
		}
		
		// Calling Dig needs a block in currentBlockList.
		Dig();
	}

	/// <summary>
	/// One random roll picks left or right; any other value does nothing.
	/// </summary>
	public void PlayMoveAround(int choice) {
		
		int choice_LR = Util.Rand(0, 2);
		
		switch (choice_LR) {
		case 0:
			MoveLeft(choice);
			break;
		case 1:
			MoveRight(choice);
			break;
		default:
			break;
		}
	}
	
	public void MoveLeft(int choice) {
		// Choices 0 to 2 move one slot. Choice 3 moves a random pair, and its case 3 moves no one.
		// The argument is the slot number plus one.
		switch(choice) {
		case 0:
			characters[0].MoveLeft(1);
			break;
		case 1:
			characters[1].MoveLeft(2);
			break;
		case 2:
			characters[2].MoveLeft(3);
			break;
		case 3:
			int choice_L = Util.Rand(0, 3);
			switch(choice_L) {
			case 0:
				characters[0].MoveLeft(1);
				characters[1].MoveLeft(2);
				break;
			case 1:
				characters[0].MoveLeft(1);
				characters[2].MoveLeft(3);
				break;
			case 2:
				characters[1].MoveLeft(2);
				characters[2].MoveLeft(3);
				break;
			case 3:
				break;
			}
			break;
		}
	}
	
	public void MoveRight(int choice) {
		switch(choice) {
		case 0:
			characters[0].MoveRight(1);
			break;
		case 1:
			characters[1].MoveRight(2);
			break;
		case 2:
			characters[2].MoveRight(3);
			break;
		case 3:
			int choice_L = Util.Rand(0, 3);
			switch(choice_L) {
			case 0:
				characters[0].MoveRight(1);
				characters[1].MoveRight(2);
				break;
			case 1:
				characters[0].MoveRight(1);
				characters[2].MoveRight(3);
				break;
			case 2:
				characters[1].MoveRight(2);
				characters[2].MoveRight(3);
				break;
			case 3:
				break;
			}
			break;
		}
	}
	
	float moveDeltaTime = 0;
	
	/// <summary>
	/// Only outside the Dig play type. The threshold is rolled again each frame between 0.25 and
	/// 1.0 seconds, so the gap between moves varies.
	/// </summary>
	public void _UpdateMoveAround()
	{
		if(!isMoveAround)
		{
			return;
		}
		
		if(GameManager.Instance.currentPlayType != GameManager.PlayType.Dig)
		{
			if(moveDeltaTime >= Util.RandFloat(0.25f, 1.0f))
			{
				int choice = Util.Rand(0, 4);
	
				PlayMoveAround(choice);
				
				moveDeltaTime = 0;
			}
			else
			{
				moveDeltaTime += Time.deltaTime;
			}
		}
		else {
			return;
		}
	}
	
	float speechStartTime;
	float speechDeltaTime = 0;
	
	/// <summary>
	/// Like the idle wandering, but with a threshold of 3 to 5 seconds before a random line is
	/// spoken.
	/// </summary>
	public void _UpdateSpeechBubble()
	{
		if(!isMoveAround)
		{
			return;
		}
		
		if(GameManager.Instance.currentPlayType != GameManager.PlayType.Dig)
		{
			if(speechDeltaTime >= Util.RandFloat(3.0f, 5.0f))
			{
				int choice = Util.Rand(0, 17); // choice 0 ~ 16
				
				SaySomething(choice);
				
				speechDeltaTime = 0;
			}
			else
			{
				speechDeltaTime += Time.deltaTime;
			}
		}
		else {
			return;
		}
	}
	
	/// <summary>
	/// Text id = stage base + choice, with base 201, 301 or 401 for stages 1 to 3 and 501 for any
	/// other stage. For example, stage 2 and choice 5 give 306. A randomly chosen slot speaks it.
	/// </summary>
	public void SaySomething(int choice) {
		string speech = string.Empty;
		if(GameManager.Instance.currentPlayType != GameManager.PlayType.Dig) {
			if(GameManager.stage == 1) {
				speech = I18NTexts.Get(201 + choice);
			}
			else if (GameManager.stage == 2) {
				speech = I18NTexts.Get(301 + choice);
			}
			else if (GameManager.stage == 3) {
				speech = I18NTexts.Get(401 + choice);
			}
			else {
				speech = I18NTexts.Get(501 + choice);
			}
			
			int index = Util.Rand(0, 2);
			
			characters[index].Speak(speech, choice, index);
		}
	}
}

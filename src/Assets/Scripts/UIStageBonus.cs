/*
 * Drives a timed coin bonus for one stage. Set arms it when the stage has floors, and Reset
 * disarms it and restores the covering block. While armed, Update pays coins each time bonusTime
 * elapses and otherwise steps a 17-frame gauge. Each payout goes into GameManager.savingCoin,
 * capped at saveCoinLimit, then is saved and the coin-dependent UI refreshed.
 */
using UnityEngine;

public class UIStageBonus : ObjectBase {

	/// <summary>
	/// One-based stage number; bonusStage - 1 indexes stageFloors and stageBonusTime.
	/// </summary>
	public int 				bonusStage 	= 1;
	
	public SpriteRenderer	block;
	public bool				isBonus;
	public float			bonusTime;
	public TextMesh			bonusValueText;
	public SpriteRenderer	bonusGauge;
	public Sprite[]			bonusSprites;
	
	private float			currentTime;
	private float			bonusStartTime;
	private int				bonusCoinValue;
	
	public TextMesh[]		bonusPrices;
	
	void Awake() {		
	}
	
	void Update() {
		if(!isBonus) return;
		if(Time.time - bonusStartTime > bonusTime) {
			bonusStartTime = Time.time;
			// The payout is bonusStage times ten times the floor count, so stage 2 with 3 floors
			// pays 60 per tick. Floor counts outside 1 to 5 keep the previous value.
			if(GameManager.stageFloors[bonusStage - 1] == 1) bonusCoinValue = bonusStage * 10;
			else if(GameManager.stageFloors[bonusStage - 1] == 2) bonusCoinValue = bonusStage * 20;
			else if(GameManager.stageFloors[bonusStage - 1] == 3) bonusCoinValue = bonusStage * 30;
			else if(GameManager.stageFloors[bonusStage - 1] == 4) bonusCoinValue = bonusStage * 40;
			else if(GameManager.stageFloors[bonusStage - 1] == 5) bonusCoinValue = bonusStage * 50;
            AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchCoin, true);
			
			SetBonusValue();
            // A payout is added only while the sum stays strictly below saveCoinLimit; otherwise
            // savingCoin is set to exactly the limit.
            if (GameManager.savingCoin + bonusCoinValue < GameManager.saveCoinLimit)
            {
                GameManager.savingCoin += bonusCoinValue;
                GameManager.Instance.SaveData();
                UIDisplaySavingCoin.Instance.SetCoin(GameManager.savingCoin);
                IngameUIManager.Instance.checkUpgradeCoin();
                IngameUIManager.Instance.checkAvilAlter();
                IngameUIManager.Instance.EnableQuickButton();
                UIHouseMenu.Instance.SetDisableBlock();
                GameManager.Instance.SaveData();
            }
            else
            {
                GameManager.savingCoin = GameManager.saveCoinLimit;
                GameManager.Instance.SaveData();
                UIDisplaySavingCoin.Instance.SetCoin(GameManager.savingCoin);
                IngameUIManager.Instance.checkUpgradeCoin();
                IngameUIManager.Instance.checkAvilAlter();
                IngameUIManager.Instance.EnableQuickButton();
                UIHouseMenu.Instance.SetDisableBlock();
                GameManager.Instance.SaveData();
            }
        } else {
			// The elapsed fraction picks one of 17 gauge frames, so bonusSprites needs 17 entries.
			// With bonusTime 10 and 4 s elapsed, 0.4 is above 6/17 but not above 7/17, so frame 6
			// is shown.
			currentTime = Time.time - bonusStartTime;
			if(currentTime / bonusTime <= 1/17f) bonusGauge.sprite = bonusSprites[0];
			else if(currentTime / bonusTime > 16/17f) bonusGauge.sprite = bonusSprites[16];
			else if(currentTime / bonusTime > 15/17f) bonusGauge.sprite = bonusSprites[15];
			else if(currentTime / bonusTime > 14/17f) bonusGauge.sprite = bonusSprites[14];
			else if(currentTime / bonusTime > 13/17f) bonusGauge.sprite = bonusSprites[13];
			else if(currentTime / bonusTime > 12/17f) bonusGauge.sprite = bonusSprites[12];
			else if(currentTime / bonusTime > 11/17f) bonusGauge.sprite = bonusSprites[11];
			else if(currentTime / bonusTime > 10/17f) bonusGauge.sprite = bonusSprites[10];
			else if(currentTime / bonusTime > 9/17f) bonusGauge.sprite = bonusSprites[9];
			else if(currentTime / bonusTime > 8/17f) bonusGauge.sprite = bonusSprites[8];
			else if(currentTime / bonusTime > 7/17f) bonusGauge.sprite = bonusSprites[7];
			else if(currentTime / bonusTime > 6/17f) bonusGauge.sprite = bonusSprites[6];
			else if(currentTime / bonusTime > 5/17f) bonusGauge.sprite = bonusSprites[5];
			else if(currentTime / bonusTime > 4/17f) bonusGauge.sprite = bonusSprites[4];
			else if(currentTime / bonusTime > 3/17f) bonusGauge.sprite = bonusSprites[3];
			else if(currentTime / bonusTime > 2/17f) bonusGauge.sprite = bonusSprites[2];
			else if(currentTime / bonusTime > 1/17f) bonusGauge.sprite = bonusSprites[1];
		}				
	}
	
	public void Set() {
		if(!isBonus) {
			bonusStartTime = Time.time;
			// A stage with no floors leaves the bonus unarmed, though bonusStartTime is still
			// reset.
			if(GameManager.stageFloors[bonusStage - 1] == 0) return;
			// Set uses a 10 second period, replacing the one Reset derives from stageBonusTime.
			bonusTime = 10;
			if(GameManager.stageFloors[bonusStage - 1] == 1) bonusCoinValue = bonusStage * 10;
			else if(GameManager.stageFloors[bonusStage - 1] == 2) bonusCoinValue = bonusStage * 20;
			else if(GameManager.stageFloors[bonusStage - 1] == 3) bonusCoinValue = bonusStage * 30;
			else if(GameManager.stageFloors[bonusStage - 1] == 4) bonusCoinValue = bonusStage * 40;
			else if(GameManager.stageFloors[bonusStage - 1] == 5) bonusCoinValue = bonusStage * 50;
			
			
			SetBonusValue();
			block.enabled = false;
			isBonus = true;
		}
		else {
			block.enabled = false;
		}
	}
	
	public void SetBonusValue() {
		bonusValueText.text = "x" + bonusCoinValue;
	}
	
	public void Reset() {
		isBonus = false;
		bonusStartTime = Time.time;
		// The period is 30 seconds minus the stage's bonus-time value truncated to int, so 4.7
		// gives 26.
		bonusTime = 30 - (int)(GameManager.stageBonusTime[bonusStage - 1]);
		currentTime = bonusTime;
		bonusGauge.sprite = bonusSprites[0];
		block.enabled = true;
	}
}

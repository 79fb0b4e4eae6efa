/*
 * Models one diggable block. SetBlock sets its type, sprite and energy, and for a hurdle it also
 * sets up the monster overlay and the collider. Break takes a hit power and either spends energy,
 * which updates the damage text and the cracked sprite, or destroys the block. Destroying it
 * spawns rewards through the coin, crystal and bonus managers and removes the first entry of
 * BlockManager's current block list. A Weak hurdle survives Break; HurdleBreak turns it into a
 * DeadHurdle once breakHurdleCount is zero, and the next Break then removes it. Sprites come from
 * ThemeManager arrays indexed by stage minus one and by damage level.
 */
using UnityEngine;

public class BlockObject : ObjectBase 
{
	public BlockManager.BlockType currentType;
	public BlockManager.HurdleType currentHurdleType;
	/// <summary>
	/// Remaining hit points. Break subtracts each surviving hit's power from it, and SetBlock
	/// overwrites it from type, level and stage.
	/// </summary>
	public float currentEnergy = 2;
	public float totalEnergy = 2;
	public int level = 1;
	public int number;
	/// <summary>
	/// Hurdle hits still needed. HurdleBreak acts only when this is exactly 0 and then sets it to
	/// -1, so the reward is given once.
	/// </summary>
	public int breakHurdleCount;
	
	/// <summary>
	/// Index of the next damage TextMesh to show, cycling through damage.
	/// </summary>
	public int currentTextCount;
	public ObjectBase hurdle;
	public TextMesh[] damage;
	
	public override void SetState(ObjectState state)
	{
		base.SetState(state);
	}
	
	/// <summary>
	/// Moves every damage text back to the block's local origin. It does not hide the texts or
	/// reset currentTextCount.
	/// </summary>
	public void DamageTextReset()
	{
		for(int i = 0; i < damage.Length; i++)
		{
			damage[i].gameObject.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// The energy formulas below use the level argument, while the level field stores one more.
	/// Break uses the field to scale coin value.
	/// </summary>
	public void SetBlock(Vector3 pos, BlockManager.BlockType type, int level)
	{
		cachedTransform.localPosition = pos;
		this.currentType = type;
		this.level = level + 1;
		
		bool isHurdle = false;
		switch(currentType)
		{
			case BlockManager.BlockType.Earth:
				cachedSpriteRenderer.sprite = ThemeManager.Instance.soilBlock[GameManager.stage-1][0];	
				// Earth example: level 2 at stage 1 gives 2 * 0.4 * 1 + 1 = 1.8 energy. Wood and
				// mineral multiply by 1 and 2 instead of 0.4 and add larger bases.
				this.currentEnergy = ((level) * 0.4f * GameManager.stage) + 1;
				break;
			case BlockManager.BlockType.Wood:
				cachedSpriteRenderer.sprite = ThemeManager.Instance.woodBlock[GameManager.stage-1][0];
				this.currentEnergy = ((level) * 1 * GameManager.stage) + 1.5f;
				break;
			case BlockManager.BlockType.Mineral:
				cachedSpriteRenderer.sprite = ThemeManager.Instance.mineralBlock[GameManager.stage-1][0];
				this.currentEnergy = ((level) * 2 * GameManager.stage) + 2;
				break;
			case BlockManager.BlockType.Hurdle:
				cachedSpriteRenderer.sprite = ThemeManager.Instance.soilBlock[GameManager.stage-1][0];
				// The tiny energy means nearly any hit reaches the hurdle handling in Break
				// instead of chipping energy.
				this.currentEnergy = 0.1f;
				isHurdle = true;
				break;
		}
		
		// Only hurdles show the monster overlay, hide the block sprite and enable the collider.
		// Other types reverse all three, so a reused block never keeps a leftover hurdle setup.
		if(isHurdle)
		{
			hurdle.cachedSpriteRenderer.enabled = true;
			cachedSpriteRenderer.enabled = false;
			
			int hurdleIndex = Util.Rand(0,1);
			// Hits needed grow with stage; for example, index 0 at stage 1 gives 0 + 5 + 1 = 6.
			// The same index picks the hurdle type and the monster sprite.
			this.breakHurdleCount = hurdleIndex + 5 + GameManager.stage;
			this.currentHurdleType = (BlockManager.HurdleType)hurdleIndex;
			
			cachedCollider2D.enabled = true;
			hurdle.cachedSpriteRenderer.sprite = ThemeManager.Instance.monster[GameManager.stage-1][(int)currentHurdleType];
		}
		else
		{
			hurdle.cachedSpriteRenderer.enabled = false;
			cachedSpriteRenderer.enabled = true;
			cachedCollider2D.enabled = false;
		}
		
		// Keeps the starting energy so Break can compute the remaining fraction for the cracked
		// sprite.
		this.totalEnergy = currentEnergy;
	}
	
	/// <summary>
	/// Returns true when the block was deactivated. The particle effect plays on every hit to
	/// earth, wood or mineral, before the outcome is decided.
	/// </summary>
	public bool Break(float power, int line)
	{
		switch(currentType)
		{
			case BlockManager.BlockType.Earth:
				EffectManager.Instance.SetEffect(EffectManager.EffectType.soil, cachedTransform.position, power);
				break;
			case BlockManager.BlockType.Wood:
				EffectManager.Instance.SetEffect(EffectManager.EffectType.wood, cachedTransform.position, power);
				break;
			case BlockManager.BlockType.Mineral:
				EffectManager.Instance.SetEffect(EffectManager.EffectType.mineral, cachedTransform.position, power);
				break;
			case BlockManager.BlockType.Hurdle:
				break;
		}
		
		bool dead = false;
		// HurdleBreak has already cleared a DeadHurdle, so any further hit removes it whatever the
		// power.
		if(currentType == BlockManager.BlockType.DeadHurdle)
		{
			dead = true;
			SetState(ObjectBase.ObjectState.Inactive);
			// Removes the list's first entry rather than this block by reference, and does nothing
			// on an empty list.
			if(BlockManager.Instance.currentBlockList.Count != 0)
				BlockManager.Instance.currentBlockList.RemoveAt(0);
		}
		else if(currentEnergy - power < 0)
		{
			// The break test is strict: energy 1.8 hit by power 1.8 leaves 0 and survives, and the
			// next hit breaks it. random is compared with 0.1 * stage below, for example 0.2 at
			// stage 2.
			float random = Util.RandFloat(0, 2);
			bool isHurdle = false;
			if(GameManager.Instance.isDoubleCoin == false)
			{
				// On the 20th broken line the reward depends only on the stage, not on the block
				// type. isHurdle stays false, so even a hurdle block is deactivated below.
				if(CharacterManager.Instance.breakLineCount == 20)
				{		
					switch(GameManager.stage)
					{
						case 1:
							BonusManager.Instance.SetBonus(this.cachedTransform.position);
							break;
						case 2:
							CoinManager.Instance.SetCoin(8,GameManager.stage*GameManager.stage*level, 
														 this.cachedTransform.position);
							break;
						case 3:
							CrystalManager.Instance.SetCrystal(5,this.cachedTransform.position);
							break;
						case 4:
							CoinManager.Instance.SetCoin(10,GameManager.stage*GameManager.stage*level, 
														 this.cachedTransform.position);
							CrystalManager.Instance.SetCrystal(10,this.cachedTransform.position);
							break;
					}
				}
				else
				{
					switch(currentType)
					{
						case BlockManager.BlockType.Earth:
							AudioManager.Instance.PlaySFX(AudioManager.SFXType.DestroySoil, true);
							CoinManager.Instance.SetCoin(2,GameManager.stage*GameManager.stage*level, 
													 	 this.cachedTransform.position);
							break;
						case BlockManager.BlockType.Wood:
							AudioManager.Instance.PlaySFX(AudioManager.SFXType.DestroyWood, true);
							// Wood gives either a bonus box or a coin drop, never both; mineral
							// instead adds one crystal to a smaller coin call.
							if(random < 0.1f * GameManager.stage)
								BonusManager.Instance.SetBonus(this.cachedTransform.position);
							else
								CoinManager.Instance.SetCoin(1,GameManager.stage*GameManager.stage*level, 
													 this.cachedTransform.position);
							break;
						case BlockManager.BlockType.Mineral:
							AudioManager.Instance.PlaySFX(AudioManager.SFXType.DestroyRock, true);
							if(random < 0.1f * GameManager.stage)
							{
								CoinManager.Instance.SetCoin(3,GameManager.stage*GameManager.stage*level, 
												 this.cachedTransform.position);
								CrystalManager.Instance.SetCrystal(1,this.cachedTransform.position);
							}
							else
							{
								CoinManager.Instance.SetCoin(6,GameManager.stage*GameManager.stage*level, 
													 this.cachedTransform.position);
							}
							break;
						case BlockManager.BlockType.Hurdle:
							isHurdle = true;
							break;
					}
				}
			}
			else
			{
				// Double-coin mode mirrors the normal branch with larger first arguments to
				// SetCoin and SetCrystal, and plays no destroy sounds.
				if(CharacterManager.Instance.breakLineCount == 20)
				{		
					switch(GameManager.stage)
					{
						case 1:
							BonusManager.Instance.SetBonus(this.cachedTransform.position);
							break;
						case 2:
							CoinManager.Instance.SetCoin(15,GameManager.stage*GameManager.stage*level, 
														 this.cachedTransform.position);
							break;
						case 3:
							CrystalManager.Instance.SetCrystal(15,this.cachedTransform.position);
							break;
						case 4:
							CoinManager.Instance.SetCoin(20,GameManager.stage*GameManager.stage*level, 
														 this.cachedTransform.position);
							CrystalManager.Instance.SetCrystal(20,this.cachedTransform.position);
							break;
					}
				}
				else
				{
					switch(currentType)
					{
						case BlockManager.BlockType.Earth:
							CoinManager.Instance.SetCoin(4,GameManager.stage*GameManager.stage*level, 
													 	 this.cachedTransform.position);
							break;
						case BlockManager.BlockType.Wood:
							if(random < 0.1f * GameManager.stage)
								BonusManager.Instance.SetBonus(this.cachedTransform.position);
							else
								CoinManager.Instance.SetCoin(2,GameManager.stage*GameManager.stage*level, 
													 this.cachedTransform.position);
							break;
						case BlockManager.BlockType.Mineral:
							if(random < 0.1f * GameManager.stage)
							{
								CoinManager.Instance.SetCoin(6,GameManager.stage*GameManager.stage*level, 
												 this.cachedTransform.position);
								CrystalManager.Instance.SetCrystal(1,this.cachedTransform.position);
							}
							else
							{
								CoinManager.Instance.SetCoin(12,GameManager.stage*GameManager.stage*level, 
													 this.cachedTransform.position);
							}
							break;
						case BlockManager.BlockType.Hurdle:
							isHurdle = true;
							break;
					}
				}
			}
			
			// A Slow hurdle slows the first character and is removed. A Weak hurdle stays in place
			// with its energy untouched, and Break returns false.
			if(isHurdle)
			{
				switch(currentHurdleType)
				{
					case BlockManager.HurdleType.Slow:
						CharacterManager.Instance.characters[0].Slow();
						SetState(ObjectBase.ObjectState.Inactive);
						if(BlockManager.Instance.currentBlockList.Count != 0)
							BlockManager.Instance.currentBlockList.RemoveAt(0);
						dead = true;
						break;
					case BlockManager.HurdleType.Weak:
						dead = false;
						break;
				}
			}
			else
			{
				SetState(ObjectBase.ObjectState.Inactive);
				if(BlockManager.Instance.currentBlockList.Count != 0)
					BlockManager.Instance.currentBlockList.RemoveAt(0);
				dead = true;
			}
		}
		else
		{
			// On a surviving hit, this shows the next damage text, then picks a cracked sprite
			// from the remaining fraction.
			currentEnergy -= power;
			// When every damage text has been used, this hit shows none and the index wraps to 0.
			if(currentTextCount != damage.Length)
			{
				damage[currentTextCount].gameObject.SetActive(true);
				damage[currentTextCount].text = "- " + power;
				damage[currentTextCount].animation.Play();
				currentTextCount++;	
			}
			else
				currentTextCount = 0;
	
			
			// Example: with total 10, remaining 6 gives 0.6 and sprite 1, remaining 2 gives 0.2
			// and sprite 2, and anything above 0.7 keeps sprite 0. Hurdles keep their sprite
			// because the switch below skips them.
			int currentDamageSprite = 0;
			if(currentEnergy/totalEnergy <= 0.2f)
				currentDamageSprite = 2;
			else if(currentEnergy/totalEnergy <= 0.7f)
				currentDamageSprite = 1;
			
			switch(currentType)
			{
				case BlockManager.BlockType.Earth:
					this.cachedSpriteRenderer.sprite = ThemeManager.Instance.soilBlock[GameManager.stage-1][currentDamageSprite];
					break;
				case BlockManager.BlockType.Wood:
					this.cachedSpriteRenderer.sprite = ThemeManager.Instance.woodBlock[GameManager.stage-1][currentDamageSprite];
					break;
				case BlockManager.BlockType.Mineral:
					this.cachedSpriteRenderer.sprite = ThemeManager.Instance.mineralBlock[GameManager.stage-1][currentDamageSprite];
					break;
			}
		}
		
		return dead;
	}
	
	public void HideText()
	{}
	
	public void HurdleBreak()
	{
		// Hides the monster and makes the block a DeadHurdle, so the next Break removes it. It
		// then calls SetCoin and, when the random draw is under 0.1 * stage, adds one crystal.
		if(breakHurdleCount == 0)
		{
			// During the tutorial's first hurdle, the global breakMonster total and the
			// achievements are skipped, and the hurdle info opens instead.
			if(Tutorial.Instance.isPlay == true && Tutorial.Instance.isFirstHurdleRemoved == false)
			{
				CharacterManager.Instance.breakMonsterCount++;
				breakHurdleCount = -1;
				hurdle.cachedSpriteRenderer.enabled = false;
				currentType = BlockManager.BlockType.DeadHurdle;
				
				float random = Util.RandFloat(0, 1);
				
				CoinManager.Instance.SetCoin(3,1,this.cachedTransform.position);
				if(random < 0.1f * GameManager.stage)
					CrystalManager.Instance.SetCrystal(1,this.cachedTransform.position);
				
				Tutorial.Instance.OpenHurdleInfo();
			}
			else
			{
				CharacterManager.Instance.breakMonsterCount++;
				
				GameManager.breakMonster += 1;
				// Achievements fire only when the running total hits exactly 10, 25, 50, 100 or
				// 500.
				switch(GameManager.breakMonster)
				{
					case 10:
						GameCenterManager.Increment(GameCenterManager.AchievementName.Hurdles10, 1);
						break;
					case 25:
						GameCenterManager.Increment(GameCenterManager.AchievementName.Hurdles25, 1);
						break;
					case 50:
						GameCenterManager.Increment(GameCenterManager.AchievementName.Hurdles50, 1);
						break;
					case 100:
						GameCenterManager.Increment(GameCenterManager.AchievementName.Hurdles100, 1);
						break;
					case 500:
						GameCenterManager.Increment(GameCenterManager.AchievementName.Hurdles500, 1);
						break;
				}
				
				breakHurdleCount = -1;
				hurdle.cachedSpriteRenderer.enabled = false;
				currentType = BlockManager.BlockType.DeadHurdle;
				
				float random = Util.RandFloat(0, 1);
				
				CoinManager.Instance.SetCoin(3,1,this.cachedTransform.position);
				if(random < 0.1f * GameManager.stage)
					CrystalManager.Instance.SetCrystal(1,this.cachedTransform.position);
			}
		}
	}
}

/*
 * Lets the player tap a hurdle on a block to break it one hit at a time. Each valid press plays
 * the break animation, lowers the remaining hit count and plays a touch sound chosen by hurdle
 * type. When the count reaches zero, it plays a destroy sound and calls HurdleBreak. Presses are
 * ignored while paused, under the tutorial hurdle lock, or while the death tip is showing.
 */
using UnityEngine;

public class UIButtonForBreakHurdle : UIButton
{
	/// <summary>
	/// The hit count and animation come from this reference, while the hurdle type and block type
	/// are read from the BlockObject on this same GameObject.
	/// </summary>
	public BlockObject cachedBlockObject;
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(press && !GameManager.Instance.isPaused && !Tutorial.Instance.isHurdleLock && !IngameUIManager.Instance.isDeathTip)
		{
			cachedBlockObject.hurdle.cachedAnimation.Play("BreakHurdle");
			
			cachedBlockObject.breakHurdleCount--;
			
			if(GetComponent<BlockObject>().currentHurdleType == BlockManager.HurdleType.Weak)
			{
				// Dead-hurdle blocks play no touch sound.
				if(GetComponent<BlockObject>().currentType != BlockManager.BlockType.DeadHurdle)
				{	
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchMonster);
				}
			}
			else
			{
				if(GetComponent<BlockObject>().currentType != BlockManager.BlockType.DeadHurdle)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SFXType.TouchWeb);
				}
			}
			
			
			// Example: with breakHurdleCount 3, the third press brings it to 0 and breaks the
			// hurdle. A count already at 0 drops to -1 and breaks on the next press.
			if(cachedBlockObject.breakHurdleCount <= 0)
			{
				if(GetComponent<BlockObject>().currentHurdleType == BlockManager.HurdleType.Weak)
				{
					if(GetComponent<BlockObject>().currentType != BlockManager.BlockType.DeadHurdle)
					{	
						AudioManager.Instance.PlaySFX(AudioManager.SFXType.DestroyMonster);
					}
				}
				else
				{
					if(GetComponent<BlockObject>().currentType != BlockManager.BlockType.DeadHurdle)
					{
						AudioManager.Instance.PlaySFX(AudioManager.SFXType.DestroyWeb);
					}
				}
				
				cachedBlockObject.HurdleBreak();
			}
		}
	}
}

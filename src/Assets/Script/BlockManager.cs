/*
 * Builds the diggable block grid from a pool of 100 pre-made BlockObjects, seven per row. SetBlock
 * lays the opening grid, SetTutorialBlock lays a ten-row grid that resumes after a given block
 * count, NextBlockLine appends one row below, and Clear returns every block to the pool. All of
 * them share the dir field, which flips after each row, so rows zigzag and a row added later
 * continues the pattern.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockManager : ObjectBase
{
	private void Awake()
	{
		m_instance = this;
		
		for (int i = 1; i <= 100; i++)
		{
			GameObject subObj = Instantiate(blockGameObject, new Vector3(999f, 999f, 999f), Quaternion.identity) as GameObject;
			subObj.name = "block"+i;
			subObj.transform.parent = this.cachedTransform;
			
			blockObjects.Add(subObj.GetComponent<BlockObject>());
		}
		currentVert = vert;
	}
	
	public void SetTutorialBlock(int lastBlockCount)
	{
		// leftLine is the first row still holding blocks and startIdx is its first filled column,
		// both counted past the four blocks of row 0. For example, lastBlockCount 12 gives
		// leftLine (8 / 7) + 1 = 2 and startIdx 8 % 7 = 1.
		int leftLine = 0;
		if (lastBlockCount > 4)
		{
			leftLine = ((lastBlockCount - 4) / 7) + 1;
		}
		int startIdx = (lastBlockCount - 4) % 7;
		
		// 블럭 깔기
		if(lastBlockCount <= 4)
		{
			for (int i = 0; i < 10; i++)
			{
				if (i != 0)
				{
					for (int j = 0; j < 7; j++)
					{
						// 굳이 첫째줄이 아니더라도 튜토리얼 시 보여질 블럭을 먼저 깔아놓는다
						if (i == 1)
						{
							// Row 1 starts with fixed Wood, Mineral and Hurdle blocks in columns 0
							// to 2; every other tutorial block takes a type from Util.Rand(0, 2).
							if (j == 0)
							{
								BlockObject bo = GetBlock();
								bo.SetState(ObjectBase.ObjectState.Active);
								// The number is (i * 7 + 1) * (j + 1), so row 1 column 0 gives 8
								// and column 2 gives 24.
								bo.number = (i * 7 + 1) * (j + 1);
								// With dir -1 and blockStartX -3, a row runs leftward from x = 3
								// in steps of marginX; the next row, with dir 1, runs rightward
								// from x = -3.
								Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
								bo.SetBlock(pos, BlockType.Wood, i + 1);
								currentBlockList.Add (bo);
							}
							else if (j == 1)
							{
								BlockObject bo = GetBlock();
								bo.SetState(ObjectBase.ObjectState.Active);
								bo.number = (i * 7 + 1) * (j + 1);
								Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
								bo.SetBlock(pos, BlockType.Mineral, i + 1);
								currentBlockList.Add (bo);
							}
							else if (j == 2)
							{
								BlockObject bo = GetBlock();
								bo.SetState(ObjectBase.ObjectState.Active);
								bo.number = (i * 7 + 1) * (j + 1);
								Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
								bo.SetBlock(pos, BlockType.Hurdle, i + 1);
								currentBlockList.Add (bo);
							}
							else
							{
								BlockObject bo = GetBlock();
								bo.SetState(ObjectBase.ObjectState.Active);
								bo.number = (i * 7 + 1) * (j + 1);
								Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
								int type = Util.Rand(0, 2);
								bo.SetBlock(pos, (BlockType)type, i + 1);
								currentBlockList.Add (bo);
							}
						}
						else
						{
							BlockObject bo = GetBlock();
							bo.SetState(ObjectBase.ObjectState.Active);
							bo.number = (i * 7 + 1) * (j + 1);
							Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
							int type = Util.Rand(0, 2);
							bo.SetBlock(pos, (BlockType)type, i + 1);
							currentBlockList.Add (bo);
						}
					}
					dir *= -1f;
				}
				else
				{
					// Row 0 shows only columns 3 to 6, and lastBlockCount removes them from the
					// left: 0 lays all four, 2 lays columns 5 and 6, and 4 lays none.
					for (int j = 0; j < 7; j++)
					{
						// 굳이 첫째줄이 아니더라도 튜토리얼 시 보여질 블럭을 먼저 깔아놓는다
						if (j < 3)
						{}
						else
						{
							if (j == 3)
							{
								if (lastBlockCount == 0)
								{
									BlockObject bo = GetBlock();
									bo.SetState(ObjectBase.ObjectState.Active);
									bo.number = (i * 7 + 1) * (j + 1);
									Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
									bo.SetBlock(pos, BlockType.Earth, i + 1);
									currentBlockList.Add (bo);
								}
							}
							else if (j == 4)
							{
								if (lastBlockCount <= 1)
								{
									BlockObject bo = GetBlock();
									bo.SetState(ObjectBase.ObjectState.Active);
									bo.number = (i * 7 + 1) * (j + 1);
									Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
									bo.SetBlock(pos, BlockType.Earth, i + 1);
									currentBlockList.Add (bo);
								}
							}
							else if (j == 5)
							{
								if (lastBlockCount <= 2)
								{
									BlockObject bo = GetBlock();
									bo.SetState(ObjectBase.ObjectState.Active);
									bo.number = (i * 7 + 1) * (j + 1);
									Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
									bo.SetBlock(pos, BlockType.Earth, i + 1);
									currentBlockList.Add (bo);
								}
							}
							else
							{
								if (lastBlockCount <= 3)
								{
									BlockObject bo = GetBlock();
									bo.SetState(ObjectBase.ObjectState.Active);
									bo.number = (i * 7 + 1) * (j + 1);
									Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
									bo.SetBlock(pos, BlockType.Earth, i + 1);
									currentBlockList.Add (bo);
								}
							}
						}
					}
					dir *= -1f;
				}
			}
		}
		else
		{
			// Rows before leftLine are not laid, so an odd leftLine flips dir once. This gives
			// that row the direction it would have had if the earlier rows had each flipped dir.
			if (leftLine % 2 != 0)
			{
				dir *= -1f;
			}
			// The tutorial grid always ends at row 9, whatever vert is.
			for (int i = leftLine; i < 10; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					if (i != leftLine)
					{
						BlockObject bo = GetBlock();
						bo.SetState(ObjectBase.ObjectState.Active);
						bo.number = (i * 7 + 1) * (j + 1);
						Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
						int type = Util.Rand(0, 2);
						bo.SetBlock(pos, (BlockType)type, i + 1);
						currentBlockList.Add (bo);
					}
					else
					{
						// 첫 블럭인 경우일 때
						if (j < startIdx)
							continue;
						// In the first remaining row, only columns from startIdx onward are laid.
						BlockObject bo = GetBlock();
						bo.SetState(ObjectBase.ObjectState.Active);
						bo.number = (i * 7 + 1) * (j + 1);
						Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
						int type = Util.Rand(0, 2);
						bo.SetBlock(pos, (BlockType)type, i + 1);
						currentBlockList.Add (bo);
					}
				}
				dir *= -1f;
			}
		}
	}
	
	public void SetBlock()
	{
		isFirstLine = true;
		
		for (int i = 0; i < this.vert; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				// The first row leaves columns 0 to 2 empty, so it holds four blocks.
				if (isFirstLine && j < 3)
				{
					continue;
				}
				
				BlockObject bo = GetBlock();
				bo.SetState(ObjectBase.ObjectState.Active);
				bo.number = (i * 7 + 1) * (j + 1);
				Vector3 pos = new Vector3(dir * blockStartX + dir * j * marginX, blockStartY - i * marginY, 0);
				int type = 0;
				// chance of Hurdle
				if (Util.RandFloat(0, 1.0f) < (GameManager.stage * 0.1f))
				{
					// The threshold is stage * 0.1, so stage 3 takes the wider Util.Rand(0, 3)
					// range about 30% of the time, and stage 10 or higher always does.
					type = Util.Rand(0, 3);
				}
				else
				{
					type = Util.Rand(0, 2);
				}
				
				// The row is passed 1-based, so the top row is 1.
				bo.SetBlock(pos, (BlockType)type, i + 1);
				currentBlockList.Add (bo);
			}
			// dir is not reset here, so the first row's direction comes from Clear or the field's
			// starting -1.
			dir *= -1f;
			isFirstLine = false;
		}
	}
	
	public void NextBlockLine()
	{
		for (int i = 0; i < 7; i++)
		{
			BlockObject bo = GetBlock();
			bo.SetState(ObjectBase.ObjectState.Active);
			// Uses the row after the last one laid. After SetBlock with vert 10, the currentVert
			// of 10 set in Awake makes this row 10, with numbers (10 * 7 + 1) * (i + 1) = 71, 142
			// and so on.
			bo.number = (currentVert * 7 + 1) * (i + 1);
			Vector3 pos = new Vector3(dir * blockStartX + dir * i * marginX, blockStartY - currentVert * marginY, 0);
			int type = 0;
			// chance of Hurdle
			if (Util.RandFloat(0, 1.0f) < (GameManager.stage * 0.1f))
			{
				type = Util.Rand(0, 3);
			}
			else
			{
				type = Util.Rand(0, 2);
			}
			bo.SetBlock(pos, (BlockType)type, currentVert + 1);
			currentBlockList.Add (bo);
		}
		dir *= -1f;
		currentVert++;
	}
	
	/// <summary>
	/// Returns the first inactive pooled block, or null once all 100 are active.
	/// </summary>
	public BlockObject GetBlock()
	{
		BlockObject getObj = null;
		for (int i = 0; i < blockObjects.Count; i++)
		{
			if (blockObjects[i].currentState == ObjectBase.ObjectState.Inactive)
			{
				getObj = blockObjects[i];
				break;
			}
		}
		return getObj;
	}
	
	public void Clear()
	{
		for (int i = 0; i < blockObjects.Count; i++)
		{
			if (blockObjects[i].currentState == ObjectBase.ObjectState.Active)
			{
				blockObjects[i].SetState(ObjectBase.ObjectState.Inactive);
			}
		}
		// Restores the starting direction and row counter, so the next SetBlock or NextBlockLine
		// begins as it would after Awake.
		dir = -1f;
		currentVert = vert;
	}
	
	public static BlockManager Instance
	{
		get
		{
			return BlockManager.m_instance;
		}
	}
	
	public Sprite[] blockSprite;
	public Sprite[] earthBlock;
	public Sprite[] woodBlock;
	public Sprite[] mineralBlock;
	public Sprite[] hurdleBlock;
	
	public GameObject blockGameObject;
	public float blockStartX = -3.0f;
	public float blockStartY = -5.5f;
	public int horiz = 7;
	public int vert = 10;
	public int currentVert = 11;
	public float marginX;
	public float marginY;
	private float dir = -1f;
	private bool isFirstLine;
	private bool isAtLastPoint;
	
	private static BlockManager m_instance;
	public List<BlockObject> blockObjects = new List<BlockObject>();
	/// <summary>
	/// Every block laid by the methods above is appended here.
	/// </summary>
	public List<BlockObject> currentBlockList = new List<BlockObject>();
	public int lastBlockNumber;
	public int shownLine;
	
	public enum BlockType
	{
		Earth = 0,
		Wood,
		Mineral,
		Hurdle,
		DeadHurdle,
	}
	public enum HurdleType
	{
		Slow = 0,
		Weak,
	}
}

/*
 * Pools the wall blocks that line the left and right edges of the play area. Awake creates 50
 * hidden blocks, and SetBlock lays out the first vert rows. NextBlock appends one more pair below
 * the last row, and Clear returns every block to the pool and resets the row counter. Stage 1
 * places walls at x ±3.0; every other stage uses ±2.715.
 */
using UnityEngine;
using System.Collections.Generic;

public class SideBlockManager : ObjectBase
{
    private static SideBlockManager m_instance = null;

    public static SideBlockManager Instance { get { return m_instance; } }

    public GameObject blockWallGameObject;

    public List<BackgroundObject> wallObjects = new List<BackgroundObject>();

    public float leftBlockX = -3.0f;
    public float rightBlockX = 3.0f;
    public float blockStartY = -5.515f;

    public float marginY;

    //총 세로개수
    public int vert = 10;
    /// <summary>
    /// Row index where NextBlock places its next pair; Awake and Clear reset it to vert.
    /// </summary>
    public int currentVert = 11;

    private float extraMargin = 0.07f;

    private float extraLeftBlockX = -2.715f;
    private float extraRightBlockX = 2.715f;

    void Awake()
    {
        m_instance = this;
        // Blocks are parked far off screen at (999, 999, 999) until placed, which gives room for
        // 25 rows.
        for (int i = 1; i <= 50; i++)
        {
            GameObject go = Instantiate(blockWallGameObject, new Vector3(999, 999, 999), Quaternion.identity) as GameObject;
            go.name = "side" + i;
            go.transform.parent = cachedTransform;
            wallObjects.Add(go.GetComponent<BackgroundObject>());
        }
        currentVert = vert;
    }

    public void SetBlock()
    {
        // Writes to indices 0 to 2*vert-1 without checking their state, so those blocks must be
        // free, as they are after Awake or Clear. Row i uses index i*2 for the left wall and i*2+1
        // for the right, at y = blockStartY - marginY*i. For vert 10 this fills indices 0 to 19.
        for (int i = 0; i < vert; i++)
        {

            for (int j = 0; j < 2; j++)
            {

                wallObjects[i * 2 + j].SetState(ObjectState.Active);
                if (j == 0)
                {
                    if(GameManager.stage != 1)
                        wallObjects[i * 2 + j].SetPosition(new Vector3(extraLeftBlockX, blockStartY - (marginY * i), 0));
                    else
                        wallObjects[i * 2 + j].SetPosition(new Vector3(leftBlockX, blockStartY - (marginY * i), 0));
                    wallObjects[i * 2 + j].SetLeftSide(GameManager.stage);
                }
                else
                {
                    if (GameManager.stage != 1)
                        wallObjects[i * 2 + j].SetPosition(new Vector3(extraRightBlockX, blockStartY - (marginY * i), 0));
                    else
                        wallObjects[i * 2 + j].SetPosition(new Vector3(rightBlockX, blockStartY - (marginY * i), 0));
                    wallObjects[i * 2 + j].SetRightSide(GameManager.stage);
                }
            }

        }
    }

    /// <summary>
    /// Takes two inactive blocks from the pool for row currentVert. Example: after SetBlock with
    /// vert 10, the first call places row 10 at y = -5.515 - 10*marginY and moves currentVert to
    /// 11.
    /// </summary>
    public void NextBlock()
    {

        for (int i = 0; i < 2; i++)
        {
            BackgroundObject block = GetSideBlock();
            block.SetState(ObjectState.Active);
            if (i == 0)
            {
                if (GameManager.stage != 1)
                    block.SetPosition(new Vector3(extraLeftBlockX, blockStartY - (marginY * currentVert), 0));
                else
                    block.SetPosition(new Vector3(leftBlockX, blockStartY - (marginY * currentVert), 0));
                block.SetLeftSide(GameManager.stage);
            }
            else
            {
                if (GameManager.stage != 1)
                    block.SetPosition(new Vector3(extraRightBlockX, blockStartY - (marginY * currentVert), 0));
                else
                    block.SetPosition(new Vector3(rightBlockX, blockStartY - (marginY * currentVert), 0));
                block.SetRightSide(GameManager.stage);
            }
        }
        currentVert++;
    }

    /// <summary>
    /// Linear scan for the first inactive block; returns null when all 50 are active.
    /// </summary>
    public BackgroundObject GetSideBlock()
    {
        BackgroundObject block = null;
        for (int i = 0; i < wallObjects.Count; i++)
        {
            if (wallObjects[i].currentState == ObjectState.Inactive)
            {
                block = wallObjects[i];
                break;
            }
        }
        return block;
    }

    public void Clear()
    {
        for (int i = 0; i < wallObjects.Count; i++)
        {
            if (wallObjects[i].currentState == ObjectState.Active)
            {
                wallObjects[i].SetState(ObjectState.Inactive);
            }
        }
        currentVert = vert;
    }
}

/*
 * Pools 150 ground tiles and lays them out as rows of seven columns, each row leaving one edge
 * column empty, alternating left and right from row to row. SetBlock fills the first vert rows,
 * NextBlock appends one row below the last, and Clear returns every tile to the pool and restarts
 * the pattern; all three share dir and currentVert. Stages other than 1 place every row 0.065
 * lower.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundBlockManager : ObjectBase {
	private static GroundBlockManager m_instance;
	public static GroundBlockManager Instance {
		get {
			return m_instance;
		}
	}
	
	public GameObject blockGroundGameObject;
	
	public List<BackgroundObject> groundObjects = new List<BackgroundObject>();
	
	public float blockStartX;
	public float blockStartY;
	
	public float marginX;
	public float marginY;
	
	public int vert = 15;
	/// <summary>
	/// Row index NextBlock fills next; Awake and Clear set it to vert.
	/// </summary>
	private int currentVert = 16;
	/// <summary>
	/// At -1 a row skips column 0, at 1 it skips column 6; flipped after each row and reset to -1
	/// by Clear.
	/// </summary>
	int dir = -1;
	
	void Awake() {
		m_instance = this;
		
		for (int i = 1; i <= 150; i++) {
			// Spawned far off-screen; tiles only move into view when taken from the pool.
			GameObject block = Instantiate(blockGroundGameObject, new Vector3(999, 999, 999), Quaternion.identity) as GameObject;
			block.name = "ground" + i;
			block.transform.parent = cachedTransform;
			
			groundObjects.Add(block.GetComponent<BackgroundObject>());
		}
		
		currentVert = vert;
	}
	
	/// <summary>
	/// With vert 15 this places 15 × 6 = 90 tiles; dir starts at -1 and flips 15 times, so it ends
	/// at 1 and the first NextBlock row skips column 6.
	/// </summary>
	public void SetBlock() {
		for (int j = 0; j < vert; j++) {
			for (int i = 0; i < 7; i++) {
				if (dir == 1) {
					if (i != 6) {
						BackgroundObject block = GetGroundBlock();
						block.SetState(ObjectState.Active);
						if(GameManager.stage == 1)
							block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - j * marginY, 0));
						else
							block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - j * marginY - 0.065f, 0));
						block.SetGround(GameManager.stage);
					}
				} else {
					if (i != 0) {
						BackgroundObject block = GetGroundBlock();
						block.SetState(ObjectState.Active);
						if(GameManager.stage == 1)
							block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - j * marginY, 0));
						else
							block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - j * marginY - 0.065f, 0));
						block.SetGround(GameManager.stage);
					}
				}
			}
			
			dir *= -1;
		}
	}
	
	/// <summary>
	/// Adds row currentVert; after SetBlock with vert 15, the 60 remaining tiles cover ten such
	/// rows before the pool runs out unless Clear runs.
	/// </summary>
	public void NextBlock() {
		for (int i = 0; i < 7; i++) {
			if (dir == 1) {
				if (i != 6) {
					BackgroundObject block = GetGroundBlock();
					block.SetState(ObjectState.Active);
					if(GameManager.stage == 1)
						block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - currentVert * marginY, 0));
					else
						block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - currentVert * marginY - 0.065f, 0));
					block.SetGround(GameManager.stage);
				}
			} else {
				if (i != 0) {
					BackgroundObject block = GetGroundBlock();
					block.SetState(ObjectState.Active);
					if(GameManager.stage == 1)
						block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - currentVert * marginY, 0));
					else
						block.SetPosition(new Vector3(blockStartX + i * marginX, blockStartY - currentVert * marginY - 0.065f, 0));
					block.SetGround(GameManager.stage);
				}
			}
		}
		
		dir *= -1;
		currentVert++;
	}
	
	/// <summary>
	/// Linear scan for the first inactive tile; returns null when all 150 are active.
	/// </summary>
	public BackgroundObject GetGroundBlock() {
		BackgroundObject groundObject = null;
		
		for (int i = 0; i < groundObjects.Count; i++) {
			if (groundObjects[i].currentState == ObjectState.Inactive) {
				groundObject = groundObjects[i];
				break;
			}
		}
		
		return groundObject;
	}
	
	public void Clear() {
		for (int i = 0; i < groundObjects.Count; i++) {
			if (groundObjects[i].currentState == ObjectState.Active) {
				groundObjects[i].SetState(ObjectState.Inactive);
			}
		}
		
		dir = -1;
		currentVert = vert;
	}
}

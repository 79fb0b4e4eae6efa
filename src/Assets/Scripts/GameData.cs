/*
 * Holds a version-1 save as one Serializable record: per-character info, counters, stage progress
 * and flags, with most numbers stored as float.
 */
using System;

// version-1 save (dataVersion "1"), converted to GameData2 by GameManager.UpdateLoadSetting
[Serializable]
public class GameData {
	/// <summary>
	/// These sizes only apply to a new object; a deserialized save keeps the array lengths it was
	/// written with.
	/// </summary>
	public CharacterInfo[] characterData = new CharacterInfo[3];
	public float dayData;
	public float coinData;
	public float crystalData;
	public float savingCoin;
	public float saveCoinLimitData;
	
	public float breakBlock;
	public float breakLine;
	public float breakMonster;
	public float breakBox;
	
	public float changeSpeedData;
	public float moveSpeedData;
	public float[] stageBonusData = new float[4];
	public float currentStageData;
	public float[] stageFloorLevel = new float[4];
	
	public bool[] unlockedStages = new bool[3];

	public float[] blockCounts = new float[4];
	
	public float tutCount;
	public float feverCount;
	public float digCount;
	public bool realEnd;
	public bool isAdRemoved;
	
	public bool isDoubleCoin;
}

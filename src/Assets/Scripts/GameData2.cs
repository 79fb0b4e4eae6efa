/*
 * Serializable save snapshot that GameManager fills field by field, binary-serializes and stores
 * in PlayerPrefs; integer counters are kept as doubles and truncated back to int on load, and each
 * array's length matches the static array it mirrors.
 */
using System;

[Serializable]
public class GameData2 {
	public CharacterInfo[] characterData = new CharacterInfo[3]; 
	public double dayData;
	public double coinData;
	public double crystalData;
	public double savingCoin;
	public double saveCoinLimitData;
	
	public double breakBlock;
	public double breakLine;
	public double breakMonster;
	public double breakBox;
	
	public float changeSpeedData;
	public double moveSpeedData;
	public double[] stageBonusData = new double[3];
	public double currentStageData;
	public double[] stageFloorLevel = new double[4];
	
	public bool[] unlockedStages;

	public double[] blockCounts = new double[4];
	
	public double tutCount;
	public double feverCount;
	public double digCount;
	public bool realEnd;
	public bool isAdRemoved;
	
	public bool isDoubleCoin;
}
